/*
 * Composes a text post for the dynamic feed, which can carry a link to a card group, a shop
 * listing or a battle record. Callers pick the content with InitType or one of the Init overloads,
 * each of which sets _type, the title and the matching link field. Invoke_Send then posts the text
 * with that type and link through ProxyDynamic and closes. OnLoad must run before Init, because
 * Init hides the two preview items that OnLoad finds or creates.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 分享主页->官方
/// </summary>
public class ShareCardsUI : BaseUI
{

    /// <summary>
    /// Each value is cast to int and passed to httpdynamicSend as the post type, so changing a
    /// value changes what is sent.
    /// </summary>
    public enum DynamicType
    {
        CardGroup = 1,  //卡组链接
        TradeData = 2,//挂卖链接
        BattleRecord = 3,//战报链接
        Achievement = 4,//成就链接？
        PureText = 5,//纯文字
        Automatic = 6,//自动发布
    }

    public InputField InputField;
    public Transform oneCardItemParent;
    public Text Title;
    public Text limit;
    private string _cardslink;
    private string _storelink;
	private string _purelink;
    private string _battlelink;

    private MSG.CardGroupData _carddata;
    private PersonShop _persondata;
    private DynamicType _type;
    private int _maxLength;

    private CardGroupItem CardsGroup;
    private StoreGroupItem ShopGroup;

    public override void OnLoad()
    {
        base.OnLoad();
        // An existing preview under the parent is reused if there is one; otherwise a new one is
        // created, so repeated loads do not add duplicates.
        CardsGroup = oneCardItemParent.GetComponentInChildren<CardGroupItem>();
        if (CardsGroup == null)
        {
            CardsGroup = ToolUtils.CreateItem<CardGroupItem>(oneCardItemParent.gameObject, string.Empty);
        }
        ShopGroup = oneCardItemParent.GetComponentInChildren<StoreGroupItem>();
        if (ShopGroup == null)
        {
            ShopGroup = ToolUtils.CreateItem<StoreGroupItem>(oneCardItemParent.gameObject, string.Empty);
        }
    }

    public override void Init()
    {
        base.Init();
        CardsGroup.gameObject.SetActive(false);
        ShopGroup.gameObject.SetActive(false);
        // The counter restarts at zero. After this, every text change rewrites it as length/80, so
        // 12 characters shows 12/80.
        limit.text = limit.text = string.Format("{0}/80", 0);
        InputField.onValueChanged.AddListener((string _str) =>
        {
            ShowNoticeTip(InputField.text.Length);
        }
        );
    }

    public void InitType()
    {
        // The type switches to plain text only when Title is assigned; otherwise _type keeps its
        // earlier value.
        if (Title != null)
        {
            _type = DynamicType.PureText;
            Title.text = TextUtil.TitlePureText;
        }
    }

    public void Init(BattleRecord data)
		{
			if (data != null)
			{
				_type = DynamicType.BattleRecord;
				Title.text = "分享录像";
				 // The record fields are joined with '~'. For example, key k1, names A and B, and
				 // ranks 3 and 5 give "k1~A~B~3~5".
				 _battlelink = data.record_key + "~" + data.fs_name + "~" + data.es_name + "~" + data.fs_rank + "~" + data.es_rank;
			}
		}
    /// <summary>
    /// 卡组
    /// </summary>
    /// <param name="data"></param>
    /// <param name="cardsgroup"></param>
    public void Init(MSG.CardGroupData data, string cardsgroup)
    {
        if (data != null)
        {
            _type = DynamicType.CardGroup;
            _carddata = data;
            _cardslink = cardsgroup;
            Title.text = TextUtil.TitleCardsGroup;
            _UpdateUI();
        }
    }

    /// <summary>
    /// 商铺
    /// </summary>
    /// <param name="data"></param>
    /// <param name="link"></param>
    public void Init(PersonShop data, string link)
    {
        if (data != null)
        {
            _type = DynamicType.TradeData;
            _persondata = data;
            _storelink = link;
            Title.text = TextUtil.TitleStoreInfo;
            _UpdateUI();
        }
    }

    //刷新
    private void _UpdateUI()
    {
        // Only previews whose data is set are shown. The card and shop fields are not cleared
        // between calls, so both previews can be visible if both overloads ran.
        if (CardsGroup != null && _carddata != null)
        {
            CardsGroup.SetData(_carddata);
            CardsGroup.gameObject.SetActive(true);
        }

        if (ShopGroup != null && _persondata != null)
        {
            ShopGroup.SetData(_persondata);
            ShopGroup.gameObject.SetActive(true);
        }
    }
			
    //发去分享
    public void Invoke_Send()
    {
        // Empty text keeps the panel open and shows a tooltip. Every other path clears the input
        // and closes, even when no branch sends, as when no Init ran and _type is still 0.
        if (string.IsNullOrEmpty(InputField.text))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1298"));
            return;
        }
        if (_type == DynamicType.CardGroup)
        {
            if (!string.IsNullOrEmpty(InputField.text))
            {
                Singleton<ProxyDynamic>.Instance.httpdynamicSend(InputField.text, (int)_type, _cardslink, true);
            }
        }
        else if(_type == DynamicType.PureText || _type == DynamicType.Automatic)
        {
            if (!string.IsNullOrEmpty(InputField.text))
            {
                Singleton<ProxyDynamic>.Instance.httpdynamicSend(InputField.text, (int)_type, string.Empty, true);
            }
        }else if(_type == DynamicType.BattleRecord)
			{
                if (!string.IsNullOrEmpty(InputField.text))
				{
					Singleton<ProxyDynamic>.Instance.httpdynamicSend(InputField.text, (int)_type, _battlelink, true);
				}
			}
        else if (_type == DynamicType.TradeData)
        {
            if (!string.IsNullOrEmpty(InputField.text))
            {
                // The shop link is sent only when Beoverdue returns true for EndTime. Otherwise
                // the BuyVolumeu purchase prompt is shown instead, with no callback.
                if (_persondata != null && ToolUtils.Beoverdue(_persondata.EndTime))
                {
                    Singleton<ProxyDynamic>.Instance.httpdynamicSend(InputField.text, (int)_type, _storelink, true);
                }
                else
                {
                    BuyVolumeu(null);
                }
            }
        }
        InputField.text = string.Empty;
        Invoke_Close();
    }

    private void BuyVolumeu(System.Action callback)
    {
        // Checks through AwardManager.CostCheck that the player can pay one of this item, passing
        // the callback on. The confirmation tooltip opens only if that check returns true.
        ItemModel volumu = new ItemModel(7000001, 1);
        bool isCost = Singleton<AwardManager>.Instance.CostCheck(volumu.Type, volumu.Num, callback);
        if (isCost)
        {
            string info = string.Format(TextUtil.Volume_Cost_Tick_Renew_Tip, volumu.Num, volumu.Config.name);
            TooltipUI.Instance.OpenOKCancelTooltip(info, TextUtil.OK, TextUtil.Cancel, callback, null);
        }
    }

    private void ShowNoticeTip(int num)
    {
        if (InputField != null)
        {
            limit.text = string.Format("{0}/80", num);
        }
    }

    private void ShowInputFieldUI(int maxLegnth, string InputText, bool bCharValidate)
    {
        // Length enforcement either goes to ToolUtils.ValidateInputChar or uses the field's own
        // characterLimit.
        _maxLength = maxLegnth;
        if (InputField != null)
        {
            if (bCharValidate == true)
            {
                ToolUtils.ValidateInputChar(InputField, maxLegnth);
            }
            else
            {
                InputField.characterLimit = maxLegnth;
            }
        }
    }
}
