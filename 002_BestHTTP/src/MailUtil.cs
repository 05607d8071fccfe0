/*
 * Tells whether a string is made only of ASCII digits.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class MailUtil
{
    public static bool IsNumber(string str)
    {
        // An empty string fails, as do "-3" and " 7".
        return Regex.IsMatch(str, @"^[0-9]+$");
    }
}
