/*
 * Shows a deck's card count as a number and as a fill bar against the level's maximum, e.g. 15 of
 * 30 fills 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardsCostItem : UIItemBase<int>
{
    public Text Num;
    public Image Progress;

    public override void SetData(int data)
    {
        base.SetData(data);
        Num.text = data.ToString();
        // The 1f factor keeps the division fractional instead of integer.
        Progress.fillAmount = data * 1f / CardUtil.GetMaxCardCountByCurLv();
    }
}
