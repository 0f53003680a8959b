/*
 * Grammar category holding a display label and word count for practice.
 */
using UnityEngine;

public class WordType{

    public int type;
    public string typeLabel;
    public int count;
}
