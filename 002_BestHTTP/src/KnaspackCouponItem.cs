/*
 * Displays one top-up entry as a list tile. OnLoad finds the icon, amount text and optional name
 * label among the children when they are not assigned, and records the icon's size. SetData first
 * hides the visuals, then fills in the name, price and sprite from the entry. On the GooglePlay
 * channel, a store product found for the entry's product_id replaces the title and price and hides
 * the icon. PlayFx restarts the attached effect object.
 */
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ��ֵ��ȯItem
/// </summary>
public class KnaspackCouponItem : UIItemBase<TopupConfig.topup>
{
    public Image Icon;
    public Text Num;
    public Text Name;

    public GameObject FxObj;
    
    private bool isShowing = false;

    /// <summary>
    /// Icon box size taken from the prefab in OnLoad. SetIcon passes it to ToolUtils.SelfAdaption
    /// so that each new sprite is fitted to the same box.
    /// </summary>
    private Vector2 iconSize;

    protected override void OnLoad()
    {
        base.OnLoad();
        Transform tr = this.transform;
        if (Icon == null)
        {
            Icon = tr.Find("Icon").GetComponent<Image>();
        }

        if (Icon != null)
        {
            RectTransform rectTransform = Icon.GetComponent<RectTransform>();
            // Read before any sprite is assigned, so the stored size is the layout's own and not
            // one changed by a later sprite.
            iconSize = rectTransform.sizeDelta;
            Icon.gameObject.SetActive(true);
        }

        if (Num == null)
        {
            Num = tr.Find("Text").GetComponent<Text>();
        }

        if (Name == null)
        {
            var temp = tr.Find("Name");
            if (temp != null)
            {
                Name = temp.GetComponent<Text>();
            }
        }

        if (Name != null)
        {
            Name.gameObject.SetActive(true);
        }
    }

    public override void SetData(TopupConfig.topup data)
    {
        base.SetData(data);
        // Disables the icon and name and turns the effect off first, so anything not set below
        // stays hidden for this entry.
        ResetUI();
        if (data != null)
        {
            SetName(data.name);
            SetItemNum();
            SetIcon(GetSpriteById(data));
            // When the store product is found, its title and its price string overwrite the values
            // set just above, and the icon is hidden. If no product is found, the config values
            // remain.
            if (UnitySingleton<LanteBex_Bootstrap>.Instance.ChannelType == ChannelType.GooglePlay)
            {
                var product= Singleton<ProxyShop>.Instance.GetGoogleProduct(data.product_id);
                if (product != null)
                {
                    SetName(product.title);
                    this.Num.text = product.price;
                    this.Icon.gameObject.SetActive(false);
                }
            }
            else
            {
                SetName(data.name);
                SetItemNum();
                SetIcon(GetSpriteById(data));
            }
        }
    }

   

    /// <summary>
    /// The label text is looked up by TextUtil.GetNameByItemId in topupConfig with the current
    /// entry's id, and then localised through LanguageConfig.
    /// </summary>
    private void SetName(string val)
    {
        if (Name != null)
        {
            Name.enabled = true;
            Name.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.topupConfig, this._data.id));
        }
    }

   
    public void SetItemNum()
    {
        // A negative price leaves the text as it was. A price of 0 shows "0".
        if (_data.topup_price >= 0)
        {
            Num.enabled = true;
            Num.text = _data.topup_price + string.Empty;
        }
    }
    
    private void SetIcon(Sprite sprite)
    {
        if (Icon != null)
        {
            Icon.enabled = true;
            Icon.sprite = sprite;
            ToolUtils.SelfAdaption(Icon, iconSize.x, iconSize.y);
        }
    }
    
    public void PlayFx()
    {
        if (FxObj != null)
        {
            // If the effect is already active, it is switched off first so that activating it
            // again enables it afresh.
            if (FxObj.activeInHierarchy)
            {
                FxObj.SetActive(false);
            }

            FxObj.SetActive(true);
        }
    }

    private void ResetUI()
    {
        if (Icon != null)
        {
            Icon.enabled = false;
        }

        if (Name != null)
        {
            Name.enabled = false;
        }

        if (FxObj != null)
        {
            FxObj.SetActive(false);
        }
    }

    

    /// <summary>
    /// Only product "monthcard_1" takes its sprite from symbol_icon in Atlas_Prop. Every other
    /// product gets the fixed "Prop_5" sprite from the same atlas.
    /// </summary>
    private Sprite GetSpriteById(TopupConfig.topup _data)
    {
        Sprite   res = null;
        if (_data.product_id == "monthcard_1")
        {
            res = UIPathDefines.GetSpriteByPath("Atlas_Prop", _data.symbol_icon);

        }
        else
        {
            res = UIPathDefines.GetSpriteByPath("Atlas_Prop", "Prop_5");

        }
        return res;
    }
}
