/*
 * Shows a card list's colour makeup as a row of child colour points. SetData asks CardUtil for a
 * count per colour, lights one point per counted unit and tints it. When the counts differ from
 * the previous call, it plays a change effect on the points. The previous counts are kept in a
 * field between calls so this comparison can be made, and PlayLimitFx replays a separate effect
 * across the same points.
 */
using System.Collections.Generic;
using static Define;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class CardColorPointContainer : MonoBehaviour
{
    /// <summary>
    /// Found on the first SetData, including inactive children, since SetData itself deactivates
    /// every point.
    /// </summary>
    private CardColorPointItem[] points;

    /// <summary>
    /// Colour key to count from the last non-empty SetData; null until then.
    /// </summary>
    private Dictionary<int, int> colors;

    public void SetData(List<Card> data)
    {
        if (points == null)
        {
            points = GetComponentsInChildren<CardColorPointItem>(true);
        }
        if (points != null)
        {
            for (int i = 0, max = points.Length; i < max; i++)
            {
                points[i].gameObject.SetActive(false);
            }

            if (data != null && data.Count > 0)
            {
                Dictionary<int, int> _colorTypeDic = CardUtil.GetColorType(data);
                // Compared before the field is overwritten, and a null previous value counts as
                // different, so the first fill plays the change effect unless it runs out of
                // points.
                bool _isSameColor = SameColorPoint(colors, _colorTypeDic);
                colors = _colorTypeDic;

                int index = 0;
                // Points are used in the dictionary's enumeration order, one per unit of count.
                // With counts {2: 2, 5: 1}, the first two points get colour 2 and the third gets
                // colour 5.
                foreach (var item in colors)
                {
                    for (int j = 0, max = item.Value; j < max; j++)
                    {
                        if (index < points.Length)
                        {
                            points[index].gameObject.SetActive(true);
                            points[index].SetColor(item.Key);
                            index++;
                        }
                        else
                        {
                            // Running out of points ends the call here, so the change effect is
                            // not played on that call.
                            return;
                        }
                    }
                }

                if (!_isSameColor)
                {
                    for (int i = 0, max = points.Length; i < max; i++)
                    {
                        points[i].PlayChangeFx();
                    }
                }
            }
        }
    }

    public void PlayLimitFx()
    {
        for (int i = 0, max = points.Length; i < max; i++)
        {
            points[i].PlayLimitFx();
        }
    }

    /// <summary>
    /// 判断色点是否改变
    /// </summary>
    /// <param name="dic1"></param>
    /// <param name="dic2"></param>
    /// <returns></returns>
    public bool SameColorPoint(Dictionary<int, int> dic1, Dictionary<int, int> dic2)
    {
        bool _isSameColor = true;
        // Equal only when both are non-null, hold the same number of keys, and every key of dic1
        // maps to the same count in dic2.
        if (dic1 != null && dic2 != null && dic1.Count == dic2.Count)
        {
            foreach (var item in dic1)
            {
                if (!dic2.ContainsKey(item.Key) || dic2[item.Key] != item.Value)
                {
                    _isSameColor = false;
                    break;
                }
            }
        }
        else
        {
            _isSameColor = false;
        }
        return _isSameColor;
    }
}
