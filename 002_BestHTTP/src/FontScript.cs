/*
 * Sets a UI Text's font size from the first "<size=" tag in its string, or to 22 when there is
 * none, and swaps ordinary spaces for no-break spaces.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class FontScript : MonoBehaviour
{
    private int _index;
    private int _defaultFont = 22;
    private int _size;

    public void SetFont(Text text)
    {
        if (text == null)
        {
            return;
        }

        if (text.text.Contains("<size="))
        {
            _index = text.text.IndexOf("<size=");
            // Reads exactly two characters after the tag, so "<size=30>" gives 30, while
            // "<size=8>" reads "8>", fails to parse, and falls back to 22.
            string unit24 = text.text.Substring(_index + 6, 2);
            _size = _defaultFont;
            if (int.TryParse(unit24, out _size))
            {
                text.fontSize = _size;
            }
            else
            {
                text.fontSize = _defaultFont;
            }
        }
        else
        {
            text.fontSize = _defaultFont;
        }

        //解决部分手机上的空格显示问题;
        if (text.text.Contains(" "))
        {
            text.text = text.text.Replace(" ", "\u00A0");
        }
    }
}
