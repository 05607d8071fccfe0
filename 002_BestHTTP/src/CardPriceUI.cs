/*
 * Lets the player set a card price, either when listing a card (OnShelf) or when repricing an
 * existing listing (ChangePrice). Each entry point loads the card's grade config, shows its
 * minimum price and binds the save button to the matching handler, so one of them must run before
 * the button is pressed. The handlers call CheckInputValue for user feedback, then
 * IsInputPriceValid to gate the request. IsInputPriceValid accepts only whole numbers from
 * deal_money_limit to deal_money_up_limit inclusive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CardPriceUI :BaseUI
{
    //价格输入框
    public InputField _input;
    public Text _minPrice;

    public Button _savaBtn;

    private CardGradeConfig.cardgrade config;
    private DBPlayerData DBPlayerData;


    private Card _card;
    private PersonCard _personCard;

    //最低价格
    private int minPrice = 0;

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }

    public override void Init()
    {
        base.Init();
        // The field is cleared on every open, so a previous price is not carried over.
        _input.text = string.Empty;
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }
    //点击上架
    public void OnShelf(Card card)
    {
        if (card == null)
            return;
        RENMERIODebuger.Log(card.card.id);
        _card = card;
        config = card.cardGrade;

        if (config != null)
        {
            _minPrice.text = config.deal_money_limit + string.Empty;
            minPrice = config.deal_money_limit;
        }
        RENMERIODebuger.Log(config.deal_money_limit + "Invoke_OnShelf");
        // The click handler is replaced rather than added, so only the handler of the most recent
        // entry point runs.
        EventTriggerListener.Get(_savaBtn.gameObject).onClick = Invoke_OnShelf;
    }


    public void ChangePrice(PersonCard personCard)
    {
        if (personCard == null)
            return;
        _personCard = personCard;
        // Repricing resolves the grade through CardConfig and then CardGradeConfig, starting from
        // the listing's item id.
        CardConfig.card _card = CardConfig.FindcardById(personCard.ItemID,false);
        config = CardGradeConfig.FindcardgradeById(_card.grade, false);

        if (config != null)
        {
            _minPrice.text = config.deal_money_limit + string.Empty;
            minPrice = config.deal_money_limit;
        }
        EventTriggerListener.Get(_savaBtn.gameObject).onClick = Invoke_ChangePrice;
    }


    public void Invoke_OnShelf(GameObject go)
    {
        int sellId = Singleton<ProxyStore>.Instance.GetSellID();
        DBPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        // CheckInputValue only shows tooltips and clears the field; it returns nothing, so the
        // caller checks the text again before parsing it.
        CheckInputValue();
        if (!IsInputPriceValid())
            return;
        // Listing is refused with the shop-over tooltip when Beoverdue on the player's own shop
        // end time returns false.
        if (!ToolUtils.Beoverdue(Singleton<ProxyStore>.Instance.GetMyShopData().EndTime))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ShopOver);
            return;
        }

        // The card's Uid is cast to int for the request, and the price is the input already
        // validated above.
        Singleton<ProxyStore>.Instance.MSG_SALE_CARD_REQ(int.Parse(DBPlayerData.player_id),
            Singleton<ProxyStore>.Instance.GetSellID(),
            (int)_card.Uid,
            int.Parse(_input.text));
        Invoke_Close();
    }

    public void Invoke_ChangePrice(GameObject go)
    {
        DBPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        List<int> allOwnCardList = Singleton<ProxyStore>.Instance.GetSelfOwnCardIDDatas();
        CheckInputValue();
        if (!IsInputPriceValid())
            return;
        // Ownership is checked after validation. The view closes whether the request was sent or
        // the already-sold tooltip was shown.
        if (allOwnCardList.Contains(_personCard.ItemID))
        {
            Singleton<ProxyStore>.Instance.MSG_CHANGE_CARD_PRICE_REQ(int.Parse(DBPlayerData.player_id),
                _personCard.SellID, _personCard.ItemID, int.Parse(_input.text));
        }else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.CardAlreadSale);
        }
        Invoke_Close();
    }
    private bool IsInputPriceValid()
    {
        int price;
        // Example with limits 100 and 5000: "250" passes, "50" and "6000" fail, and text too large
        // for int fails TryParse instead of throwing.
        return int.TryParse(_input.text, out price) && JudePrice(price)
            && price <= config.deal_money_up_limit;
    }
    //判断价格是否大于最低价
    public bool JudePrice(long value)
    {
        return value >= config.deal_money_limit ? true : false;       
    }
    //判断输入框数值
    public void CheckInputValue()
    {
        if(!ToolUtils.IsNumeric(_input.text))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.IsNunber);
            return;
        }
        //判断输入框是否为空
        if (_input.text == string.Empty)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.cardMinPrice);
            return;
        }
        //判断输入框价格与设定价格是否符合
        if(!JudePrice(long.Parse(_input.text)))
        {
            _input.text = string.Empty;
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.cardMinPrice);
            return;
        }
        //判断数值最大值
        int _value = 0;
        //防止输入的数值超过int范围
        try
        {
            _value = int.Parse(_input.text);
        }
        catch (System.Exception e)
        {
            _input.text = string.Empty;
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.cardMaxPrice);
            RENMERIODebuger.LogError("打印异常：" + e.ToString());
            return;
        }
        if (_value > config.deal_money_up_limit)
        {
            _input.text = string.Empty;
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.cardMaxPrice);
            return;
        }
    }
}
