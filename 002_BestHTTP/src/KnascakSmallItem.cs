/*
 * Compact item cell that shows an icon and a plain count. OnLoad finds the "Icon" and "Text"
 * children when they are not assigned. SetData sets the sprite from the item's config and the
 * count from its Num.
 */
using System;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class KnascakSmallItem : UIItemBase<ItemModel>
{
    [NonSerialized]
    public Image Icon;
    [NonSerialized]
    public Text Num; 

    protected override void OnLoad()
    {
        base.OnLoad();
        Transform transform = base.transform;

        if (Icon == null)
        {
            Icon = transform.Find("Icon").GetComponent<Image>();
        }

        if (Num == null)
        {
            Transform trans = transform.Find("Text");
            Num = trans.GetComponent<Text>();
        }
    }

    public override void SetData(ItemModel data)
    {
        base.SetData(data);
        SetIcon(ItemHelper.GetItemSprite(data.Config));
        SetItemNum(data.Num);
    }

    private void SetIcon(Sprite sprite)
    {
        if (Icon != null)
        {
            Icon.sprite = sprite;
        }
    }

    public void SetItemNum(int num)
    {
        // Appending an empty string turns the int into text, so 12 becomes "12".
        Num.text = num + string.Empty;
    }
}
