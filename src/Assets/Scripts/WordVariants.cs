/*
 * Bundles a word with a list of alternative words and a variant string; getFoundWord falls back to
 * the constructor's word while foundWord is null.
 */
using System.Collections.Generic;
using UnityEngine;

public class WordVariants
{

	private Word basicWord;
	private List<Word> words;
	private string varianta;
	private List<Word> variants;

	public WordVariants(Word crtWord, List<Word> variants, string varianta, int langId)
	{
        basicWord = crtWord;
		this.varianta = varianta;
		this.variants = variants;
	}

	public string getVarianta()
	{
		return varianta;
	}


	private Word foundWord;

	public Word getFoundWord()
	{
		if (foundWord == null)
			return basicWord;

        return foundWord;
    }
    
	
	/// <summary>
	/// A translation qualifies only if it is non-empty and differs from the original word's
	/// translation.
	/// </summary>
	private bool isVariantValid(string trans)
	{
		if (trans != null
				&& trans.Length > 0
				&& trans != basicWord.trans)
		{
			return true;
		}

		return false;
	}

}
