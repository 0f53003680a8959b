/*
 * Checks data that outlives a scene or a player. Prefs written by one Player are read back by a
 * new Player on the same folder. Known words are counted without duplicates. The word database
 * gives its words, types and level count, and is extracted from a zip archive when no copy is on
 * disk. A few UI helpers are also checked: coroutine movement, child removal, stopwatch logging,
 * grid resize notification and PNG export. Several steps change static Application paths and
 * Console writers, which is why tests run one at a time.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

public class DataTests : PlayerTest
{
    [Fact]
    public void ProgressAndVersionAreReadBackWhenThePlayerStartsAgain()
    {
        // Opening a time trial and giving one right answer is what later shows up as "1 known
        // words" on the new player's menu.
        Do("ActionGameTimeTrial", "ActionSelected 1");
        Answer(true);
        LevelData levelData = new LevelData();
        levelData.stars = 2;
        Prefs.SaveBinary("LevelData", levelData);
        // Stopping the player and building another on the same prefsFolder means the checks below
        // can only see what the first one left in that folder.
        player.Stop();

        player = new Player(prefsFolder);
        Assert.Equal("1 known words", Shown("TextStats"));
        Assert.Equal("1.0", Prefs.GetVersion());
        Assert.Equal(2, Prefs.LoadBinary<LevelData>("LevelData").stars);
        // A key that was never saved reads as null rather than throwing.
        Assert.Null(Prefs.LoadBinary<LevelData>("Missing"));
    }

    [Fact]
    public void AKnownWordIsCountedOnce()
    {
        // Adding the same Word twice leaves one entry, so three calls with two distinct words give
        // a count of 2.
        PlayerData playerData = new PlayerData();
        playerData.AddWord(Words()[0]);
        playerData.AddWord(Words()[0]);
        playerData.AddWord(Words()[1]);
        Assert.Equal(2, playerData.knownWords.Count);
    }

    [Fact]
    public void TheDatabaseGivesWordsWithTheirPreAndPostWordsAndHintsTypesAndLevels()
    {
        List<Word> words = WordDataSource.ReadDb();
        // These numbers (36 words, 12 in the second type, 3 levels) are those of the
        // eng_rou.sqlite data the other tests also rely on.
        Assert.Equal(36, words.Count);
        Word wake = words.Find(word => word.word == "to wake up");
        Assert.Equal("a se trezi", wake.trans);
        Assert.Equal(3, wake.level);
        Assert.Equal(2, wake.type);
        // The hint fields keep their leading space as read from the database.
        Assert.Equal(" of things", words.Find(word => word.word == "old").hintWord);
        Assert.Equal(" m.", words.Find(word => word.word == "friend").hintTrans);
        Assert.Contains(words, word => word.trans == "școală");
        List<WordType> types = WordDataSource.ReadWordTypes();
        // Types come back in this order, so types[1] below is the Verb type.
        Assert.Equal(new string[] { "Noun", "Verb", "Adjective" }, types.ConvertAll(type => type.typeLabel).ToArray());
        Assert.Equal(12, types[1].count);
        Assert.Equal(3, WordDataSource.CountTotalLevels());
    }

    [Fact]
    public void WithoutTheFileTheDatabaseIsCopiedOutOfTheApk()
    {
        // Builds a base.apk zip that holds the database under assets/eng_rou.sqlite, the entry
        // ReadDb is expected to find inside the archive.
        string apk = Path.Combine(prefsFolder, "base.apk");
        using (ZipArchive zip = ZipFile.Open(apk, ZipArchiveMode.Create))
        {
            zip.CreateEntryFromFile(Path.Combine(Application.dataPath, "project", "eng_rou.sqlite"), "assets/eng_rou.sqlite");
        }
        // With dataPath on the archive and persistentDataPath on a new empty folder, no database
        // file exists yet. ReadDb has to extract it, and the check after it confirms the copy was
        // written.
        Application.dataPath = apk;
        Application.persistentDataPath = Path.Combine(prefsFolder, "files");
        Directory.CreateDirectory(Application.persistentDataPath);
        Assert.Equal(36, WordDataSource.ReadDb().Count);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "eng_rou.sqlite")));
    }

    /// <summary>
    /// Records the last cell size that the grid passes to its listeners.
    /// </summary>
    private class Listener : LayoutResizeListener
    {
        public Vector2 cellSize;

        public void CellResize(Vector2 cellSize)
        {
            this.cellSize = cellSize;
        }
    }

    [Fact]
    public void HelpersMoveExportClearTimeAndHearResizes()
    {
        GameObject mover = new GameObject("Mover");
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(10, 0, 0);
        // LevelController only hosts the coroutine here. Assert.Equal on 10 below requires the
        // move to land exactly on the target once its time of 1 second has passed, not merely
        // close to it.
        mover.AddComponent<LevelController>().StartCoroutine(UiController.MoveTowards(mover.transform, target.transform, 1));
        Do("wait 0.5");
        Assert.InRange(mover.transform.position.x, 0.1f, 9.999f);
        Do("wait 0.6");
        Assert.Equal(10, mover.transform.position.x);

        mover.transform.SetParent(target.transform);
        new GameObject("Other").transform.SetParent(target.transform);
        // The children must be gone from childCount at once, not at a later frame, and each must
        // be marked destroyed.
        UiController.DestroyChildren(target.transform);
        Assert.Equal(0, target.transform.childCount);
        Assert.True(mover.destroyed);

        // StopWatch reports on standard error, so that stream is captured here; Dispose puts it
        // back.
        StringWriter log = new StringWriter();
        System.Console.SetError(log);
        StopWatch watch = new StopWatch();
        watch.start();
        Do("wait 2");
        watch.stop("Round");
        // Accepts 1.99 as well as 2, since the elapsed time comes from summed float frame steps.
        Assert.Matches("^Round \\| Elapsed (1\\.99|2)", log.ToString());

        Do("ActionGameEvolution");
        GridLayoutController grid = GameObject.scene.Find(obj => obj.name == "LevelsScroll").transform.Find("LevelsList").GetComponent<GridLayoutController>();
        Listener listener = new Listener();
        grid.RegisterListener(listener);
        ((RectTransform)grid.transform.parent).sizeDelta = new Vector2(350, 700);
        grid.ResizeLayout();
        Assert.Equal(50, listener.cellSize.x);
        Assert.Equal(50, listener.cellSize.y);

        Application.dataPath = prefsFolder;
        // exportImage writes under dataPath/Resources/sprites/levels, so that folder must exist
        // before the call.
        Directory.CreateDirectory(Path.Combine(prefsFolder, "Resources/sprites/levels"));
        UiController.exportImage(2, 1, new Color32[] { new Color32(255, 0, 0, 255), new Color32(0, 0, 255, 255) }, "level");
        using (Bitmap png = new Bitmap(Path.Combine(prefsFolder, "Resources/sprites/levels/level.png")))
        {
            // The PNG read back is one pixel wide and two high. The first colour lands on the
            // bottom row (y 1) and the second on the top (y 0), so the colours are laid out from
            // the bottom row up.
            Assert.Equal(System.Drawing.Color.FromArgb(0, 0, 255).ToArgb(), png.GetPixel(0, 0).ToArgb());
            Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), png.GetPixel(0, 1).ToArgb());
        }
    }
}
