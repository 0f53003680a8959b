/// <summary>
/// Dictionary entry pairing a word with its translation, grammar type, and level.
/// </summary>
public class Word
{
    public int wid;
    public string word;
    public string trans;
    public int type;
    public int level = 1;

    public string hintWord = string.Empty;
    public string hintTrans = string.Empty;
}
