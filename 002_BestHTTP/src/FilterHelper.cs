/*
 * Masks blocked words in text. LoadDictionary fills a distinct word list from ScreeningWordConfig.
 * Filter then replaces every occurrence of each word in SourctText with replaceChar repeated to
 * the word's length, and records each matched word in IllegalWords. Calling Filter before
 * LoadDictionary leaves the list empty and returns the text unchanged.
 */
using System;
using System.Collections.Generic;

public class FilterHelper
{
    private List<string> wordList = new List<string>();
    private string sourctText = string.Empty;
    private List<string> illegalWords = new List<string>();

    public string SourctText
    {
        get
        {
            return sourctText;
        }
        set
        {
            sourctText = value;
        }
    }

    public List<string> IllegalWords
    {
        get
        {
            return illegalWords;
        }
    }

    public void LoadDictionary()
    {
        wordList.Clear();
        var words = ScreeningWordConfig.GetDict().Values;
        foreach (var item in words)
        {
            if (!wordList.Contains(item.name))
            {
                wordList.Add(item.name);
            }
        }
    }

    public string Filter(char replaceChar)
    {
        illegalWords.Clear();
        string filterText = sourctText;

        var cnt = wordList.Count;
        if (!string.IsNullOrEmpty(filterText))
        {
            for (int i = 0; i < cnt; i++)
            {
                string word = wordList[i];
                if (filterText.Contains(word))
                {
                    char[] chars = new char[word.Length];
                    for (int j = 0, jLen = chars.Length; j < jLen; j++)
                    {
                        chars[j] = replaceChar;
                    }
                    // With word "bad" and '*', "a bad day" becomes "a *** day"; later words are
                    // matched against this masked text, so masking builds up in list order.
                    filterText = filterText.Replace(word, new string(chars));
                    illegalWords.Add(word);
                }
            }
        }
        return filterText;
    }
}
