/*
 * Loads vocabulary from a SQLite file: every word row, the number of words per grammar type, and
 * the highest level. Each public method resolves the file through GetDbFilePath, opens its own
 * connection, runs one query, reads rows through an SqlCursor and closes reader, command and
 * connection before returning. Only the read loop is inside a try, so a failure while reading is
 * logged and the rows read so far are returned, while errors while opening or querying reach the
 * caller.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;
using System.Data;


public class WordDataSource
{
    private static string SQL_FILE = ProjectConfig.dbFile;

    public static string COLUMN_ID = "rowid";
    public static string COLUMN_WORD_1 = "word1";
    public static string COLUMN_WORD_2 = "word2";
    public static string COLUMN_LEVEL = "level";
    public static string COLUMN_TYPE = "type";
    public static string COLUMN_WORD_1_HINT = "word1_hint";
    public static string COLUMN_WORD_2_HINT = "word2_hint";
    public static string COLUMN_WORD_1_PRE = "word1_pre";
    public static string COLUMN_WORD_1_POST = "word1_post";
    public static string COLUMN_WORD_2_PRE = "word2_pre";
    public static string COLUMN_WORD_2_POST = "word2_post";


    /// <summary>
    /// Column order matters: cursorToWord reads these by position 0 to 10, so any reordering here
    /// must be mirrored there.
    /// </summary>
    private static string[] allColumns_1 = new string[] {
        COLUMN_ID,
           COLUMN_WORD_1,
           COLUMN_WORD_2,
        COLUMN_LEVEL,
        COLUMN_TYPE,
        COLUMN_WORD_1_PRE,
        COLUMN_WORD_1_POST,
        COLUMN_WORD_2_PRE,
        COLUMN_WORD_2_POST,
        COLUMN_WORD_1_HINT,
        COLUMN_WORD_2_HINT
    };


    /// <summary>
    /// Same positions with the two language sides swapped, so the same mapping would give word2 as
    /// the word and word1 as the translation.
    /// </summary>
    private static string[] allColumns_2 = new string[] {
        COLUMN_ID,
           COLUMN_WORD_2,
           COLUMN_WORD_1,
        COLUMN_LEVEL,
        COLUMN_TYPE,
         COLUMN_WORD_2_PRE,
        COLUMN_WORD_2_POST,
        COLUMN_WORD_1_PRE,
        COLUMN_WORD_1_POST,
        COLUMN_WORD_2_HINT,
        COLUMN_WORD_1_HINT
    };

    public static List<Word> ReadDb()
    {
        List<Word> words = new List<Word>();

        string filepath = GetDbFilePath();
        IDbConnection dbcon = new SqliteConnection("URI=file:" + filepath);
        dbcon.Open();
        IDbCommand dbcmd = dbcon.CreateCommand();
        // Joined into SELECT rowid,word1,word2,... FROM words with no WHERE clause, so every row
        // is loaded.
        string sqlQuery = "SELECT " + string.Join(",", allColumns_1) + " FROM words";
        dbcmd.CommandText = sqlQuery;
        Debug.Log(dbcmd.CommandText);
        IDataReader reader = dbcmd.ExecuteReader();
        SqlCursor cursor = new SqlCursor();
        cursor.setReader(reader);
        try
        {
            while (reader.Read())
            {
                Word word = cursorToWord(cursor);
                words.Add(word);
            }
        }catch(Exception e)
        {
            Debug.LogError(e);
        }
        reader.Close();
        reader = null;
        dbcmd.Dispose();
        dbcmd = null;
        dbcon.Close();
        dbcon = null;

        return words;
    }

    public static List<WordType> ReadWordTypes()
    {
        List<WordType> list = new List<WordType>();

        string filepath = GetDbFilePath();
        IDbConnection dbcon = new SqliteConnection("URI=file:" + filepath);
        dbcon.Open();
        IDbCommand dbcmd = dbcon.CreateCommand();
        // One row per distinct type, in ascending type order, with the count in column 0 and the
        // type in column 1, as cursorToWordType expects.
        string query = "SELECT COUNT(*), type FROM words" + 
         " GROUP BY type" +
        " ORDER BY type ASC";
        dbcmd.CommandText = query;
        Debug.Log(dbcmd.CommandText);
        IDataReader reader = dbcmd.ExecuteReader();
        SqlCursor cursor = new SqlCursor();
        cursor.setReader(reader);
        try
        {
            while (reader.Read())
            {
                WordType wordType = cursorToWordType(cursor);
                list.Add(wordType);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        reader.Close();
        reader = null;
        dbcmd.Dispose();
        dbcmd = null;
        dbcon.Close();
        dbcon = null;

        return list;
    }

    public static int CountTotalLevels()
    {
        string filepath = GetDbFilePath();
        IDbConnection dbcon = new SqliteConnection("URI=file:" + filepath);
        dbcon.Open();
        IDbCommand dbcmd = dbcon.CreateCommand();
        string query = "SELECT MAX(level) FROM words";
        dbcmd.CommandText = query;
        Debug.Log(dbcmd.CommandText);
        IDataReader reader = dbcmd.ExecuteReader();
        SqlCursor cursor = new SqlCursor();
        cursor.setReader(reader);
        int res = 0;
        try
        {
            while (reader.Read())
            {
                // Reads the reader directly, so a NULL maximum from an empty table is not turned
                // into 0 by SqlCursor; if that read throws, the error is logged and 0 is returned.
                res = reader.GetInt16(0);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        reader.Close();
        reader = null;
        dbcmd.Dispose();
        dbcmd = null;
        dbcon.Close();
        dbcon = null;

        return res;
    }

    private static Word cursorToWord(SqlCursor cursor)
    {
        Word dbWord = new Word();

        dbWord.wid = cursor.GetInt(0);
        String word = cursor.GetString(1);
        String trans = cursor.GetString(2);

        dbWord.level = cursor.GetInt(3);
        dbWord.type = cursor.GetInt(4);

        String pre = cursor.GetString(5);
        String post = cursor.GetString(6);

        String pre2 = cursor.GetString(7);
        String post2 = cursor.GetString(8);

        String word1Hint = cursor.GetString(9);
        String word2Hint = cursor.GetString(10);

        // Affixes are joined with single spaces only when present, e.g. pre "to", word "go" and an
        // empty post give "to go".
        pre = String.IsNullOrEmpty(pre) ? string.Empty : pre + " ";
        post = String.IsNullOrEmpty(post) ? string.Empty : " " + post;
        dbWord.word =  pre + word + post;
        pre2 = String.IsNullOrEmpty(pre2) ? string.Empty : pre2 + " ";
        post2 = String.IsNullOrEmpty(post2) ? string.Empty : " " + post2;
        dbWord.trans = pre2 + trans + post2;


        // A non-empty hint gets a leading space, e.g. "x" becomes " x"; an empty one stays empty.
        dbWord.hintWord =  String.IsNullOrEmpty(word1Hint) ? string.Empty : " " + word1Hint;
        dbWord.hintTrans =  String.IsNullOrEmpty(word2Hint) ? string.Empty : " " + word2Hint;
         
        return dbWord;
    }

    private static WordType cursorToWordType(SqlCursor cursor)
    {
        int count = cursor.GetInt(0);
        int type = cursor.GetInt(1);

        // The label comes from HintProvider.getGramarText, so a type outside 1 to 9, including a
        // NULL read as 0, gets an empty label.
        return new WordType()
        {
            count = count,
            type = type,
            typeLabel = HintProvider.getGramarText(type)
        };
    }


    /// <summary>
    /// COPY DATABASE IN PERSISTENCE DIR
    /// </summary>
    private static string GetDbFilePath()
    {
        // A file in the project subfolder of the data folder is used as is when present; otherwise
        // the database is copied from the app's streaming assets to persistent storage on each
        // call, overwriting any earlier copy.
        string filepath = Application.dataPath  + "/project/" + SQL_FILE;
        if (!File.Exists(filepath))
        {

             filepath = Application.persistentDataPath + "/" + SQL_FILE;
            var loadDb = GetStreamingAssetsPath() + "/" + SQL_FILE;  // this is the path to your StreamingAssets on android
                    // CAUTION: StreamingAssets is unreadable on android. We should use WWW to load
                    // it first and then save it to persistent path

                    WWW reader = new WWW(loadDb);
            // Spins until the download completes, blocking the calling thread for the whole read.
            while (!reader.isDone)
            {
            }

            File.WriteAllBytes(filepath, reader.bytes);
        }
        Debug.Log(filepath);
        return filepath;

    }
    private static string GetStreamingAssetsPath()
    {
        // On Android dataPath is the APK path, so this URL addresses the assets folder inside the
        // APK, which WWW can read.
        return "jar:file://" + Application.dataPath +  "!/assets";
    }
}
