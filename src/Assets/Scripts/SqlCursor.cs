/*
 * Reads columns by index from a reader passed to setReader, which must be called first, turning
 * NULL into 0 or an empty string.
 */
using UnityEngine;
using System.Data;

public class SqlCursor
{
	// Reader
    private IDataReader reader;

    public void setReader(IDataReader reader)
    {
        this.reader = reader;
 
    }

    public int GetInt(int col)
    {
  
        if (reader.IsDBNull(col))
            return 0;
  
        // Read as a 16-bit integer, then widened to int.
        return reader.GetInt16(col);
    }
    public string GetString(int col)
    {
 
        if (reader.IsDBNull(col))
            return string.Empty;

        return reader.GetString(col);
    }

}
