/*
 * Models the card backs a player can own or buy, and drives the panel that lists them. CardBack
 * gathers one back's config, localized name, description and shop prices when it is built. The
 * shared Empty instance, built with id 0, skips that loading and pads the grid.
 * CardBackChangePanel fetches the player's list from ProxyUser, pads it, hands it to the scroll
 * view, and keeps the preview model and FigureDisplayUI on the selected id. Grid clicks arrive as
 * the Cardback_Select_Notify broadcast, and shop-purchase or change-success messages rebuild or
 * refresh the view.
 */
using System.Collections.Generic;
using UnityEngine;

// 卡背选择面板 和 CardBack 逻辑处理
public class CardBack
{
    /// <summary>
    /// Placeholder for blank grid cells. Its id is 0 and its Config stays null, and callers detect
    /// it by comparing against this exact instance.
    /// </summary>
    public static CardBack Empty = new CardBack(0,FigureStatus.None);

    public CardBack(int lookid,FigureStatus figureStatus)
    {
        // Id 0 means no card back, so nothing is looked up and every field keeps its default.
        if(lookid == 0)
        {
            return;
        }
        Init(lookid, figureStatus);
    }

    private int _cardbackId;
    public int CardBackId { get { return _cardbackId; } }

    private FigureStatus _status;
    public FigureStatus Status { get { return _status; } }

    public CardBackConfig.cardback Config { get; private set; }

    private string _name;
    public string Name { get { return _name; } }
    private GetLookType _getType;
    public GetLookType GetFigureType { get { return _getType; } }
    private string _desc;
    public string Desc { get { return _desc; } }

    private bool _select;
    public bool Select { get { return _select; } }
    private bool _using;
    public bool Using { get { return _using; } }
    private bool _new;
    public bool New { get { return _new; } }
    private string _draw;
    public string Draw { get { return _draw; } }
    private bool _sale;
    public bool Sale { get { return _sale; } }

    /// <summary>
    /// Shop entry for this id. It is null when the back is not sold, and then the three price
    /// properties return 0.
    /// </summary>
    private ShopConfig.shop shop = null;
    public float GoldPrice
    {
        get
        {
            if (shop != null)
            {
                return shop.gold_price;
            }
            return 0;
        }
    }

    public float DiamondPrice
    {
        get
        {
            if (shop != null)
            {
                return shop.diamond_price;
            }
            return 0;
        }
    }

    public float Couponprice
    {
        get
        {
            if (shop != null)
            {
                return shop.coupon_price;
            }
            return 0;
        }
    }

    /// <summary>
    /// Public so an existing instance can be reloaded. It dereferences Config, so the id has to
    /// exist in CardBackConfig.
    /// </summary>
    public void Init(int lookid, FigureStatus figureStatus)
    {
        Config = CardBackConfig.FindcardbackById(lookid);
        shop = ShopHelper.GetShopConfig(Define.ItemType.CardBack, lookid);

        _cardbackId = lookid;
        _name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardBackConfig, Config.id));
        _desc = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.CardBackConfig, Config.id, true));
        _select = false;
        _new = false;
        _draw = Config.draw;
        // Sale is true only when a shop entry exists and at least one of its coupon, diamond or
        // gold prices is positive. An entry whose prices are all 0 counts as not on sale.
        if(shop != null)
        {
            if(shop.coupon_price > 0 || shop.diamond_price > 0 || shop.gold_price > 0)
            {
                _sale = true;
            }
            else
            {
                _sale = false;
            }
        }
        else
        {
            _sale = false;
        }
        // The config's get_type integer is cast directly to GetLookType, so the table values must
        // line up with that enum.
        _getType = (GetLookType)Config.get_type;
        _status = figureStatus;
    }

    public void OnSelect()
    {
        _select = true;
    }

    /// <summary>
    /// Compares with the card background in the synced character message rather than with a stored
    /// flag, so the answer follows the latest sync.
    /// </summary>
    public bool OnUsing()
    {
        return Singleton<ProxyUser>.Instance.SyncCharMsg.card_background == _cardbackId;
    }
}

/// <summary>
/// 卡背面板
/// </summary>
public class CardBackChangePanel : UIPagePanel
{
    public DynamicInfinityScrollView CardBackDynam;
    public FigureModelPanel FigureModelPanel;
    public FigureDisplayUI FigureDisplayUI;
    MSG.SyncCharMsg SyncCharMsg;
    CardBackConfig.cardback cardback;
    /// <summary>
    /// The list returned by ProxyUser, which UpdateUI extends in place with Empty entries.
    /// </summary>
    List<CardBack> cardbacks;
    int iMax;
    /// <summary>
    /// Card back id currently previewed; it is -1 until the first UpdateUI.
    /// </summary>
    int selected = -1;
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), SuccessBuy);
        Messenger.AddListener<int>(Define.SUCCESS_CHANGE_CARDBACK_Notify.ToString(), SuccessChange);
        // Grid cells broadcast this when clicked, so a click in the list goes straight to
        // Invoke_OnClick.
        Messenger.AddListener<int>(Define.Cardback_Select_Notify.ToString(), Invoke_OnClick);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_SHOP.MSG_SHOP_BUY_SUCESS.ToString(), SuccessBuy);
        Messenger.RemoveListener<int>(Define.SUCCESS_CHANGE_CARDBACK_Notify, SuccessChange);
        Messenger.RemoveListener<int>(Define.Cardback_Select_Notify.ToString(), Invoke_OnClick);
    }

    public override void Init()
    {
        base.Init();
        FigureModelPanel.Init();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        cardbacks = Singleton<ProxyUser>.Instance.GetCardBackData();
        // Pads the grid to at least nine cells and, above nine, up to a multiple of three. For
        // example, 4 backs give 9 cells (5 blanks), 10 backs give 10 + (3 - 1) = 12 cells (2
        // blanks), and 12 backs stay at 12.
        iMax = cardbacks.Count > 9 ? cardbacks.Count : 9;
        if (iMax > 9 && iMax % 3 != 0)
            iMax = cardbacks.Count + (3 - cardbacks.Count % 3);

        if (iMax != cardbacks.Count)
        {
            for (int iG = 0; iG < Mathf.Abs(iMax - cardbacks.Count); iG++)
            {
                cardbacks.Add(CardBack.Empty);
            }
        }

        SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
        // Starts from the id that ProxyUser reports as chosen for the card back slot, not from the
        // last click.
        selected = Singleton<ProxyUser>.Instance.GetChoiceIdByLookDataType(ProxyUser.LookDataType.cardBack);

        CardBackDynam.SetDataProvider(cardbacks);

        // Reapplies the selection so the preview model and the display match the rebuilt list.
        Invoke_OnClick(selected);
    }

    void SuccessBuy()
    {
        // Rebuilds only when the panel is visible, a selection exists and the last purchase was a
        // card back. Purchases of other item types leave this view alone.
        if (gameObject.activeInHierarchy
            && selected > 0
            && Singleton<ProxyUser>.Instance.itemType == Define.ItemType.CardBack)
        {
            CardBackDynam.ResetUI();
            // UpdateUI resets selected to ProxyUser's chosen id, so the display is refreshed for
            // that id, which may differ from the one clicked before the purchase.
            UpdateUI();
            FigureDisplayUI.SedData(ProxyUser.LookDataType.cardBack, selected);
        }
    }

    void SuccessChange(int id)
    {
        if (gameObject.activeInHierarchy)
        {
            // Only re-reads the synced message and refreshes the display. The grid cells update
            // their own in-use markers from the same broadcast.
            SyncCharMsg = Singleton<ProxyUser>.Instance.SyncCharMsg;
            FigureDisplayUI.SedData(ProxyUser.LookDataType.cardBack, selected);
        }
    }

    public void Invoke_OnClick(int id)
    {
        // Stores the id so that later buy and change notifications refresh the display for it.
        selected = id;

        this.FigureModelPanel.LoadCardBackById(selected);
        FigureDisplayUI.SedData(ProxyUser.LookDataType.cardBack, selected);
    }
}
