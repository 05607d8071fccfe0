/*
 * Count label for an item that writes to either a TextMeshPro text or a legacy Text on the same
 * object. OnLoad picks whichever graphic is present and turns off its raycast target. SetData
 * prints the bare count, or, when Format is set, fills the format with the owned amount and the
 * item's count and colours the label Normal or Error.
 */
using System;
using TMPro;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class KnapsackNumItem : UIItemBase<ItemModel>
{  
    public MaskableGraphic TextGraphic;

    private TextMeshProUGUI numTextMesh;
    private Text numText;

    // 如果设置了格式化，显示的格式化
    [NonSerialized]
    public string Format = string.Empty;
    // 普通颜色
    [Header("正常颜色")]
    public Color Normal = Color.white;
    // 数量不足的颜色，只在消耗性道具里使用
    [Header("警告颜色")]
    public Color Error = Color.red;

    protected override void OnLoad()
    {
        base.OnLoad();

        TextGraphic = GetComponent<MaskableGraphic>();
        if (TextGraphic != null)
        {
            TextGraphic.raycastTarget = false;
            numTextMesh = TextGraphic as TextMeshProUGUI;
            numText = TextGraphic as Text;
        }
    }

    public override void SetData(ItemModel data)
    {
        base.SetData(data);

        // With a format, {0} is the owned amount from ProxyItem and {1} is data.Num. For example,
        // "{0}/{1}" with 3 owned and 5 needed shows "3/5" in Error, since 5 > 3.
        if (string.IsNullOrEmpty(Format))
        {
            SetNum(data.Num.ToString());
        }
        else
        {
            int itemNum = Singleton<ProxyItem>.Instance.GetItemNum(data.Type);
            SetNum(string.Format(Format, itemNum, data.Num));
            SetNumColor(data.Num <= itemNum ? Normal : Error);
        }
    }

  

    protected virtual void SetNum(string str)
    {        
        // TextMeshPro takes priority; if the graphic is neither type, nothing is written.
        if (numTextMesh != null)
        {
            numTextMesh.text = str;
        }
        else if (numText != null)
        {
            numText.text = str;
        }
    }

    protected virtual void SetNumColor(Color color)
    {
        if (TextGraphic != null)
        {
            TextGraphic.color = color;
        }
    }
}
