/*
 * Builds a text summary of a deck's color makeup for analytics from a color-to-count map.
 */
using System.Collections.Generic;
using UnityEngine;
using static Define;

public class TalkingDataUtil
{
    /// <summary>
    /// 获取阵营配色String
    /// </summary>
    public static string GetCardGroupColorDesc(Dictionary<int, int> dict)
    {
        string result = string.Empty;
        List<int> listColor = new List<int>();
        foreach (var item in dict)
        {
            // Each color key is repeated as many times as its count; for example, {3:1, 1:2} gives
            // [3, 1, 1].
            for (int i = 0; i < item.Value; ++i)
            {
                listColor.Add(item.Key);
            }
        }
        int temp = 0;
        // An exchange sort puts the colors in ascending order, so [3,1,1] becomes [1,1,3]; an
        // empty map yields an empty string.
        for (int i = 0; i < listColor.Count; ++i)
        {
            for (int j = i; j < listColor.Count; ++j)
            {
                if (listColor[i] > listColor[j])
                {
                    temp = listColor[i];
                    listColor[i] = listColor[j];
                    listColor[j] = temp;
                }
            }
        }
        for (int i = 0; i < listColor.Count; ++i)
        {
            // Each value is cast to CardColorChinese and appended as its enum name.
            result += (CardColorChinese)listColor[i];
        }
        return result;
    }
}
