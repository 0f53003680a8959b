/*
 * A singleton word store that loads words, word types and the level count through WordDataSource,
 * builds a Level for the chosen game mode and serves quiz questions from it. GameStart must run
 * before GetNewWord, because GetNewWord reads the level that GameStart stores. crtPos walks that
 * level's list in a cycle. Each question pairs the current word with two other random words from
 * the same level, shuffled into three answer slots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Dictio {

    private Level currentLevel;
    private int totalLevels;

    /// <summary>
    /// Shared instance; Init reloads nothing that is already filled, but it always resets crtPos to
    /// 0.
    /// </summary>
    public static Dictio instance = new Dictio();
    private List<Word> words_lang = new List<Word>();
    public List<WordType> words_types = new List<WordType>();
    private int crtPos = 0;
    /// <summary>
    /// Cap on the words in an Evolution level; words beyond it are dropped after shuffling, so each
    /// play samples a different subset.
    /// </summary>
    public static int MAX_LEVEL_WORDS = 30;

    public Dictio()
    {

    }

    public void Init()
    {
        Debug.Log("Dictio");
        // Each source is loaded only while its collection is empty or its count is 0, so the
        // repeated Init calls from each scene reuse the data already read.
        if (words_lang.Count == 0)
        {
            words_lang = WordDataSource.ReadDb();
            Debug.Log(words_lang.Count);
        }

        if (words_types.Count == 0)
        {
            words_types = WordDataSource.ReadWordTypes();
            Debug.Log("Word types: "+words_types.Count);
        }

        if (totalLevels == 0)
        {
            totalLevels = WordDataSource.CountTotalLevels();
            Debug.Log("Total levels: " + totalLevels);
        }
        crtPos = 0;
    }

    public int getSize()
    {
        if (words_lang.Count==0)
        {
            Init();
        }
        return words_lang.Count;
    }

    public void RandomizeAll()
    {
        RandomizeArray(words_lang);
        crtPos = 0;
    }

    /// <summary>
    /// Evolution takes the words whose level equals levelNumber. Speed takes every loaded word in
    /// shuffled order. Any other mode (Practice) takes one grammar type's words, using type 1 when
    /// no WordType is chosen.
    /// </summary>
    public Level GameStart(AppManager.GameMode gameMode, AppManager.GameDictio langId, int levelNumber,WordType wordType)
    {
        if (gameMode==AppManager.GameMode.Evolution)
        {
            currentLevel = extractLevel(AppManager.GameDictio.Lang1, levelNumber);
        }else if (gameMode == AppManager.GameMode.Speed)
        {
            currentLevel = new Level(0);
            currentLevel.words.AddRange(words_lang);
            currentLevel.Randomize();
        }
        else
        {
            if (wordType!=null)
            {
                currentLevel = extractGramarLevel(wordType.type);
            }
            else
            {
                currentLevel = extractGramarLevel(1);
            }
        }
        
        return currentLevel;
    }

    private Level extractLevel(AppManager.GameDictio langId, int levelNumber)
    {
        Level level = new Level(levelNumber);
        foreach (Word word in words_lang)
        {
            if (word.level == levelNumber)
            {
                level.addWord(word);
            }
        }
        Debug.Log(level.getSize());
        level.Randomize();

        if (level.words.Count > MAX_LEVEL_WORDS)
        {
            // Example: 45 words at this level gives RemoveRange(30, 15), which keeps the first 30
            // of the shuffled list.
            level.words.RemoveRange(MAX_LEVEL_WORDS, level.words.Count - MAX_LEVEL_WORDS);
        }
            
        return level;
    }

    private Level extractGramarLevel(int type)
    {
        Level level = new Level(0);
        foreach (Word word in words_lang)
        {
            if (word.type == type)
            {
                level.addWord(word);
            }
        }
        level.Randomize();

        return level;
    }

    /// <summary>
    /// Advances before reading, so after Init sets crtPos to 0 the first question uses index 1, and
    /// the last index wraps to 0 (size 4: crtPos 3 becomes 0). BuildGameWord takes two distractors
    /// from the remaining words, so the level needs at least three words.
    /// </summary>
    public GameWord GetNewWord()
    {
        if ((crtPos+1)>= currentLevel.getSize())
        {
            crtPos = 0;
        }
        else
        {
            crtPos++;
        }

        // Every other word of the level becomes a distractor candidate; for example, 5 words with
        // crtPos 2 gives indices 0–1 plus 3–4.
        List<Word> otherWords = currentLevel.words.GetRange(0, crtPos);
        otherWords.AddRange(currentLevel.words.GetRange(crtPos+1, currentLevel.words.Count-(crtPos+1)));

        return BuildGameWord(otherWords, currentLevel.words[crtPos]);
    }

    private GameWord BuildGameWord(List<Word> otherWords, Word currentWord)
    {
        GameWord gameWord = new GameWord();
        gameWord.dbWord = currentWord;
        gameWord.lang = AppManager.currentGameDictio;
        Debug.Log(AppManager.currentGameDictio);

        //magic: if lang1-lang2 and lang2-lang1 results in learning both languages simultanously
        if (AppManager.currentGameMode == AppManager.GameMode.Evolution)
        {
            // Integer Range excludes its upper bound, so each direction is picked with even odds,
            // separately for every question.
            if (UnityEngine.Random.Range(0,2) == 0)
            {
                gameWord.lang = AppManager.GameDictio.Lang1;
            }
            else
            {
                gameWord.lang = AppManager.GameDictio.Lang2;
            }
        }

        // The correct word starts in slot 0 and the shuffle moves it; GameController later finds
        // it by comparing text with getTrans.
        Word[] words = new Word[3];

        words[0] = currentWord;

        int rndPosition = UnityEngine.Random.Range(0,otherWords.Count);
        words[1] = otherWords[rndPosition];
        // Removed so that the second distractor cannot repeat the first.
        otherWords.RemoveAt(rndPosition);

        rndPosition = UnityEngine.Random.Range(0, otherWords.Count);
        words[2] = otherWords[rndPosition];
        otherWords.RemoveAt(rndPosition);

        RandomizeArray(words);

        gameWord.varianta1 = words[0];
        gameWord.varianta2 = words[1];
        gameWord.varianta3 = words[2];

        return gameWord;
    }

    /// <summary>
    /// Shuffles in place; Range(0, t + 1) includes t, so an element may stay where it is.
    /// </summary>
    private void RandomizeArray(List<Word> arr)
    {
        // Knuth shuffle algorithm :: courtesy of Wikipedia :)
        for (int t = arr.Count - 1; t > 0; t--)
        {
            int r = UnityEngine.Random.Range(0,t + 1);
            Word tmp = arr[t];
            arr[t] = arr[r];
            arr[r] = tmp;
        }
    }

    private void RandomizeArray<T>(T[] arr)
    {
        // Knuth shuffle algorithm :: courtesy of Wikipedia :)
        for (int t = arr.Length - 1; t > 0; t--)
        {
            int r = UnityEngine.Random.Range(0, t + 1);
            T tmp = arr[t];
            arr[t] = arr[r];
            arr[r] = tmp;
        }
    }

    public int CountTotalLevels()
    {
        // Init loads the data lazily if needed, but it also resets crtPos as a side effect.
        Init();
        return totalLevels;
    }

}
