/*
 * Shows the detail window for one card id: a scroll flow pages through the player's owned copies
 * of that id, or only the given card, beside its title, skill text, story, two currency counts and
 * buttons for card/model view, related cards, resolve, upgrade and deck membership. Open gets the
 * window from the UI manager and calls SetData, which stores the config, flags and deck editor,
 * builds the page list and ends in UpdateUI. UpdateUI redraws everything, then OnPageChange
 * redraws what depends on the current page. Card messages subscribed in AddListener rebuild or
 * redraw it while open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MSG;
using TMPro;
using DG.Tweening;
using NorlaLix;

public class CardDetailUI : BaseUI
{
    [Header("金币")]
    public KnapsackItem GoldItem;

    [Header("万能材料")]
    public KnapsackItem CommonMaterialItem;

    public Text Title;

    public UIScrollFlow ScrollFlow;
   
    public Button CardBtn;

    public Button ModelBtn;

    public Button RelevanceBtn;

    public Button ResolveBtn;
    

    public Button ExplainBtn;

    public TextMeshProUGUI UpgradeText;

    public Button UpgradeBtn;

    public Button CardGroupBtn;

    public TextMeshProUGUI CardGroupText;

    public GameObject CardObj;

    public UIModelDisplay ModelDisplay;

    public Text CardPageText;

    public TextMeshProUGUI DescText;

    /// <summary>
    /// Sort key handed to CardUtil.CustomSort whenever the owned copies are listed, in SetData and
    /// OnRemoveCard; the inspector value replaces this default.
    /// </summary>
    [TextArea]
    public string SortStr = "lv_rev";
   

    [Header("传记")]
    public Text StroyText;

    public Image CardGroupBtnImage;

    private List<Card> _cards;

    /// <summary>
    /// True shows the card face, false the 3D model; Init resets it to true, and Invoke_Card and
    /// Invoke_Model switch it.
    /// </summary>
    private bool _isCard = true;

    private bool _model = true;

    private bool _once = false;

    private CardConfig.card _cardConfig;

    /// <summary>
    /// Deck being edited; when null the deck button is hidden and IsJoinGroup returns false.
    /// </summary>
    private ICardEditor _cardEditor;

    [Header("分解特效播放时间")]
    public float FxPlayTime = 1.5f;

    /// <summary>
    /// May be left unassigned: UpdateDescUI then creates it under DescRoot the first time a preview
    /// is needed and reuses it afterwards.
    /// </summary>
    public SkillPreviewPanel SkillPreviewPanel;
    public RectTransform DescRoot;

    // 打开卡牌信息界面
    public static void Open(Card card,bool once = false,bool model =true , ICardEditor cardEditor = null)
    {
        CardDetailUI cardDetail = Singleton<UIManager>.Instance.OpenUI(UIType.CardDetailUI) as CardDetailUI;
        if (cardDetail != null)
        {
            cardDetail.SetData(card, once,model, cardEditor);
        }
    }

    

    /// <summary>
    /// CardScrollItem calls this for each page to mark cards already in the deck; an empty card or
    /// no editor gives false.
    /// </summary>
    public bool IsJoinGroup(Card card)
    {
        if (CardUtil.IsEmpty(card))
        {
            return false;
        }
        return _cardEditor != null && _cardEditor.GetCards().Contains(card);
    }

    /// <summary>
    /// Each subscription here has a matching removal in ReleaseListner with the same key and
    /// handler; adding one without the other leaves a handler registered after the window closes.
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_CARD.MSG_CARD_REMOVE.ToString(), OnRemoveCard);
        Messenger.AddListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpgrade);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnCardEditAdd);
        Messenger.AddListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardEditDel);
        Messenger.AddListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), UpdateUI);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_REMOVE.ToString(), OnRemoveCard);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_UPDATE.ToString(), OnCardUpgrade);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_ADD_END.ToString(), OnCardEditAdd);
        Messenger.RemoveListener<Card>(MSG_CARD.MSG_CARD_EDIT_DEL_END.ToString(), OnCardEditDel);
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString(), UpdateUI);
    }

    public override void Init()
    {
        base.Init();
        _isCard = true;
        ModelDisplay.Init();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        
        ModelDisplay.OnLoad();

        CardBtn.onClick.AddListener(Invoke_Card);

        ModelBtn.onClick.AddListener(Invoke_Model);

        RelevanceBtn.onClick.AddListener(Invoke_Relevance);

        ResolveBtn.onClick.AddListener(Invoke_Resolve);

        UpgradeBtn.onClick.AddListener(Invoke_Upgrade);

        

        CardGroupBtn.onClick.AddListener(Invoke_CardGroup);

        

        // PageView may be missing; then no page-change callback is wired, and UpdateUI passes 0 as
        // the page index.
        if (ScrollFlow.PageView != null)
        {
            ScrollFlow.PageView.OnPageChanged += OnPageChange;
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        ScrollFlow.SetData(_cards);
        _UpdateModel();
        Title.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, _cardConfig.id));
        _UpdateDesc();
        _UpdateStroy();
        _UpdateBtns();
        _UpdateKnapItems();
        UpdateDescUI();
        // Called directly because a plain redraw fires no page event, so the page counter, buttons
        // and skill preview are brought in line with the current page.
        OnPageChange(ScrollFlow.PageView != null ? ScrollFlow.PageView.CurPageIndex : 0);
    }

    // 设置数据
    public void SetData(Card card,bool once,bool model,ICardEditor editor)
    {
        // Every card in _cards shares this config's id, so the title, story, type and related
        // checks all use this one config.
        _cardConfig = card.card;
        _once = once;
        _model = model;
        _cardEditor = editor;

        // An owned card outside once mode pages through all owned copies of its id, sorted by
        // SortStr; otherwise the list holds only this card. Three owned copies of one id give
        // three pages.
        bool isRealCard = Singleton<ProxyCard>.Instance.IsRealCard(card.Uid);
        if (isRealCard && once == false)
        {
            _cards = Singleton<ProxyCard>.Instance.GetCardsById((uint)card.card.id);
            CardUtil.CustomSort(_cards, SortStr);
        }
        else
        {
            _cards = new List<Card>() { card };
        }

        GoldItem.SetData(new ItemModel((int)Define.PropType.Gold, Singleton<ProxyItem>.Instance.GetItemNum((int)Define.PropType.Gold)));

        CommonMaterialItem.SetData(new ItemModel((int)Define.PropType.MaterialCommon, Singleton<ProxyItem>.Instance.GetItemNum((int)Define.PropType.MaterialCommon)));

        // Returns to page 0 so a reused window does not keep the page index of the previous card.
        ScrollFlow.PageView.pageTo(0,false);

        UpdateUI();
    }

    // 更新描述
    private void _UpdateDesc()
    {
        Card card = _GetCurCard();
        string skillDesc = CardUtil.GetSkillDesc(_cardConfig,card == null?1:card.Lv);
        //卡面带技能描述界面中的描述内容
        DescText.transform.parent.gameObject.SetActive(!string.IsNullOrEmpty(skillDesc));
        DescText.text = skillDesc;
    }

    // 更新传记
    private void _UpdateStroy()
    {
        if (StroyText != null)
        {
            StroyText.text = _cardConfig.story;
        }
    }

    private void _UpdateKnapItems()
    {
        GoldItem.SetItemNum(Singleton<ProxyItem>.Instance.GetItemNum((int)Define.PropType.Gold));
        CommonMaterialItem.SetItemNum(Singleton<ProxyItem>.Instance.GetItemNum((int)Define.PropType.MaterialCommon));
    }

    // 更新按钮状态
    private void _UpdateBtns()
    {
        // Only hero cards have a model; the card button shows while the model is displayed, and
        // the model button while the face is displayed and _model allows it.
        bool canShowModel = _cardConfig.type == (int)Define.CardType.hero;
        CardBtn.gameObject.SetActive(canShowModel && _isCard == false);
        ExplainBtn.gameObject.SetActive(_isCard);
        ModelBtn.gameObject.SetActive(canShowModel && _isCard && _model);
        RelevanceBtn.gameObject.SetActive(!string.IsNullOrEmpty(_cardConfig.related));

        Card card = _GetCurCard();
        // isReal gates the resolve, upgrade and deck buttons below. Resolve also needs once mode
        // off; upgrade needs a config upgrade value above 0, ToolUtils.IsUpLevel(card) differing
        // from the current level and the card-upgrade system unlocked.
        bool isReal = card != null && Singleton<ProxyCard>.Instance.IsRealCard(card.Uid);

        // 分解按钮
        ResolveBtn.gameObject.SetActive(isReal && _once == false);
        // 升级按钮
        UpgradeBtn.gameObject.SetActive(isReal && card.card.upgrade > 0 
            && ToolUtils.IsUpLevel(card) != card.Lv && SystemUtil.IsUnlock(SystemConfig.FindsystemById((int)SystemType.CardUpgrade)));
        

        // 卡组按钮
        if (_cardEditor == null || isReal == false)
        {
            // Without a deck editor, or for a card that is not owned, the deck button is hidden.
            CardGroupBtn.gameObject.SetActive(false);
        }
        else
        {
            List<Card> joinCards = _cardEditor.GetCards();
            // The button shows when the deck has room or already holds the card, so it can be
            // taken out. With a limit of 30 and 30 cards in the deck, it is hidden for a card
            // outside the deck and shown as take-out for one inside.
            bool isFull = joinCards.Count >= CardUtil.GetMaxCardCountByCurLv();
            bool isExist = joinCards != null ? joinCards.Contains(card) : false;
            CardGroupBtn.gameObject.SetActive(!isFull || isExist);
            CardGroupText.text = isExist ? TextUtil.Card_Group_Taske_Out : TextUtil.Card_Group_Put_In;
            CardGroupBtnImage.sprite = UIPathDefines.GetSpriteByPath("Atlas_Common", isExist ? "btn_bg_02" : "btn_bg_01");
        }

        // At max level the upgrade button is only grayed, not disabled; Invoke_Upgrade then shows
        // a max-level tip instead of opening the upgrade window.
        if (CardUtil.IsMaxLv(card.card.id, card.Lv))
        {
            //不可点击
            ToolUtils.SetColor(UpgradeBtn.gameObject, ToolUtils.UIGrayColor, true, false);
        }
        else
        {
            //可点击
            ToolUtils.SetColor(UpgradeBtn.gameObject, ToolUtils.UIWhiteColor, true, false);
        }

        // Visible buttons are collected in the order upgrade, then deck; BattleUtil.GetPos(235f,
        // count) supplies their x positions, and only x changes while y is kept.
        List<GameObject> btnObjs = new List<GameObject>();
        if (UpgradeBtn.gameObject.activeSelf)
        {
            btnObjs.Add(UpgradeBtn.gameObject);
        }
        if (CardGroupBtn.gameObject.activeSelf)
        {
            btnObjs.Add(CardGroupBtn.gameObject);
        }
        List<float> positionList = BattleUtil.GetPos(235f, btnObjs.Count);
        if (positionList != null)
        {
            for (int i = 0; i < positionList.Count; i++)
            {
                (btnObjs[i].transform as RectTransform).anchoredPosition = new Vector2(positionList[i],
                    (btnObjs[i].transform as RectTransform).anchoredPosition.y);
            }
        }
    }

    private void _UpdateModel()
    {
        CardObj.SetActive(_isCard);
        ModelDisplay.gameObject.SetActive(_isCard == false);

        // The model is reloaded only when ModelDisplay is active in the hierarchy, and the
        // previous model is unspawned before the config's model is loaded.
        if (ModelDisplay.gameObject.activeInHierarchy)
        {
            ModelDisplay.UnSpawn();
            ModelDisplay.LoadModel(_cardConfig.id, 1f, -25f, CharacterType.Hero);
        }
    }

    // 卡牌分解服务器通知
    private void OnRemoveCard()
    {
        // Handles the resolve message: with no copies of this id left the window closes; otherwise
        // the copies are read again and re-sorted before a full redraw.
        int num = Singleton<ProxyCard>.Instance.GetCardCount((uint)_cardConfig.id);
        // 卡牌已分解完，打开前一个界面
        if (num <= 0)
        {
            Invoke_Close();
        }
        else
        {
            _cards = Singleton<ProxyCard>.Instance.GetCardsById((uint)_cardConfig.id);
            CardUtil.CustomSort(_cards,SortStr);
            UpdateUI();
        }
    }

    // 卡牌分解动画和服务器通知
    private void OnRemoveCard(List<SyncCardMsg.CardData> cardDatas)
    {
        if (cardDatas!=null)
        {
            var items = this.ScrollFlow.GetComponentsInChildren<CardScrollItem>();
            if (items!=null)
            {
                for (int i = 0, length = items.Length; i < length; i++)
                {
                    if (cardDatas.TrueForAll((cardData) =>
                    {
                        return cardData.uuid == items[i].Data.Uid;
                    }))
                    {
                        items[i].PlayFx();
                    }
                }
            }
            TimerManager.Instance.Excute(FxPlayTime, PlayKnapFx);
        }
    }

    private void PlayKnapFx()
    {
        _UpdateKnapItems();
        TimerManager.Instance.Excute(FxPlayTime, OnRemoveCard);
    }

    // 卡牌升级通知
    private void OnCardUpgrade()
    {
        UpdateUI();
    }

    // 添加卡牌
    private void OnCardEditAdd(Card card)
    {
        // Deck changes only cause a redraw when the changed card is one of this window's pages.
        if (_cards.Contains(card))
        {
            UpdateUI();
        }
    }

    // 移除卡牌
    private void OnCardEditDel(Card card)
    {
        if(_cards.Contains(card))
        {
            UpdateUI();
        }
    }

    // 卡牌缩略图切换
    private void OnPageChange(int index)
    {
        CardPageText.text = TextUtil.NumFormat1(index + 1, _cards.Count);
        _UpdateBtns();
        UpdateDescUI();
    }

    // 当前卡牌数据
    private Card _GetCurCard()
    {
        Card card = null;
        int index = ScrollFlow.PageView.CurPageIndex;
        if (_cards != null && _cards.Count > 0 && index < _cards.Count)
        {
            card = _cards[index];
        }
        return card;
    }

    // 展示卡牌
    public void Invoke_Card()
    {
        _isCard = true;
        _UpdateBtns();
        _UpdateModel();
    }

    // 展示模型
    public void Invoke_Model()
    {
        _isCard = false;
        _UpdateBtns();
        _UpdateModel();
    }

    // 查看关联卡牌
    public void Invoke_Relevance()
    {
        Card card = _GetCurCard();
        if (card != null)
        {
            RelatedUI.OpenUI(card.card.id,card.Lv);
        }
    }

    // 分解卡牌
    public void Invoke_Resolve()
    {
        Card card = _GetCurCard();
        if (card != null)
        {
            ResolveUI.OpenUI(card);
        }
    }

    // 升级卡牌
    public void Invoke_Upgrade()
    {
        Card card = _GetCurCard();
        if (card != null)
        {
            if (CardUtil.IsMaxLv(card.card.id, card.Lv))
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.Card_Max_Level);
            }
            else
            {
                CardUpgradeUI.OpenUI(card);
            }
        }
    }

 

    // 加入卡组
    public void Invoke_CardGroup()
    {
        // Toggles deck membership of the current page; this method redraws nothing itself, and the
        // window refreshes when the edit messages subscribed in AddListener arrive.
        Card card = _GetCurCard();
        if (CardUtil.IsEmpty(card))
        {
            RENMERIODebuger.LogWarning("card is null");
            return;
        }

        if (_cardEditor != null)
        {
            bool b = _cardEditor.GetCards().Contains(card);
            if (b)
            {
                _cardEditor.TakeOut(card);
            }
            else
            {
                _cardEditor.PutIn(card);
            }
        }
    }

    // 卡面描述界面
    public void Invoke_CardExplainUI()
    {
        Card card = _GetCurCard();
        if (card != null)
        {
            CardExplainUI.Open(card);
        }
    }

    /// <summary>
    /// Shows the skill preview for the current page when CardUtil.IsPreviewSkill allows it at the
    /// card's level, and hides it otherwise.
    /// </summary>
    public void UpdateDescUI()
    {
        Card card = _GetCurCard();
        bool isShow = CardUtil.IsPreviewSkill(card.card, card.Lv);
        if (isShow == false)
        {
            if (SkillPreviewPanel!=null)
            {
                SkillPreviewPanel.gameObject.SetActive(false);
            }
        }
        else
        {
            if (SkillPreviewPanel == null)
            {
                // The loaded prefab is cloned, placed under DescRoot, and given unit scale and a
                // zero anchored position so it sits at DescRoot's anchor point.
                SkillPreviewPanel = GameObject.Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/SkillPreviewPanel", true, false)).GetComponent<SkillPreviewPanel>();
                this.SkillPreviewPanel.transform.SetParent(DescRoot.transform);
                this.SkillPreviewPanel.transform.localScale = Vector3.one;
                (this.SkillPreviewPanel.transform as RectTransform).anchoredPosition3D = Vector3.zero;
            }
            this.SkillPreviewPanel.gameObject.SetActive(true);
            this.SkillPreviewPanel.Init(card.card,card.Lv,card, false);
        }
    }
}
