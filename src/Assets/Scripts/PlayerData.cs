/*
 * Serializable player progress: the current level, the ids of known words, and star records per
 * level, with the add methods keeping both lists free of duplicates.
 */
using System.Collections.Generic;

[System.Serializable]
public class PlayerData
{
    public int level; 
    public List<int> knownWords = new List<int>();
    public List<LevelData> levels = new List<LevelData>();

    public PlayerData()
    {
    }

    public void AddWord(Word knownWord)
    {
        if (!knownWords.Contains(knownWord.wid))
        {
            knownWords.Add(knownWord.wid);
        }
    }

    public LevelData getLevelData(int level)
    {
        foreach(LevelData levelData in levels)
        {
            if (levelData.level == level)
                return levelData;
        }

        return null;
    }

    public void addLevelData(LevelData levelData)
    {
       // The old record with the same level is removed first, so there is at most one per level
       // and the newest sits at the end of the list.
       LevelData rm =  getLevelData(levelData.level);
        if (rm != null)
            levels.Remove(rm);

        levels.Add(levelData);
    }
}

[System.Serializable]
public class LevelData
{
    public int level = 1;
    public int stars = 0;
}
