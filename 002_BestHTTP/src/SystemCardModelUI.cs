/*
 * Both static Open overloads fetch the screen from UIManager and feed ShowInfo, which remembers
 * the card and shop item and rebuilds the card item, texts, model and price. Invoke_Buy later
 * reads that shop item, checks tickets, sends the buy request and closes, and closing also
 * unspawns the model.
 */
using MSG;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 系统商店卡牌详情: one card with its name, description and 3D model (kinds 1 to 3). Opened with a
/// system shop item it also shows the ticket price and, while unsold, the buy button.
/// </summary>
public class SystemCardModelUI : BaseUI
{
    public Transform oneCardParent;
    public Text CardName;
    public Text CardDesc;
    public UIModelDisplay UIModelDisplay;
    public Button BuyButton;
    public Text Price;

    private GameObject _item;
    private Card _card;
    private msg_SystemShopItem _shopItem;

    public static void Open(Card card)
    {
        SystemCardModelUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.SystemCardModelUI) as SystemCardModelUI;
        if (ui != null)
        {
            ui.ShowInfo(card, null);
        }
    }

    public static void Open(msg_SystemShopItem shopItem)
    {
        SystemCardModelUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.SystemCardModelUI) as SystemCardModelUI;
        if (ui != null)
        {
            // The shop item carries only card_id, so a Card is made from that id for display.
            ui.ShowInfo(new Card(shopItem.card_id, 1, 0), shopItem);
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // The prefab is loaded once per load; ShowInfo instantiates a fresh copy of it under
        // oneCardParent.
        _item = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
    }

    public override void Init()
    {
        base.Init();
        UIModelDisplay.Init();
    }

    public void ShowInfo(Card card, msg_SystemShopItem shopItem)
    {
        _card = card;
        _shopItem = shopItem;
        // Clearing first keeps exactly one card item when the screen is reused for another card.
        oneCardParent.DestroyChildren();
        oneCardParent.gameObject.AddChild<OneCardItem>(_item).SetData(card);
        CardName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, card.card.id));
        CardDesc.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.CardConfig, card.card.id));
        bool hasModel = card.card.kind == 1 || card.card.kind == 2 || card.card.kind == 3;
        UIModelDisplay.gameObject.SetActive(hasModel);
        if (hasModel)
        {
            UIModelDisplay.LoadModel(card.card.id, 1f, -25f, CharacterType.Hero);
        }
        // A plain card view passes a null shop item, giving no buy button and an empty price; a
        // sold item keeps its price but hides the button.
        BuyButton.gameObject.SetActive(shopItem != null && !shopItem.is_sell);
        Price.text = shopItem != null ? shopItem.price.ToString() : string.Empty;
    }

    public void Invoke_Buy()
    {
        if (_shopItem == null)
        {
            return;
        }
        // Checked before sending: with 40 tickets and a price of 50, the tip shows and no request
        // goes out.
        if (Singleton<ProxyUser>.Instance.SyncCharMsg.ticket < _shopItem.price)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ticketNotEnough);
            return;
        }
        Singleton<ProxyStore>.Instance.MSG_SYSTEM_SHOP_BUY_REQ(_shopItem.card_id);
        Invoke_Close();
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        UIModelDisplay.UnSpawn();
    }
}
