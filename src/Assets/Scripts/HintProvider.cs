/*
 * Maps the integer grammar type codes stored with each word, 1 to 9, to a Grammar value and to
 * three display strings: an abbreviation, a singular name and a plural label. Each string method
 * returns an empty string for a code outside 1 to 9, while getGrammar maps any such code to EXP.
 */
using System;
using UnityEngine;

public class HintProvider
{

    /// <summary>
    /// The enum values are pinned to the same 1 to 9 codes that the switches below test, so casting
    /// between int and Grammar keeps the meaning.
    /// </summary>
    public enum Grammar
    {
        SUBST = 1,
        VERB = 2,
        ADJ = 3,
        ADV = 4,
        PRON = 5,
        PREP= 6,
        CONJ = 7,
        NUM = 8,
        EXP = 9
    }



    /// <summary>
    /// Counts enum names, so it returns 9; if a member were added the count would grow, but the
    /// string switches below would return an empty string for the new code.
    /// </summary>
    public static int getGrammarSize()
    {
        return Enum.GetNames(typeof(Grammar)).Length;
    }

    /// <summary>
    /// Short form, such as "adj." for 3; the other two string methods use the same codes.
    /// </summary>
    public static string getGramarString(int type)
    {
        string pos = string.Empty;
        switch (type)
        {
            case 1:
                pos = "noun";
                break;
            case 2:
                pos = "verb";
                break;
            case 3:
                pos = "adj.";
                break;
            case 4:
                pos = "adv.";
                break;
            case 5:
                pos = "pron.";
                break;
            case 6:
                pos = "prep.";
                break;
            case 7:
                pos = "conj.";
                break;
            case 8:
                pos = "numeral";
                break;
            case 9:
                pos = "expr.";
                break;
        }

        return pos;
    }


    /// <summary>
    /// Full singular name; WordDataSource uses it as the label of each WordType.
    /// </summary>
    public static string getGramarText(int type)
    {
        string pos = string.Empty;
        switch (type)
        {
            case 1:
                pos = "Noun";
                break;
            case 2:
                pos = "Verb";
                break;
            case 3:
                pos = "Adjective";
                break;
            case 4:
                pos = "Adverb";
                break;
            case 5:
                pos = "Pronoun";
                break;
            case 6:
                pos = "Preposition";
                break;
            case 7:
                pos = "Conjunction";
                break;
            case 8:
                pos = "Numeral";
                break;
            case 9:
                pos = "Expression";
                break;
        }

        return pos;
    }

    /// <summary>
    /// Plural name, e.g. 2 gives "verbs".
    /// </summary>
    public static string getGramarLabel(int type)
    {
        string pos = string.Empty;
        switch (type)
        {
            case 1:
                pos = "nouns";
                break;
            case 2:
                pos = "verbs";
                break;
            case 3:
                pos = "adjectives";
                break;
            case 4:
                pos = "adverbs";
                break;
            case 5:
                pos = "pronouns";
                break;
            case 6:
                pos = "prepositions";
                break;
            case 7:
                pos = "conjunctions";
                break;
            case 8:
                pos = "numerals";
                break;
            case 9:
                pos = "expressions";
                break;
        }

        return pos;
    }



    /// <summary>
    /// Starts from EXP and the default branch also yields EXP, so 9, 0, 10 or a negative code all
    /// come back as EXP.
    /// </summary>
    public static Grammar getGrammar(int type)
    {
        Grammar gt = Grammar.EXP;
        switch (type)
        {
            case 1:
                gt = Grammar.SUBST;
                break;
            case 2:
                gt = Grammar.VERB;
                break;
            case 3:
                gt = Grammar.ADJ;
                break;
            case 4:
                gt = Grammar.ADV;
                break;
            case 5:
                gt = Grammar.PRON;
                break;
            case 6:
                gt = Grammar.PREP;
                break;
            case 7:
                gt = Grammar.CONJ;
                break;
            case 8:
                gt = Grammar.NUM;
                break;
            default:
                gt = Grammar.EXP;
                break;
        }

        return gt;
    }
}
