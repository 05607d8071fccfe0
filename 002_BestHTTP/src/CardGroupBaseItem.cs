/*
 * Renders a deck summary card: the group name, total fight value, color points, and a board and
 * illustration taken from the deck's first card. SetData first hides the illustration, color
 * points and LookObj. It then sorts the card list, so the first card, which decides the board and
 * picture, depends on SortStr. Invoke_CardsShow opens the full card list for the deck last passed
 * to SetData.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

public class CardGroupBaseItem : MonoBehaviour
{
    #region 属性
    public GameObject FigureObj;//卡组插画
    public Image Board;//板子
    public Image FigureImage;//插画
    public Text Name;//名字
    public Transform ColorTrans;//预先存好颜色光点组件，显示、隐藏
    public Image[] ColorPointImages;//颜色光点
    public GameObject LookObj;//未装备卡组，可以点击查看卡牌
    public Text FightVal;
    #endregion

    #region 变量
    [TextArea]
    public string SortStr = "grade,cost_rev,upgrade_rev,color,cpoint,type,kind,group,id";
    #endregion

    #region 事件
    private List<Card> cards;
    #endregion

    #region Public
    public void SetData(List<Card> tmpCards, string groupName = "")
    {
        ResetUI();
        //名字
        Name.text = groupName;
        cards = tmpCards;

        CardUtil.CustomSort(cards, SortStr);

        //战斗力
        var tmpfight = Singleton<ProxyExpedition>.Instance.getCardsFight(tmpCards);
        // Fight value is shown only when positive; zero or negative hides the label.
        FightVal.enabled = tmpfight > 0;
        if (FightVal.enabled)
        {
            FightVal.text = TextUtil.FightVal + Singleton<ProxyExpedition>.Instance.getCardsFight(tmpCards);
        }

        //卡牌图片
        if (cards != null && cards.Count > 0)
        {
            //显示颜色点
            ColorTrans.gameObject.SetActive(true);
            ToolUtils.SetColorPoints(ColorPointImages, cards);

            //板子和插画显示
            Card card = cards[0];
            // The board sprite name is built from the first card's colour value.
            Board.sprite = UIPathDefines.GetSpriteByPath("Atlas_CardBoard", "group_pic_bg_" + card.colour);
            SetCardSkin(card.card.pic);//图片显示
        }
    }

    /// <summary>
    /// Tints the whole illustration object dark or back to white, keeping the picture itself.
    /// </summary>
    public void SetFigureGray(bool gray)
    {
        if (gray)
        {
            ToolUtils.SetColor(FigureObj, ToolUtils.UIDarkColor, true);
        }
        else
        {
            ToolUtils.SetColor(FigureObj, ToolUtils.UIWhiteColor, true);
        }
    }

    public void SetCardSkin(string pic)
    {
        FigureObj.SetActive(true);//显示卡牌插图
        // Illustration paths append "_1" to the card's pic name under Picture/Card.
        FigureImage.sprite = UIPathDefines.GetSpriteByPath("Picture/Card/" + pic + "_1");
    }

    private void ResetUI()
    {
        FigureObj.SetActive(false);
        ColorTrans.gameObject.SetActive(false);
        LookObj.SetActive(false);
    }

    //个人卡组才有可以点击查看卡牌
    public void Invoke_CardsShow()
    {
        if (cards != null && cards.Count > 0)
        {
            CardsShowUI.Open(cards);
        }
    }
    #endregion
}
