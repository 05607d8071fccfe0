/*
 * Fills a description popup for a cosmetic item from its ownership status and the way it is
 * obtained. SetData shows the owned marker for items already owned and stops there. Otherwise it
 * shows a price with a currency icon for items obtained by buying, or unlock text for the other
 * ways of getting them.
 */
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class LookDescPanel : UISinglePanel
{
    /// <summary>
    /// 模型名字
    /// </summary>
    public Text Name;
    /// <summary>
    /// 模型描述
    /// </summary>
    public Text Content;
    /// <summary>
    /// 解锁文本
    /// </summary>
    public Text Unlock;
    /// <summary>
    /// 解锁背景
    /// </summary>
    public Transform UnlockBg;
    /// <summary>
    /// 是否已经获得
    /// </summary>
    public Transform Obtain;
    /// <summary>
    /// 购买文本
    /// </summary>
    public Transform PriceTrans;
    /// <summary>
    /// 购买价格
    /// </summary>
    public Text Price;
    /// <summary>
    /// 购买物质 类型图标
    /// </summary>
    public Image MoneyImg;
    /// <summary>
    /// 金币
    /// </summary>
    public Sprite Prop1;
    /// <summary>
    /// 钻石
    /// </summary>
    public Sprite Prop2;
    /// <summary>
    /// 抽牌券
    /// </summary>
    public Sprite Prop3;

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(FigureStatus _status, GetLookType _getLookType,
        float _gold = 0, float _diamond = 0, float _ticket = 0,
        string _name = "", string _content = "", string CardDeliveryDesc = "")
    {
        // The price block shows only for an unowned item whose type is Buy.
        ShowDisplay(_status != FigureStatus.Already && _getLookType == GetLookType.Buy);
        //解锁方式
        Unlock.gameObject.SetActive(!(_status == FigureStatus.Already));
        UnlockBg.gameObject.SetActive(!(_status == FigureStatus.Already));
        Obtain.gameObject.SetActive(_status == FigureStatus.Already);

        Name.text = _name;
        Content.text = _content;
        // Owned items stop here, with the unlock elements already hidden and the owned marker
        // shown.
        if (_status == FigureStatus.Already)
        {
            return;
        }
        //解锁
        bool isBuy = _getLookType == GetLookType.Buy;
        // For unowned items this overrides the lines above: Buy items hide the unlock text, and
        // every other type shows it.
        Unlock.gameObject.SetActive(!isBuy);
        UnlockBg.gameObject.SetActive(!isBuy);

        // Unlock text for these two types comes from language keys, and a type matched by no
        // branch below keeps its previous text.
        if (_getLookType == GetLookType.InitGet)
            Unlock.text = LanguageConfig.Get("A1239");
        else if (_getLookType == GetLookType.Achievement)
            Unlock.text = LanguageConfig.Get("A1238");
        //购买
        else if(_getLookType == GetLookType.Buy)
        {
            // The first positive price wins, in the order gold, diamond, ticket. For gold 0,
            // diamond 50 and ticket 10 the text is 50 with the diamond icon; with no positive
            // price the text is empty and MoneyImg keeps its previous sprite.
            string price = string.Empty;
            if(_gold>0)
            {
                price = _gold + string.Empty;
                MoneyImg.sprite = Prop1;
            }
            else if(_diamond>0)
            {
                price = _diamond + string.Empty;
                MoneyImg.sprite = Prop2;
            }
            else if(_ticket>0)
            {
                price = _ticket + string.Empty;
                MoneyImg.sprite = Prop3;
            }
            Price.text = price;
        }
        else if(_getLookType == GetLookType.CardDelivery)
        {
            Unlock.text = CardDeliveryDesc;
        }
    }
    /// <summary>
    /// 根据值显示界面
    /// </summary>
    /// <param name="isShow"></param>
    void ShowDisplay(bool isShow)
    {
        PriceTrans.gameObject.SetActive(isShow);
    }
    /// <summary>
    /// 已经获得的模型
    /// </summary>
    /// <param name="name"></param>
    /// <param name="content"></param>
    public void SetAlreadyGetLook(string name,string content)
    {
        // Only hides the price block and sets the two texts, and the unlock and owned elements
        // keep their current visibility.
        ShowDisplay(false);
        Name.text = name;
        Content.text = content;
    }
}
