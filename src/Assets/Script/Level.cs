/*
 * A playable word list with a level number and a progress counter. Dictio fills and shuffles it,
 * and GameController increments progress and compares it with getSize to end a round.
 */
using System.Collections.Generic;
using UnityEngine;

public class Level
{
    public int level;
    public int progress;
    public List<Word> words = new List<Word>();

    public Level(int level)
    {
        this.level = level;
    }

    public void addWord(Word word)
    {
        words.Add(word);
    }

    public int getSize()
    {
        return words.Count;
    }

    /// <summary>
    /// Fisher–Yates shuffle done in place on words.
    /// </summary>
    public void Randomize()
    {
        // Knuth shuffle algorithm :: courtesy of Wikipedia :)
        for (int t = words.Count - 1; t > 0; t--)
        {
            int r = UnityEngine.Random.Range(0, t + 1);
            Word tmp = words[t];
            words[t] = words[r];
            words[r] = tmp;
        }
    }

    public Word getWord(int position)
    {
        return words[position];
    }
}
