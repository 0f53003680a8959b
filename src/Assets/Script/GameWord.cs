/*
 * Holds one quiz question: the asked word plus three answer words, with lang choosing the
 * direction. With Lang1 the prompt is word and the answers are trans; with Lang2 these swap. This
 * way getTrans matches the text of the correct variant.
 */
using UnityEngine;

public class GameWord {

    public Word dbWord;
    public AppManager.GameDictio lang;

    public Word varianta1;
    public Word varianta2;
    public Word varianta3;

    public string getVariant1()
    {
        if (lang == AppManager.GameDictio.Lang1)
        {
            return varianta1.trans;
        }
        else
        {
            return varianta1.word;
        }
    }

    public string getVariant2()
    {
        if (lang == AppManager.GameDictio.Lang1)
        {
            return varianta2.trans;
        }
        else
        {
            return varianta2.word;
        }
    }

    public string getVariant3()
    {
        if (lang == AppManager.GameDictio.Lang1)
        {
            return varianta3.trans;
        }
        else
        {
            return varianta3.word;
        }
    }

    public string getWord()
    {
        if (lang == AppManager.GameDictio.Lang1)
        {
            return dbWord.word;
        }
        else
        {
            return dbWord.trans;
        }
    }

    public string getTrans()
    {
        if (lang == AppManager.GameDictio.Lang1)
        {
            return dbWord.trans;
        }
        else
        {
            return dbWord.word;
        }
    }

    /// <summary>
    /// Returns the grammar label from HintProvider, followed by the side's own hint only when that
    /// hint is non-empty.
    /// </summary>
    public string getHint()
    {
        string hint = string.Empty;
        if (lang == AppManager.GameDictio.Lang1)
        {
            hint = dbWord.hintWord;
        }
        else
        {
            hint = dbWord.hintTrans;
        }

        string gramarHint = HintProvider.getGramarString(dbWord.type);
        if (hint != null && hint.Length >= 1)
        {
            gramarHint += " " + hint;
        }

        return gramarHint;
    }
}
