/*
 * Holds the client-side models for the card store, each built from a server message. PersonShop
 * covers a shop's header, Store a shop plus its listed cards, and PersonCard one listed card.
 * Message fields are cast to int, and a few get fallbacks: a default avatar, a default head frame
 * and a null signboard card. PersonShop sorts by end time then owner id, while PersonCard puts
 * special stock first, then earlier publicity time. PersonCard also carries two sentinel instances
 * that grid cells recognize by reference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//个人商店数据
public class PersonShop : IComparable<PersonShop>
{
    private int playerid;
    private string shopname;
    private int cardtype;
    private int endtime;
    private string merchantname;
    private string figure;
    private int headframe;
    private int cardnum;
    private int shopinviting;
    private Card signboardcard;

    public PersonShop(MSG.CardShopData cardShopData)
    {
        // A null message leaves every field at its default and Config null.
        if (cardShopData == null) return;

        Init(cardShopData);
    }
    /// <summary>
    /// 商店主人的playerid
    /// </summary>
    public int PlayerId
    {
        get { return playerid; }
    }
    /// <summary>
    /// 商店名字
    /// </summary>
    public string ShopName
    {
        get { return shopname; }
    }
    /// <summary>
    /// 商店类型 0默认
    /// </summary>
    public int CardType
    {
        get { return cardtype; }
    }
    /// <summary>
    /// 结束时间
    /// </summary>
    public int EndTime
    {
        get { return endtime; }
    }
    /// <summary>
    /// 掌柜昵称
    /// </summary>
    public string MerchantName
    {
        get { return merchantname; }
    }
    /// <summary>
    /// 掌柜头像
    /// </summary>
    public string Figure
    {
        get { return figure; }
    }
    /// <summary>
    /// 掌柜会员头像
    /// </summary>
    public int HeadFrame
    {
        get { return headframe; }
    }
    /// <summary>
    /// 卡牌数量
    /// </summary>
    public int CardNum
    {
        get { return cardnum; }
    }
    /// <summary>
    /// 是否正进货
    /// </summary>
    public int ShopInviting
    {
        get { return shopinviting; }
    }
    /// <summary>
    /// 大头像动画配置信息
    /// </summary>
    public AvatarConfig.avatar Config { get; private set; }
    /// <summary>
    /// 显示牌
    /// </summary>
    public Card SignboardCard
    {
        get { return signboardcard; }
    }

    public void Init(MSG.CardShopData cardShopData)
    {
        playerid = (int)cardShopData.player_id;
        shopname = cardShopData.s_name;
        cardtype = (int)cardShopData.card_type;
        endtime = (int)cardShopData.end_time;
        merchantname = cardShopData.merchant_name;
        // An unknown avatar id falls back to the lookup of avatar 100001 before figure is read
        // from Config.
        Config = AvatarConfig.FindavatarById((int)cardShopData.merchant_icon);
        if (Config == null)
        {
            Config = AvatarConfig.FindavatarById(100001, true);
        }
        figure = Config.draw;
        cardnum = (int)cardShopData.card_num;
        // Stores the special card id here; the same id is looked up below for the signboard card.
        shopinviting = (int)cardShopData.sepcial_card_id;
        headframe = (int)cardShopData.merchant_iconBorder;
        // A zero border is replaced by frame 10001.
        if(headframe == 0)
        {
            headframe = 10001;
        }
        CardConfig.card cardConfig = CardConfig.FindcardById((int)cardShopData.sepcial_card_id);


        // Without a card config the signboard stays null, and StoreItem shows its no-card
        // placeholder for this shop.
        if(cardConfig == null)
        {
            signboardcard = null;

            RENMERIODebuger.LogError("找不到该卡牌的Id： " + cardShopData.sepcial_card_id);
        }
        else
        {
            signboardcard = new Card((int)cardShopData.sepcial_card_id, (int)cardShopData.sepcial_card_lv, 0, false, false);
        }
    }

    /// <summary>
    /// Ascending by EndTime, with ties broken by PlayerId: two shops ending at 500 with ids 7 and 3
    /// sort as 3, then 7.
    /// </summary>
    public int CompareTo(PersonShop other)
    {
        int result = EndTime.CompareTo(other.EndTime);
        if (result == 0)
        {
            result = PlayerId.CompareTo(other.PlayerId);
        }
        return result;
    }
}

//商店数据
public class Store
{
    /// <summary>
    /// Cards exposes this same list instance, and each Init call appends to it, so a second call
    /// keeps the earlier cards.
    /// </summary>
    private List<PersonCard> cards = new List<PersonCard>();

    public Store(MSG.CardShopData shopData, List<MSG.CardShopItemData> cardShopItems)
    {
        // Init is skipped only when both arguments are null, which leaves PersonShop and Cards
        // null.
        if (shopData == null && cardShopItems == null) return;

        Init(shopData, cardShopItems);
    }
    public PersonShop PersonShop { get; private set; }
    public List<PersonCard> Cards { get; private set; }

    public void Init(MSG.CardShopData shopData, List<MSG.CardShopItemData> cardShopItems)
    {
        // PersonShop is rebuilt on every Init, unlike the card list.
        PersonShop = new PersonShop(shopData);
        foreach (var item in cardShopItems)
        {
            PersonCard personCard = new PersonCard(item);
            cards.Add(personCard);
        }
        Cards = cards;
    }
}

//商店卡牌数据
public class PersonCard : IComparable<PersonCard>
{
    private int sellid;
    private int itemid;
    private int itemprice;
    private int publicitytime;
    private bool shopinviting;
    private int cardlevl;

    /// <summary>
    /// FirstEmpty and Empty are separate instances with default fields; StoreCardGridItem tells
    /// them apart by reference, not by content.
    /// </summary>
    public static PersonCard FirstEmpty = new PersonCard(null);

    public static PersonCard Empty = new PersonCard(null);

    public PersonCard(MSG.CardShopItemData cardShopItemData)
    {
        if (cardShopItemData == null) return;

        Init(cardShopItemData);
    }
    /// <summary>
    /// 出售index
    /// </summary>
    public int SellID
    {
        get { return sellid; }
    }
    /// <summary>
    /// 卡牌ID
    /// </summary>
    public int ItemID
    {
        get { return itemid; }
    }
    /// <summary>
    /// 价格
    /// </summary>
    public int ItemPrice
    {
        get { return itemprice; }
    }
    /// <summary>
    /// 下架绝对时间
    /// </summary>
    public int PublicityTime
    {
        get { return publicitytime; }
    }
    /// <summary>
    /// 是否是当季进货
    /// </summary>
    public bool ShopInviting
    {
        get { return shopinviting; }
    }
    /// <summary>
    /// 卡牌的等级
    /// </summary>
    public int CardLevel
    {
        get { return cardlevl; }
    }

    public void Init(MSG.CardShopItemData cardShopItemData)
    {
        sellid = (int)cardShopItemData.sell_idx;
        itemid = (int)cardShopItemData.item_id;
        itemprice = (int)cardShopItemData.itemprice;
        publicitytime = (int)cardShopItemData.publicitytime;
        // Any is_special value other than 1 counts as false.
        shopinviting = cardShopItemData.is_special == 1;
        cardlevl = (int)cardShopItemData.card_level;
    }

    public int CompareTo(PersonCard other)
    {
        // Negation sorts special stock first: true.CompareTo(false) is 1, negated to -1, so the
        // special card comes before the other. Ties fall back to ascending PublicityTime.
        int result = -shopinviting.CompareTo(other.shopinviting);
        if (result == 0)
        {
            result = publicitytime.CompareTo(other.publicitytime);
        }
        return result;
    }
}
