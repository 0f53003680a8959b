/*
 * Base class for every player test. xUnit builds a new instance for each test: the constructor
 * sends standard output to output and starts a Player on a unique temp folder, and Dispose
 * restores both console writers and deletes that folder. Do, Shown, RightVariant and Answer drive
 * the player through its text commands and screen dump. Console and static engine state are
 * process-wide, so parallel runs are disabled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays through the player host, from clean prefs in a folder of its own.
public abstract class PlayerTest : IDisposable
{
    /// <summary>
    /// Read once and shared by all tests, since the word list is never changed by them.
    /// </summary>
    private static List<Word> words;
    /// <summary>
    /// Kept so that Dispose can restore the writers, including standard error when a test
    /// redirected it.
    /// </summary>
    private TextWriter console = Console.Out;
    private TextWriter errors = Console.Error;
    protected string prefsFolder = Path.Combine(Path.GetTempPath(), "eng_rou_" + Guid.NewGuid());
    protected StringWriter output = new StringWriter();
    protected Player player;

    protected PlayerTest()
    {
        // The package list is static, so packages installed by an earlier test are removed.
        AndroidJavaObject.installedPackages.Clear();
        Console.SetOut(output);
        player = new Player(prefsFolder);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Console.SetError(errors);
        if (Directory.Exists(prefsFolder))
        {
            Directory.Delete(prefsFolder, true);
        }
    }

    protected string Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            // Command gives null when a command succeeds; any message it returns fails the test
            // here.
            Assert.Null(player.Command(command));
        }
        return player.Screen();
    }

    // What the object at that path shows, or null where it is not on the screen.
    protected string Shown(string path)
    {
        foreach (string line in player.Screen().Split('\n'))
        {
            // Matching on the path plus ": " keeps a path from matching a longer path that starts
            // with it; the first such line wins.
            if (line.StartsWith(path + ": "))
            {
                return line.Substring(path.Length + 2);
            }
        }
        return null;
    }

    protected static List<Word> Words()
    {
        if (words == null)
        {
            words = WordDataSource.ReadDb();
        }
        return words;
    }

    protected int RightVariant()
    {
        string shown = Shown("TextWord");
        for (int n = 1; n <= 3; n++)
        {
            string variant = Shown("VariantButton" + n + "/Button/Text");
            foreach (Word word in Words())
            {
                // Checked both ways, since a round may show either the word or its translation.
                if ((word.word == shown && word.trans == variant) || (word.trans == shown && word.word == variant))
                {
                    return n;
                }
            }
        }
        throw new Exception("no right variant for " + shown);
    }

    protected void Answer(bool right)
    {
        int variant = RightVariant();
        // The wrong pick uses variant % 3 + 1, always a button other than the right one. The 1.1
        // second wait lets the next question appear.
        Do("ActionVariantSelect " + (right ? variant : variant % 3 + 1), "wait 1.1");
    }
}
