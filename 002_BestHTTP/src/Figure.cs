/*
 * Wraps one summoner figure id into a view model. Init pulls its config row, shop row and
 * localized text, works out whether it is on sale, and adjusts the owned status by checking card
 * configs against the player's synced cards. Figure.Empty is a shared placeholder built with id 0,
 * which skips Init, so its Config stays null and its prices read 0. Grid code pads lists with this
 * single instance and recognizes it by reference.
 */
using System.Collections.Generic;

public class Figure
{
    /// <summary>
    /// An id of 0 leaves every field at its default, which is how Empty is built; any other id runs
    /// Init.
    /// </summary>
    public Figure(int lookid, FigureStatus figureStatus)
    {
        if (lookid == 0)
        {
            return;
        }
        Init(lookid, figureStatus);
    }

    private int _figureId;
    public int FigureId { get { return _figureId; } }
    private FigureStatus _status; public FigureStatus Status { get { return _status; } }
    public SummonerFigureConfig.summonerfigure Config { get; private set; }
    private string _name; public string Name { get { return _name; } }
    private GetLookType _getType; public GetLookType GetFigureType { get { return _getType; } }
    private string _desc; public string Desc { get { return _desc; } }

    private bool _select; public bool Select { get { return _select; } }
    private bool _using; public bool Using { get { return _using; } }
    private bool _new; public bool New { get { return _new; } }

    private int _draw;
    public int Draw { get { return _draw; } }
    private string _ico;
    public string Ico { get { return _ico; } }
    private bool _sale;
    public bool Sale { get { return _sale; } }

    /// <summary>
    /// Shop row for this figure. It is null when the figure has no shop entry, and then all three
    /// price getters return 0.
    /// </summary>
    private ShopConfig.shop shop;

    public float GoldPrice
    {
        get
        {
            if (null != shop)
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
            if (null != shop)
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
            if (null != shop)
            {
                return shop.coupon_price;
            }
            return 0;
        }
    }

    public void Init(int lookid, FigureStatus figureStatus)
    {
        Config = SummonerFigureConfig.FindsummonerfigureById(lookid, false);
        shop = ShopHelper.GetShopConfig(Define.ItemType.SummonerFigure, lookid);
        _figureId = lookid;
        _name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SummonerFigureConfig, Config.id));
        _desc = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SummonerFigureConfig, Config.id, true));
        _select = false;
        _using = false;
        _new = false;
        _draw = Config.model;
        _ico = Config.ico;
        // On sale only when a shop row exists and at least one of its coupon, diamond or gold
        // prices is positive; a row with all three at 0 gives false.
        if (null != shop && (shop.coupon_price > 0 || shop.diamond_price > 0 || shop.gold_price > 0))
        {
            _sale = true;
        }
        else
        {
            _sale = false;
        }
        _getType = (GetLookType)Config.get_type;
        _status = figureStatus;
        // If some card config visualizes this figure but the player holds no synced card of that
        // config, an Already status is downgraded to Havenot. Other statuses pass through
        // unchanged.
        if (isSpecailCard() && !isSpecialRelationship())
        {
            if (_status == FigureStatus.Already)
            {
                _status = FigureStatus.Havenot;
            }
        }

        //新增需求  该形象关联卡牌没有时 和该卡牌具有特殊供给和获得方式时 设置为可购买状态
        
    }

    

    public static Figure Empty = new Figure(0, FigureStatus.None);

    public void OnSelect()
    {
        _select = true;
    }

    /// <summary>
    /// True when the equipped skin in the server-synced character message equals this figure id.
    /// </summary>
    public bool OnUsing()
    {
        return Singleton<ProxyUser>.Instance.SyncCharMsg.skin == _figureId;
    }

    /// <summary>
    /// Scans every card config and returns true at the first one whose visualize field equals this
    /// figure id.
    /// </summary>
    private bool isSpecailCard()
    {
        Dictionary<int, CardConfig.card> dict = CardConfig.GetDict();
        bool flag = false;
        foreach (CardConfig.card card in dict.Values)
        {
            if (card.visualize == _figureId)
            {
                flag = true;
                if (flag == true)
                {
                    return flag;
                }   
            }   
        }
        return flag;
    }

    /// <summary>
    /// Keeps the last enumerated card config whose visualize matches this figure. It then returns
    /// true if any card in the synced card dictionary carries that config id, and false when no
    /// config matches.
    /// </summary>
    private bool isSpecialRelationship()
    {
        Dictionary<int, CardConfig.card> dict = CardConfig.GetDict();
        CardConfig.card cardConfig = null;
        bool flag = false;
        foreach (CardConfig.card card in dict.Values)
        {
            if (card.visualize == _figureId)
            {
                cardConfig = card;
            }
        }
        if (cardConfig != null)
        {
            Dictionary<uint, Card> dict2 = Singleton<ProxyCard>.Instance.GetSyncCardDic();
           
            foreach (KeyValuePair<uint,Card> keyValue  in dict2 )
            {

                if (keyValue.Value.card.id == cardConfig.id)
                {
                    flag = true;
                }

            }
        }

        return flag;
    }
}
