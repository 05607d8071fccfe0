/*
 * Renders one callout of the card explanation overlay from a CardExplainItem. It shows either the
 * picture object or the text depending on the show type. It picks one background sprite for left
 * and right callouts and another for up and down. It then rotates the background, shifts the text
 * toward the given direction and moves the whole item to the entry's position.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class CardExpainGridItem : UIItemBase<CardExplainItem>
{
    public Image Bg;
    public Text ExplainTxt;
    public GameObject PicObj;
    /// <summary>
    /// 水平旋转
    /// </summary>
    [Header("水平旋转")]
    public Vector3 HorRotate = new Vector3(0, 0, 180);
    /// <summary>
    /// 垂直旋转
    /// </summary>
    [Header("垂直旋转")]
    public Vector3 VerRotate = new Vector3(0, 0, 180);
    /// <summary>
    /// 上下，左右文本偏差
    /// </summary>
    [Header("上/下文本位置偏差")]
    public float DevPosition = 7f;

    public override void SetData(CardExplainItem data)
    {
        base.SetData(data);
        PicObj.SetActive(data.ShowType == ExplainShowType.PicType);
        ExplainTxt.gameObject.SetActive(data.ShowType == ExplainShowType.TextType);
        Sprite sprite;
        if (data.PosType == CardExplainPosType.Left || data.PosType == CardExplainPosType.Right)
        {
            sprite = UIPathDefines.GetSpriteByPath("Atlas_Common", "group_pic_37");
        }
        else
        {
            sprite = UIPathDefines.GetSpriteByPath("Atlas_Common", "group_pic_40");
        }
        Bg.sprite = sprite;

        // Left and Down keep the background unrotated; Right uses HorRotate and Up uses VerRotate.
        // Down puts the text at y = -DevPosition and Up at +DevPosition (-7 and 7 by default),
        // while Left and Right centre it at y = 0; x is kept.
        if (data.PosType == CardExplainPosType.Left)
        {
            Bg.transform.localEulerAngles = Vector3.zero;
            ExplainTxt.transform.localPosition = new Vector3(ExplainTxt.transform.localPosition.x, 0, 0);
        }
        else if (data.PosType == CardExplainPosType.Right)
        {
            Bg.transform.localEulerAngles = HorRotate;
            ExplainTxt.transform.localPosition = new Vector3(ExplainTxt.transform.localPosition.x, 0, 0);
        }
        else if (data.PosType == CardExplainPosType.Down)
        {
            Bg.transform.localEulerAngles = Vector3.zero;
            ExplainTxt.transform.localPosition = new Vector3(ExplainTxt.transform.localPosition.x, -DevPosition, 0);
        }
        else if (data.PosType == CardExplainPosType.Up)
        {
            Bg.transform.localEulerAngles = VerRotate;
            ExplainTxt.transform.localPosition = new Vector3(ExplainTxt.transform.localPosition.x, DevPosition, 0);
        }
        this.transform.localPosition = data.Vec;
        ExplainTxt.text = data.Content;

    }
}
