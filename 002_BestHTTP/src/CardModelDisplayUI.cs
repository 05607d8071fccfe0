/*
 * Shows one card from a player shop in detail and offers the actions that fit how the view was
 * opened. ProxyStore.cardDisplayType selects buy mode (another player's shop, with a buy button),
 * lower-frame mode (the player's own shop, with a row of owner buttons) or view only. OnLoad
 * records the anchored positions of the movable panels. UpdateUI fills the view from
 * ProxyStore.personCard, and Close puts the panels back where OnLoad found them. Update polls two
 * flags that UpdateUI sets: one toggles the buy button by publicity time, the other grays the
 * owner buttons by shop end time. The button handlers check shop time and card ownership before
 * they send ProxyStore requests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardModelDisplayUI : BaseUI
{
    //公示按钮
    public Button Display;
    //英雄名称
    public Text CardName;
    //修改按钮
    public Button ChangePrice;
    //下架按钮
    public Button Lowerframe;
    //卡牌模块
    public CardModelMessagePanel CardModelMessagePanel;

    public UIModelDisplay UIModelDisplay;
    //购买按钮
    public Button buy;
    public Button publicTimeBtn;
    //购物列表
    public Transform buttonParent;
    //关联
    public Button RelevanceButton;

    public Text GoldText;
    //右侧栏
    public Transform rightTransform;
    //卡牌位置
    public Transform cardTransform;
    //价格
    public Transform priceTransform;

    /// <summary>
    /// Anchored positions captured once in OnLoad. UpdateUI offsets the panels from these values
    /// for non-hero cards, and Close writes them back, so repeated opens do not add up.
    /// </summary>
    private Vector2 rightPos;
    private Vector2 cardPos;
    private Vector2 pricePos;
    private Vector2 uiModelDisplayPos;
    private Vector2 buyPos;
    private Vector2 btnparentPos;

    /// <summary>
    /// The card shown, read from ProxyStore.personCard in UpdateUI.
    /// </summary>
    private PersonCard _personCard;
    private Dictionary<int, ResModelConfig.resmodel> resDict;
    /// <summary>
    /// Assigned in UpdateUI only in buy and lower-frame modes. The time checks and the shop
    /// requests below all read this field.
    /// </summary>
    private PersonShop _personShop;
    private Card _card;
    private CardConfig.card _cardConfig;
    /// <summary>
    /// While true, Update calls ShowButton every frame. It is set in buy mode and cleared by
    /// ShowButton once the publicity check returns false.
    /// </summary>
    private bool isShowTime = false;
    //卡牌id
    private List<int> allOwnCardList;
    //设置
    private bool isCheckBeOver = false;
    //玩家信息
    private DBPlayerData dbPlayerData;

    public override void AddListener()
    {
        // A store sync re-runs UpdateUI, and BUY_STORE_CARD closes this view. ReleaseListner
        // removes the same two handlers.
        base.AddListener();
        Messenger.AddListener(MSG_STORE.STORE_SYNC_CARD.ToString(), Sync_Card_Shop);
        Messenger.AddListener(MSG_STORE.BUY_STORE_CARD.ToString(), Invoke_Close);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_STORE.STORE_SYNC_CARD.ToString(), Sync_Card_Shop);
        Messenger.RemoveListener(MSG_STORE.BUY_STORE_CARD.ToString(), Invoke_Close);
    }
    public override void Init()
    {
        base.Init();
        // dbPlayerData is fetched before UpdateUI because UpdateUI's last step parses its
        // player_id. SetButton(false) restores the white color on buttons that an earlier shop-end
        // check may have grayed.
        resDict = ResModelConfig.GetDict();
        UIModelDisplay.Init();
        SetButton(false);
        dbPlayerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Records the editor layout once. These are the base values that the non-hero layout in
        // UpdateUI adds its offsets to.
        rightPos = rightTransform.GetComponent<RectTransform>().anchoredPosition;
        cardPos = cardTransform.GetComponent<RectTransform>().anchoredPosition;
        pricePos = priceTransform.GetComponent<RectTransform>().anchoredPosition;
        uiModelDisplayPos = UIModelDisplay.transform.GetComponent<RectTransform>().anchoredPosition;
        buyPos = buy.transform.GetComponent<RectTransform>().anchoredPosition;
        btnparentPos = buttonParent.GetComponent<RectTransform>().anchoredPosition;
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
        GoldText.text = Singleton<ProxyUser>.Instance.SyncCharMsg.gold + string.Empty;
        UIModelDisplay.gameObject.SetActive(true);
        // Buy mode shows the buy button, hides the owner button row, loads the other player's shop
        // data and starts the publicity polling.
        if(Singleton<ProxyStore>.Instance.cardDisplayType == CardDisplayType.Buy)
        {
            buy.gameObject.SetActive(true);
            buttonParent.gameObject.SetActive(false);
            _personShop = Singleton<ProxyStore>.Instance.GetOtherPlayerShopData();
            isShowTime = true;
        }
        else if(Singleton<ProxyStore>.Instance.cardDisplayType == CardDisplayType.LowerFrame)
        {
            buy.gameObject.SetActive(false);
            buttonParent.gameObject.SetActive(true);
            _personShop = Singleton<ProxyStore>.Instance.GetMyShopData();
        }
        else
        {
            buy.gameObject.SetActive(false);
            buttonParent.gameObject.SetActive(false);
        }
        _personCard = Singleton<ProxyStore>.Instance.personCard; 
        // With no card selected the method stops here. The relevance button, model, time button,
        // description and owner flag then keep their previous state.
        if(_personCard == null)
        {
            return;
        }
        CardModelMessagePanel.SetData(_personCard);
        _card = new Card(_personCard.ItemID, 1);
        _cardConfig = _card.card;
        CardName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, _card.card.id));

        if(!string.IsNullOrEmpty(_card.card.related))
        {
            RelevanceButton.gameObject.SetActive(true);
        }
        else
        {
            RelevanceButton.gameObject.SetActive(false);
        }

        // Hero cards get a 3D model. Other cards hide any model that is already loaded and slide
        // the panels instead.
        if(_card.card.type == (int)Define.CardType.hero)
        {
            UIModelDisplay.LoadModel(_personCard.ItemID, 1f, -25f, CharacterType.Hero);
        }else
        {
            if (UIModelDisplay.DrawTargetObject != null)
            {
                UIModelDisplay.DrawTargetObject.gameObject.SetActive(false);                
            }

            // Example with cardPos.x = 0: the right bar moves 100 units left, and the card, price,
            // buy button and button row move to x = 350. Price, buy and the row take their x from
            // cardPos rather than from their own saved x, and drop 10 units.
            rightTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(rightPos.x - 100f, rightPos.y);
            cardTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos.x + 350, cardPos.y);
            priceTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos.x + 350, pricePos.y - 10f);
            buy.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos.x + 350, buyPos.y - 10f);
            buttonParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos.x + 350, btnparentPos.y - 10f);
            //普通卡牌无技能描述时调整卡牌位置
            if(string.IsNullOrEmpty(_card.card.skills_desc))
            {
                // When skills_desc is empty, the same four panels go to x = 400 instead of 350
                // (with cardPos.x = 0).
                cardTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos.x + 400, cardPos.y);
                priceTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos.x + 400, pricePos.y - 10f);
                buy.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos.x + 400, buyPos.y - 10f);
                buttonParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(cardPos.x + 400, btnparentPos.y - 10f);
            }
        }

        // The publicity time button is hidden for cards flagged ShopInviting.
        publicTimeBtn.gameObject.SetActive(!_personCard.ShopInviting);

        _UpdateDesc();

        // The flag is false when no shop was loaded, as in view-only mode. int.Parse throws if
        // player_id is not numeric.
        isCheckBeOver = _personShop != null && int.Parse(dbPlayerData.player_id) == _personShop.PlayerId ? true : false;
    }

    public override void Update()
    {
        base.Update();
        // Each check runs per frame only while its flag is set, so polling ends once that check
        // has switched.
        if(isShowTime)
        ShowButton();

        if (isCheckBeOver)
            JudyStoreBeOver();
    }

    public override void RefreshCanvas()
    {
        base.RefreshCanvas();
        //把3d character Canvas 设置为UI层
        CharacterBase[] children = gameObject.GetComponentsInChildren<CharacterBase>(true);
        if (children != null && children.Length > 0)
        {
            foreach (CharacterBase obj in children)
            {
                ToolUtils.SetLayer(obj.gameObject, LayerMask.NameToLayer("UI_Model"));
            }
        }
    }

    //判断公示是否结束
    private void ShowButton()
    {
        // While ToolUtils.Beoverdue(PublicityTime) returns true, the buy button stays hidden and
        // polling continues. The first false shows the button and stops polling.
        if (ToolUtils.Beoverdue(_personCard.PublicityTime))
        {
            buy.gameObject.SetActive(false);           
            isShowTime = true;
        }
        else
        {
            buy.gameObject.SetActive(true);
            isShowTime = false;
        }
    }

    //判断商店是否结束
    private void JudyStoreBeOver()
    {   
        // Runs every frame until Beoverdue(EndTime) returns false. It then grays the display and
        // price buttons and clears its flag, so the graying happens once.
        if (!ToolUtils.Beoverdue(_personShop.EndTime))
        {
            isCheckBeOver = false;
            SetButton(true);
        }
    }

    //设置按钮状态
    private void SetButton(bool isGray)
    {
        // Only Display and ChangePrice are recolored; Lowerframe keeps its color in both states.
        if(isGray)
        {
            ToolUtils.SetColor(Display.gameObject, ToolUtils.UIGrayColor, true);
            ToolUtils.SetColor(ChangePrice.gameObject, ToolUtils.UIGrayColor, true);
        }
        else
        {
            ToolUtils.SetColor(Display.gameObject, ToolUtils.UIWhiteColor, true);
            ToolUtils.SetColor(ChangePrice.gameObject, ToolUtils.UIWhiteColor, true);
        }
    }

    #region cardDesc
    public SkillPreviewPanel SkillPreviewPanel;
    public RectTransform DescRoot;
    void _UpdateDesc()
    {
        // The preview panel is built lazily. It is instantiated once from the prefab under
        // DescRoot with unit scale and zero offset, then reused and only shown or hidden on later
        // calls.
        bool isPreview = CardUtil.IsPreviewSkill(_card.card, _card.Lv);
        if (!isPreview)
        {
            if (SkillPreviewPanel != null)
            {
                SkillPreviewPanel.gameObject.SetActive(false);
            }
            return;
        }

        if (SkillPreviewPanel == null)
        {
            SkillPreviewPanel = GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/SkillPreviewPanel")).GetComponent<SkillPreviewPanel>();
            SkillPreviewPanel.transform.SetParent(DescRoot.transform);
            SkillPreviewPanel.transform.localScale = Vector3.one;
            (SkillPreviewPanel.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        }

        SkillPreviewPanel.gameObject.SetActive(true);
        SkillPreviewPanel.Init(_card.card, _card.Lv, _card, false);
    }
    #endregion


    //公示英雄按钮
    public void  Invoke_SetPublic()
    {
        // Publicizing is refused with a tooltip when Beoverdue on the shop end time returns false.
        // The same gate guards price changes and purchases.
        if (!ToolUtils.Beoverdue(_personShop.EndTime))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("B1342"));
            return;
        }
        if(_personCard != null)
        {
            Singleton<ProxyStore>.Instance.MSG_SPECIAL_CARD_REQ(_personShop.PlayerId, _personCard.SellID);
        }
    }

    //修改卡牌价格
    public void Invoke_ChangePrice()
    {
        if (!ToolUtils.Beoverdue(_personShop.EndTime))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("B1343"));
            return;
        }
        // The owned-card id list is fetched on every click, so a card sold since the view opened
        // is caught. If the card is gone, the view closes after the tooltip.
        allOwnCardList = Singleton<ProxyStore>.Instance.GetSelfOwnCardIDDatas();
        if (_personCard != null)
        {
            if (allOwnCardList.Contains(_personCard.ItemID))
            {
                CardPriceUI _cardpriceui = Singleton<UIManager>.Instance.OpenUI(UIType.CardPriceUI) as CardPriceUI;
                _cardpriceui.ChangePrice(_personCard);
            }
            else
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StoreBeoverNoBuy);
                Invoke_Close();
            }
        }
    }
    //下架卡牌
    public void Invoke_LowerFrame()
    {
        // Uses the same ownership check as a price change, but keeps the view open when the card
        // is already sold.
        allOwnCardList = Singleton<ProxyStore>.Instance.GetSelfOwnCardIDDatas();
        if (_personCard != null)
        {
            if (allOwnCardList.Contains(_personCard.ItemID))
            {
                Singleton<ProxyStore>.Instance.MSG_REMOVE_CARD_REQ(_personShop.PlayerId, _personCard.SellID);
            }else
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.CardAlreadSale);
        }
    }


    public void Invoke_Buy()
    {
        // Only the OK choice reaches SureBuy.
        TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.IsBuyCard, TextUtil.OK, TextUtil.Cancel, SureBuy);
    }

    public void SureBuy()
    {
        if (_personCard != null)
        {
            // The open-shop request goes out before Buy runs its checks, so it is sent even when
            // Buy then refuses.
            Singleton<ProxyStore>.Instance.MSG_OPEN_CARD_SHOP_REQ(_personShop.PlayerId);
            Buy();
        }
    }

    //购买卡牌
    private void Buy()
    {
        if (!ToolUtils.Beoverdue(_personShop.EndTime))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.StoreOverCardTip);
            return;
        }
        // Confirms that the item id is still in the other player's cached card list, with a linear
        // scan that stops at the first match.
        bool isExist = false;
        List<PersonCard> personCardList = Singleton<ProxyStore>.Instance.GetOtherCardShopData();
        for(int i = 0;i<personCardList.Count;i++)
        {
            if(personCardList[i].ItemID == _personCard.ItemID)
            {
                isExist = true;
                break;
            }
        }
        if(!isExist)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.CardNotExist);
            Invoke_Close();
            return;
        }

        CardGradeConfig.cardgrade _cardgrade = CardGradeConfig.FindcardgradeById(_card.card.grade, false);
        // Example: a price of 500 with 450 gold shows the not-enough tooltip, while a price of 450
        // sends the buy request. A later BUY_STORE_CARD message closes the view.
        if (_personCard.ItemPrice <= Singleton<ProxyUser>.Instance.SyncCharMsg.gold)
        {
            Singleton<ProxyStore>.Instance.MSG_BUY_CARD_REQ(_personShop.PlayerId, _personCard.SellID);
        }else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.goldNotEnough);
        }
    }

    //跳转卡牌关联
    public void Invoke_Relevance()
    {
        if(_card != null)
        {
            // Opens the related-card view at the card's level. The button is visible only when
            // related is non-empty.
            RelatedUI.OpenUI(_card.card.id, _card.Lv);
        }
    }

    private void Sync_Card_Shop()
    {
        UpdateUI();
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        // Restores the positions captured in OnLoad, so the next card, hero or not, starts from
        // the editor layout.
        rightTransform.GetComponent<RectTransform>().anchoredPosition = rightPos;
        cardTransform.GetComponent<RectTransform>().anchoredPosition = cardPos;
        priceTransform.GetComponent<RectTransform>().anchoredPosition = pricePos;
        buy.transform.GetComponent<RectTransform>().anchoredPosition = buyPos;
        buttonParent.GetComponent<RectTransform>().anchoredPosition = btnparentPos;
    }
}
