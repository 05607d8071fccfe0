/*
 * Holds one pedestal entry for the selection UI, built from its config row and an optional shop
 * row, with the same layout as MagicContainer. Nonzero ids run Init, and id 0 builds the Empty
 * sentinel with no config. Entries sort by id, and OnUsing checks the pedestal recorded in the
 * player's synced character data.
 */
using System;

public class Pedestal : IComparable<Pedestal>
{
    private int _pedestalId;

    private FigureStatus _status;

    private string _name;

    private GetLookType _getType;

    private string _desc;

    private bool _select;

    private bool _using;

    private bool _new;

    private string _draw;

    public PedestalConfig.pedestal Config { get; private set; }

    private string _ico;

    private bool _sale;

    ShopConfig.shop shop;

    public Pedestal(int lookid , FigureStatus figureStatus)
    {
        // Skipping Init leaves Config and shop null and all prices at 0.
        if (lookid == 0)
            return;
        Init(lookid, figureStatus);
    }

    public int PedestalId
    {
        get
        {
            return _pedestalId;
        }
    }
    public FigureStatus Status
    {
        get { return _status; }
    }
    public string Name
    {
        get
        {
            return _name;
        }
    }
    public GetLookType GetPedestalType
    {
        get
        {
            return _getType;
        }
    }
    public string Desc
    {
        get
        {
            return _desc;
        }
    }
    public bool Select
    {
        get
        {
            return _select;
        }
    }
    public bool Using
    {
        get
        {
            return _using;
        }
    }
    public bool New
    {
        get
        {
            return _new;
        }
    }
    public string Draw
    {
        get
        {
            return _draw;
        }
    }
    public string Ico
    {
        get
        {
            return _ico;
        }
    }
    public bool Sale
    {
        get { return _sale; }
    }
    /// <summary>
    /// Prices read 0 when the pedestal has no shop row.
    /// </summary>
    public float GoldPrice
    {
        get { if (shop != null) return shop.gold_price; return 0; }
    }

    public float DiamondPrice
    {
        get { if (shop != null) return shop.diamond_price; return 0; }
    }

    public float Couponprice
    {
        get { if (shop != null) return shop.coupon_price; return 0; }
    }

    /// <summary>
    /// Sorts ascending by id, and null sorts first.
    /// </summary>
    public int CompareTo(Pedestal other)
    {
        if (other == null)
            return 1;
        return _pedestalId.CompareTo(other._pedestalId);
    }
    public void Init(int lookid,FigureStatus figureStatus)
    {
        Config = PedestalConfig.FindpedestalById(lookid, false);
        // shop is null for pedestals that have no shop row.
        shop = ShopHelper.GetShopConfig(Define.ItemType.Pedestal,lookid);
        _pedestalId = lookid;
        _name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.PedestalConfig, Config.id));
        _desc = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.PedestalConfig, Config.id, true));
        _select = false;
        _using = false;
        _new = false;
        // Draw is the model name that FigureModelPanel appends to Prefabs/Pedestal/ when loading
        // the pedestal.
        _draw = Config.model;
        _getType = (GetLookType)Config.get_type;
        _status = figureStatus;
        _ico = Config.draw;
        // Sale becomes true only if some shop price is positive, and with no shop row it stays
        // false on a new entry.
        if (shop != null)
        {
            if (shop.coupon_price > 0 || shop.diamond_price > 0 || shop.gold_price > 0)
            {
                _sale = true;
            }
            else
            {
                _sale = false;
            }
        }
    }
    /// <summary>
    /// 选中
    /// </summary>
    public void OnSelect()
    {
        _select = true;
    }
    /// <summary>
    /// 在使用
    /// </summary>
    /// <returns></returns>
    public bool OnUsing()
    { 
        // Reads the synced data on each call rather than the Using flag, so the answer follows the
        // current pedestal.
        if (Singleton<ProxyUser>.Instance.SyncCharMsg.pedestal == _pedestalId)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Sentinel for empty slots; no equality operator is defined, so comparisons against it are by
    /// reference.
    /// </summary>
    public static Pedestal Empty = new Pedestal(0, FigureStatus.None);
}
