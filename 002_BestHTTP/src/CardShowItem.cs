/*
 * Detail panel for the card chosen on the listing screen, used to put the card up for sale. OnLoad
 * creates a hidden OneCardItem child, and SetData shows it with the card and clears the price
 * field, or hides it for null. Invoke_Collect opens the price window only while the store's sell
 * id is at most 10. JudePrice checks a price against the card grade's minimum deal amount.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CardShowItem : UIItemBase<Card>
{
    //填写价格
    public InputField SalePriceInput;

    OneCardItem _oneCardItem;

    DBPlayerData DBPlayerData;

    PersonShop MyPersonShop;

    protected override void OnLoad()
    {
        base.OnLoad();
        // The card view is created once and hidden until a card is given.
        if (_oneCardItem == null)
        {
            GameObject obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            _oneCardItem = ToolUtils.AddChild<OneCardItem>(gameObject, obj);
            _oneCardItem.gameObject.SetActive(false);
        }
        
    }

    public override void SetData(Card data)
    {
        base.SetData(data);
        if (data != null)
        {
            _oneCardItem.gameObject.SetActive(true);
            _oneCardItem.SetData(data);
            // The price input is cleared each time a new card is shown, so an earlier price is not
            // carried over.
            SalePriceInput.text = string.Empty;
        }
        else
        {
            _oneCardItem.gameObject.SetActive(false);
        }
    }

    //上架
    public void Invoke_Collect()
    {
        // A sell id of 10 or less opens CardPriceUI for this card; for 11 and above, a limit
        // tooltip is shown instead.
        if (Singleton<ProxyStore>.Instance.GetSellID() <= 10)
        {
            CardPriceUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.CardPriceUI) as CardPriceUI;
            ui.OnShelf(this._data);
        }
        else
        {
            //提示我的商店出售的卡牌已达上限，请稍等！
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.cardOnSelf);
        }
    }

    /// <summary>
    /// Returns true when value is at or above the grade's deal_money_limit; with a limit of 100, 99
    /// fails and 100 passes.
    /// </summary>
    public bool JudePrice(long value)
    {
        return value >= _data.cardGrade.deal_money_limit;
    }
}
