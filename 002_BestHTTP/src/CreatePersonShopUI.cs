/*
 * Dialog for creating or editing the player's card shop: its name and the kind of cards it sells.
 * CreateDispaly and ChangeDisplay switch the same widgets between create mode, which shows the
 * voucher count and the create button, and edit mode, which loads an existing PersonShop. Both
 * submit paths check the name first, then send a request through ProxyStore. The store-created and
 * own-store-changed messages close the dialog. Creating costs one voucher, item 7000001; without
 * one, the player is asked to pay through AwardManager.CostCheck, which is given Entry as its
 * continuation.
 */
using MSG;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CreatePersonShopUI : BaseUI
{
    private ShopLabel shopLabel;
    public Dropdown _dropdown;
    public Text Title;
    public InputField nameInput;
    public Button CreateDiamondtButton;
    public Button CancelButton;
    public Button SaveButton;
    public Text TradeVolume;
    private PersonShop _personShop;
    private ShopConfig.shop _shop;
    private DBPlayerData dpPlayerData;
    /// <summary>
    /// Shop config for the voucher item 7000001, loaded in Init and used to look up how many the
    /// player owns.
    /// </summary>
    private ShopConfig.shop _data;
    private int voucherNum;
    /// <summary>
    /// Kept in a field because Entry may run later, from the CostCheck callback, and still needs
    /// the name typed at submit time.
    /// </summary>
    private string shopname;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_STORE.CREATE_STORE.ToString(), Create_Store_Success_Notify);
        Messenger.AddListener(MSG_STORE.SELF_STORE_CHANGE.ToString(), Invoke_Close);
    }


    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_STORE.CREATE_STORE.ToString(), Create_Store_Success_Notify);
        Messenger.RemoveListener(MSG_STORE.SELF_STORE_CHANGE.ToString(), Invoke_Close);
    }


    public override void Init()
    {
        base.Init();
        dpPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        shopLabel = ShopLabel.SaleTreasureCard;
        _data = ShopHelper.GetShopConfig(Define.ItemType.Prop, 7000001);
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    /// <summary>
    /// 创建卡牌店铺
    /// </summary>
    public void CreateDispaly()
    {
        Title.text = TextUtil.CreateStore;
        nameInput.text = TextUtil.NewStore;

        voucherNum = Singleton<ProxyItem>.Instance.GetItemNum(ShopHelper.GetItemId(_data));
        if (voucherNum > 0)
        {
            // Shows owned/required, with one voucher required; the count turns red at zero.
            TradeVolume.text = "<color='white'>" + voucherNum + "</color>/1";
        }
        else
        {
            TradeVolume.text = "<color='red'>" + voucherNum + "</color>/1";
        }
        CreateDiamondtButton.gameObject.SetActive(true);
        CancelButton.gameObject.SetActive(false);
        SaveButton.gameObject.SetActive(false);
        _dropdown.value = 0;
    }


    /// <summary>
    /// 编辑卡牌店铺
    /// </summary>
    public void ChangeDisplay(PersonShop personShop)
    {
        _personShop = personShop;
        Title.text = TextUtil.EditStore;
        CreateDiamondtButton.gameObject.SetActive(false);
        CancelButton.gameObject.SetActive(true);
        SaveButton.gameObject.SetActive(true);

        nameInput.text = personShop.ShopName;
        // CardType 1 to 3 maps to the three labels, and the dropdown index is CardType minus 1.
        // Any other value keeps the previous label but still sets the dropdown.
        switch (personShop.CardType)
        {
            case 1:
                shopLabel = ShopLabel.SaleTreasureCard; break;
            case 2:
                shopLabel = ShopLabel.SaleCivilianCard; break;
            case 3:
                shopLabel = ShopLabel.FlashCard; break;
        }
        _dropdown.value = personShop.CardType - 1;
    }
    /// <summary>
    /// 当输入框内容为空时，复原成原来的文字
    /// </summary>
    /// <param name="str"></param>
    public void Invoke_ChangeSInput(string str)
    {
        if (nameInput.text == string.Empty)
            nameInput.text = TextUtil.NewStore;
    }

    /// <summary>
    /// 选中项变更
    /// </summary>
    /// <param name="index"></param>
    public void Invoke_Dropdown(int index)
    {
        // Reads _dropdown.value rather than the index argument and adds 1, the reverse of the
        // CardType minus 1 mapping in ChangeDisplay.
        shopLabel = (ShopLabel)_dropdown.value + 1;
    }

    public void Invoke_ChangeShopMsgReq()
    {
        string temName = nameInput.text;

        int length = ToolUtils.getStringLength(temName);
        if (temName == null || temName.Length <= 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StoreNameShort);
            return;
        }
        // The 27 limit is measured by ToolUtils.getStringLength, not string.Length; an empty name
        // is refused before this check.
        if (length > 27)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StoreNameLong);
            return;
        }
        // Only an edit opened by ChangeDisplay can be saved; in create mode nothing is sent.
        if (_personShop == null) return;

        Singleton<ProxyStore>.Instance.MSG_CHANGE_CARD_SHOP_DATA_REQ(_personShop.PlayerId, temName, (int)shopLabel);
    }


    public void Invoke_CreateStore()
    {
        shopname = nameInput.text;
        int length = ToolUtils.getStringLength(shopname);
        if (shopname == null || shopname.Length <= 0)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StoreNameShort);
            return;
        }
        if (length > 27)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StoreNameLong);
            return;
        }

        if (_data != null)
        {
            bool isVoucherEnough = Singleton<ProxyItem>.Instance.IsEnoughVoucher(7000001);
            if (isVoucherEnough)
            {
                Entry();
            }
            else
            {
                ItemModel costTicket = new ItemModel(7000001, 1);
                string content = string.Format(TextUtil.CreateStorTip, costTicket.Num, costTicket.Config.name);
                TooltipUI.Instance.OpenOKCancelTooltip(content, TextUtil.OK, TextUtil.Cancel, () =>
                {
                    // On confirm, the dialog closes first, and Entry is handed to CostCheck as the
                    // step to run next.
                    Invoke_Close();
                    Singleton<AwardManager>.Instance.CostCheck(costTicket.Type, costTicket.Num, Entry);
                });
            }
        }
    }


    public void Entry()
    {
        Singleton<ProxyStore>.Instance.MSG_CREATE_CARD_SHOP_REQ(shopname, (int)shopLabel);
        // Closes straight after sending, without waiting for the reply.
        Invoke_Close();
    }

    private void Create_Store_Success_Notify()
    {
        Invoke_Close();
    }


    private void MSG_SHOP_BUY_SUCESS()
    {
        CreateDispaly();
    }
}
