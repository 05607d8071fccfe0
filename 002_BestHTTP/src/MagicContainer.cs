/*
 * Holds one magic container entry for the selection UI, built from its config row and an optional
 * shop row. The constructor runs Init for any nonzero id, while id 0 builds the Empty sentinel
 * with no config and default fields. CompareTo orders entries by id so lists can be sorted.
 */
using System;

public class MagicContainer : IComparable<MagicContainer>
{
    private int _weaponId;

    private FigureStatus _status;

    private string _name;

    private GetLookType _getType;

    private string _desc;

    private bool _select;

    private bool _using;

    private bool _new;

    private int _draw;

    public MagicContainerConfig.magiccontainer Config { get; private set; }

    private string _ico;

    private bool _sale;

    private  ShopConfig.shop shop;
    /// <summary>
    /// Id 0 skips Init, so Config and shop stay null and every price getter returns 0.
    /// </summary>
    public MagicContainer(int _id , FigureStatus _figureStatus)
    {
        if (_id == 0)
            return;
        
        Init(_id, _figureStatus);

    }

    public int WeaponID
    {
        get
        {
            return _weaponId;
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
    public GetLookType GetMagicContainerType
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
    public int Draw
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
    /// Returns 0 when the item has no shop row.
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
    /// Sorts ascending by id, and a null other sorts before this entry.
    /// </summary>
    public int CompareTo(MagicContainer other)
    {
        if (other == null)
            return 1;
        return _weaponId.CompareTo(other._weaponId);
    }
    public void Init(int _id,FigureStatus _figureStatus)
    {
        Config = MagicContainerConfig.FindmagiccontainerById(_id, false);
        // shop is null when the item has no shop row, which the price getters and the sale check
        // handle.
        shop = ShopHelper.GetShopConfig(Define.ItemType.MagicContainer, _id);
        _weaponId = _id;
        _name = LanguageConfig.Get( TextUtil.GetNameByItemId(TableType.MagicContainerConfig, Config.id));
        _desc = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.MagicContainerConfig, Config.id, true));
        // Flags are reset here, so calling Init again on an entry clears any earlier selection.
        _select = false;
        _using = false;
        _new = false;
        // Draw holds model_self, a resource model id, the same field FigureModelPanel resolves to
        // a prefab under Prefabs/Character.
        _draw = Config.model_self;
        _getType = (GetLookType)Config.get_type;
        _status = _figureStatus;
        _ico = Config.draw;
        // Sale is true only with a shop row that has a positive price in some currency; without a
        // shop row it keeps its previous value, which is false on a new entry.
        if(shop!=null)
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
        // Returns true only for id 10001, and it neither reads nor sets the Using flag.
        if (_weaponId == 10001)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Shared sentinel that grid items compare against to hide unused cells; the class defines no
    /// equality operator, so the comparison is by reference.
    /// </summary>
    public static MagicContainer Empty = new MagicContainer(0, FigureStatus.None);
}
