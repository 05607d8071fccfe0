/*
 * Shows the level-up screen for one card: current and next level, gold and material cost, and an
 * upgrade animation. SetData, or the static OpenUI, stores the card and calls UpdateUI, which
 * recomputes the cost for level plus one and picks between the normal view and the max-level view.
 * Invoke_Upgrade refreshes, checks gold then materials, and sends the upgrade request; the
 * MSG_CARD_UPDATE broadcast then shows the animation node and, after UpgradeFxDelay seconds,
 * OnUpgrade closes the screen at max level or refreshes for the next level. OnLoad must run before
 * UpdateUI, because it creates the five OneCardItem instances UpdateUI fills.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MSG;

// 卡牌升级面板
public class CardUpgradeUI : BaseUI
{
    public GameObject NormalObj;                    // 升级
    public GameObject MaxObj;                       // 满级

    [Header("卡牌升级动画节点")]
    public GameObject CardUpgradeObj;
    public GameObject CardUpgradeParent1;
    public GameObject CardUpgradeParent2;

    public GameObject ItemRoot1;
    public GameObject ItemRoot2;
    public GameObject MaxItemRoot;
    public GameObject MaterialsRoot;                // 需要材料节点

    public KnapsackItem  UseGoldItem;               // 使用金币
    [Header("其它升级需要的材料")]
    public KnapsackItem[] UseMaterialItems;         // 升级需要材料
    /// <summary>
    /// Cost of the next level, computed in UpdateUI; Invoke_Upgrade refreshes before reading these
    /// so they match the card's current level.
    /// </summary>
    private List<ItemModel> needItems;
    private int needGold = 0;

    private OneCardItem currentItem;                // 当前卡牌界面公用卡牌
    private OneCardItem upgradeItem;                // 升级前卡牌界面公用卡牌
    private OneCardItem maxCardItem;                // 已满级界面公用卡牌
    private OneCardItem cardUpgradeItem1;           // 动画播放升级前公用卡牌
    private OneCardItem cardUpgradeItem2;           // 动画播放升级后公用卡牌

    public Text currentLvText;                      // 当前卡牌等级
    public Text nextLvText;                         // 升级后卡牌等级
    public Text maxLvText;                          // 显示当前满级卡牌等级
    [Header("可以升级特效")]
    public GameObject CanUpgradeFx;                 // 材料充足时显示特效
    public Button UpgradeButton;
    public GameObject LimitObj;
    public Text LimitTips;

    private Card _card;

    private MSG.SyncCharMsg _syncCharMsg;
    private MSG.SyncRankMsg _syncRankMsg;

    [HideInInspector]
    public SkillPreviewPanel SkillPreviewPanel1;
    public RectTransform DescRoot1;
    [HideInInspector]
    public SkillPreviewPanel SkillPreviewPanel2;
    public RectTransform DescRoot2;

    public Text GoldTxt;
    public Text DiamondTxt;
    public Text DianQuanTxt;

    [Header("升级特效播放时间")]
    public float UpgradeFxDelay = 0.1f;             // 升级成功后，播放升级UI

    [Header("跳转商城子页签")]
    public string Param = "ShopUI~3|301";
    
    [Header("点券跳转界面")]
    public string GoToCoupon = "ShopUI~5";

    public static void OpenUI(Card card)
    {
        CardUpgradeUI ui = UIManager.Instance.OpenUI(UIType.CardUpgradeUI) as CardUpgradeUI;
        // Nothing is set when OpenUI does not return a CardUpgradeUI.
        if (ui != null)
        {
            ui.SetData(card);
        }
    }

    public void SetData(Card card)
    {
        _card = card;
        UpdateUI();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), UpgradeSucceedCallBack);
        // Item sync reruns UpdateUI so material slots reflect newly gained or spent items.
        Messenger.AddListener(MSG_UI.ON_SYNC_ITEM.ToString(), UpdateUI);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        // Must remove exactly the two handlers AddListener registered.
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), UpgradeSucceedCallBack);
        Messenger.RemoveListener(MSG_UI.ON_SYNC_ITEM.ToString(), UpdateUI);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // One prefab is loaded and cloned into five roots; the next-level copy gets green attack
        // and HP text to mark the new values.
        GameObject obj = ResourcesManager.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem", true, false);
        currentItem = ToolUtils.AddChild<OneCardItem>(ItemRoot1, obj);
        upgradeItem = ToolUtils.AddChild<OneCardItem>(ItemRoot2, obj);
        maxCardItem = ToolUtils.AddChild<OneCardItem>(MaxItemRoot, obj);
        cardUpgradeItem1 = ToolUtils.AddChild<OneCardItem>(CardUpgradeParent1, obj);  
        cardUpgradeItem2 = ToolUtils.AddChild<OneCardItem>(CardUpgradeParent2, obj);
        upgradeItem.Attack.color = Color.green;
        upgradeItem.Hp.color = Color.green;
    }

    public override void Init()
    {
        base.Init();
        CardUpgradeObj.SetActive(false);
        LimitObj.SetActive(false);      // 禁止升级特效
    }

    // 界面显示，刷新界面
    public override void UpdateUI()
    {
        base.UpdateUI();
        UpdatePropertyDisplay();
        _syncCharMsg = ProxyUser.Instance.SyncCharMsg;
        _syncRankMsg = ProxyRank.Instance.SyncRankMsg;

        // Requires _card, so SetData must precede any refresh.
        bool isMaxLv = CardUtil.IsMaxLv(_card.card.id,_card.Lv);
        NormalObj.SetActive(!isMaxLv);
        MaxObj.SetActive(isMaxLv);
        // Hiding the animation node here also ends a still-visible animation whenever UpdateUI
        // reruns.
        CardUpgradeObj.SetActive(false);
        if (isMaxLv)
        {
            maxCardItem.SetData(_card);
            maxLvText.text = _card.Lv.ToString();
        }
        else
        {
            int nextLv = _card.Lv + 1;
            needItems = CardUtil.GetUpgradeMaterials(_card, nextLv);
            // Sorting with ItemModel's own comparison fixes the order materials fill the slots.
            needItems.Sort();
            needGold = CardUtil.GetUpgradeGold(_card, nextLv);

            UseGoldItem.SetData(new ItemModel(1, needGold));
            // Display-only card at the next level; its third argument is 0.
            Card nextLvCard = new Card(_card.card.id, nextLv, 0);

            currentLvText.text = _card.Lv.ToString();
            nextLvText.text = nextLvCard.Lv.ToString();

            // Strategy cards show static card images; other types show skill preview panels under
            // DescRoot1 and DescRoot2 instead.
            if (_card.card.type == (int)Define.CardType.strategy)
            {
                DescRoot1.gameObject.SetActive(false);
                DescRoot2.gameObject.SetActive(false);

                currentItem.gameObject.SetActive(true);             // 效果牌使用静态图片
                currentItem.SetData(_card);
                upgradeItem.gameObject.SetActive(true);
                upgradeItem.SetData(nextLvCard);
            }
            else
            {
                DescRoot1.gameObject.SetActive(true);
                DescRoot2.gameObject.SetActive(true);
                currentItem.gameObject.SetActive(false);
                upgradeItem.gameObject.SetActive(false);

                UpdateDescUI(_card, DescRoot1, ref SkillPreviewPanel1);
                UpdateDescUI(nextLvCard, DescRoot2, ref SkillPreviewPanel2);
            }
            cardUpgradeItem1.SetData(_card);                        // 卡牌升级动画存储UI
            cardUpgradeItem2.SetData(nextLvCard);


            bool isEnoughMoney = _syncCharMsg.gold >= needGold;
            // The card level cap comes from the summoner's level; with no config row the
            // materials, button and limit nodes keep their previous state.
            SummonerExpConfig.summonerexp summonerExp = SummonerExpConfig.FindsummonerexpById(_syncCharMsg.level);
            if (summonerExp != null)
            {
                // Example: max_card_lv 5 with card Lv 4 gives next 5 ≤ 5, allowed; Lv 5 gives next
                // 6, blocked, and LimitTips shows the unlock level from GetUnlockLv(6).
                bool limitLv = nextLvCard.Lv <= summonerExp.max_card_lv;
                MaterialsRoot.SetActive(limitLv);
                // Checks hierarchy activity, so the slots are filled only if MaterialsRoot's
                // parents are active too.
                if (MaterialsRoot.activeInHierarchy)
                {
                    // Slots past needItems.Count are hidden; e.g. three slots and two materials
                    // fill slots 0 and 1 and hide slot 2, and materials beyond the slot count are
                    // not shown.
                    for (int i = 0, length = UseMaterialItems.Length; i < length; i++)
                    {
                        bool show = i < needItems.Count;
                        UseMaterialItems[i].gameObject.SetActive(show);
                        if (UseMaterialItems[i].gameObject.activeInHierarchy)
                        {
                            UseMaterialItems[i].SetData(needItems[i]);
                            UseMaterialItems[i].SetTips(true);
                        }
                    }
                }
                // Disabling the Button component blocks clicks while the graphic stays visible, so
                // its color is grayed separately below.
                UpgradeButton.enabled = limitLv;
                CanUpgradeFx.gameObject.SetActive(limitLv);
                LimitObj.SetActive(!limitLv);
                LimitTips.enabled = !limitLv;
                LimitTips.text = string.Format(TextUtil.Card_Upgrade_Limit, CardUtil.GetUnlockLv(nextLvCard.Lv));
                var active = limitLv ? ToolUtils.UIWhiteColor : ToolUtils.UIGrayColor;          // 超出等级上限按钮置灰
                ToolUtils.SetColor(UpgradeButton.gameObject, active);
            }
        }
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        // Broadcasts the achievement-pop message with a null callback after the base close.
        Messenger.Broadcast<System.Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(), null);
    }

    void OnUpgrade()
    {
        TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.UpGradeSuccess, null);
        // Uses _card's Lv at the time the delayed call runs.
        if (CardUtil.IsMaxLv(_card.card.id,_card.Lv))
        {
            Invoke_Close();
        }
        else
        {
            UpdateUI();
        }
    }

    private void UpgradeSucceedCallBack()
    {
        // Scheduled by method name; Invoke_Close_UpgradeAni cancels this and runs OnUpgrade at
        // once.
        Invoke("OnUpgrade", UpgradeFxDelay);
        NormalObj.SetActive(false);
        CardUpgradeObj.SetActive(true);
    }

    /// <summary>
    /// 卡牌技能预览UI
    /// </summary>
    /// <param name="curCard">要预览的卡牌</param>
    /// <param name="root">父节点</param>
    /// <param name="previewPanel">预览面板</param>
    public void UpdateDescUI(Card curCard, Transform root, ref SkillPreviewPanel previewPanel)
    {
        // When no preview applies, an existing panel is hidden and nothing is created; otherwise
        // the panel is created once under root (the ref writes it back into the field) and
        // reinitialised on every call.
        bool show = CardUtil.IsPreviewSkill(curCard.card, curCard.Lv);
        if (!show)
        {
            if (previewPanel != null)
            {
                previewPanel.gameObject.SetActive(false);
            }
            return;
        }
        if (previewPanel == null)
        {
            previewPanel = GameObject.Instantiate(ResourcesManager.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/SkillPreviewPanel", true, false)).GetComponent<SkillPreviewPanel>();
            previewPanel.transform.SetParent(root);
            // Scale and anchored position are reset after SetParent so the panel sits at root's
            // origin.
            previewPanel.transform.localScale = Vector3.one;
            (previewPanel.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        }

        previewPanel.gameObject.SetActive(true);
        previewPanel.Init(curCard.card, curCard.Lv, curCard);
    }

    // 升级
    public void Invoke_Upgrade()
    {
        // Refreshes first so needGold and needItems match the card's level right now.
        UpdateUI();

        // Gold is checked before materials, so at most one shortage message appears.
        if (ProxyUser.Instance.SyncCharMsg.gold < needGold)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.goldNotEnough, null); 
            return;
        }

        // 材料不足跳转弹窗
        if (!ProxyItem.Instance.CostCheckByReplace(needItems))
        {
            TooltipUI.Instance.OpenOKCancelTooltip(TextUtil.Card_Upgrade_Item_Not_Enough, TextUtil.Go, TextUtil.Cancel, ()=> 
            {
                // On confirm, opens the purchase flow for the item GetNeedBuyItem picks from the
                // needed materials.
                Invoke_Buy(ProxyItem.Instance.GetNeedBuyItem(needItems));
            }, null);

            return;
        }

        // Sent by card Uid; success comes back as MSG_CARD_UPDATE, handled by
        // UpgradeSucceedCallBack.
        ProxyCard.Instance.MSG_UPLEVEL_CARD_REQ(_card.Uid);
    }

    public void Invoke_LookCard()
    {
        if (_card != null)
        {
            CorrelationUI.Open(_card.card.id);
        }
    }

    private void Invoke_Buy(ItemModel itemModel)
    {
        // Opens the quantity dialog only when a shop entry exists and the player does not already
        // own the item ShopHelper.GetItemId names.
        ShopConfig.shop shopConfig = ShopHelper.GetShopConfig(itemModel.Type);
        if (shopConfig != null)
        {
            bool check = ProxyUser.Instance.IsHaveItem(ShopHelper.GetItemId(shopConfig));
            if (!check)
            {
                ChoicesNumberUI.Create(shopConfig);
            }
        }
    }

    public void Invoke_Close_UpgradeAni()
    {
        // Acts only while the animation node is showing.
        if (CardUpgradeObj.activeInHierarchy)
        {
            CancelInvoke("OnUpgrade");
            OnUpgrade();
        }
    }
    public void UpdatePropertyDisplay()
    {
        if (ProxyUser.Instance.SyncCharMsg == null)
            return;

        GoldTxt.text = ProxyUser.Instance.SyncCharMsg.gold.ToString();
        DiamondTxt.text = ProxyUser.Instance.SyncCharMsg.diamond.ToString();
        DianQuanTxt.text = ProxyUser.Instance.SyncCharMsg.ticket.ToString();
    }

    public void Invoke_Coupon()
    {
        // The coupon jump goes through the UI second from the top of the stack, not through this
        // screen.
        BaseUI baseUI = UIManager.Instance.GetLastSecondUI();
        if (baseUI != null)
        {
            baseUI.GoTo(GoToCoupon);
        }
    }
}
