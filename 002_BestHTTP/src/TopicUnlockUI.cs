/*
 * Shows details for a card: a card item built from the prefab loaded in OnLoad, its localized name
 * and description, and a purchase button unless gray. For card kinds 1 to 3 it also shows a
 * rotatable 3D model. A skill preview panel is optional and created on first need under DescRoot.
 * Open goes through UIManager and then ShowInfo, so OnLoad and Init must have run first. Closing
 * returns the model to its display pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class TopicUnlockUI : BaseUI
{
    public Transform oneCardParent;//卡牌图片小三角
    public Text CardName;//名
    public Text FigureIntroduce;// 描述
    public Button BuyButton;
    Card _cardData;  //卡牌数据
    public Text FigureName; //卡牌3D下的文本框  
    public UIModelDisplay UIModelDisplay;
    public Transform fx;
    public Transform cardName;
    public Transform cardParent;
    public Transform cardIntroduce;
    public SkillPreviewPanel SkillPreviewPanel;
    public RectTransform DescRoot;
    OneCardItem oneCardItem;
    /// <summary>
    /// ShowInfo only runs if UIManager returns an instance of this type.
    /// </summary>
    public static void Open(Card _card, bool isGray = false, bool isDesc = false)
    {
        TopicUnlockUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.TopicUnlockUI) as TopicUnlockUI;
        if (ui != null)
            ui.ShowInfo(_card, isGray, isDesc);
    }

    public override void AddListener()
    {
        base.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
    }
    private GameObject _item;
    Dictionary<int, ResModelConfig.resmodel> resDict;
    public override void Init()
    {
        base.Init();
        UIModelDisplay.Init();
        // resDict is filled here and not read anywhere below.
        resDict = ResModelConfig.GetDict();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _item = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
        UIModelDisplay.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public override void RefreshCanvas()
    {
        base.RefreshCanvas();
        // 刷新canvas时，寻找层次
        CharacterBase[] components = this.gameObject.GetComponentsInChildren<CharacterBase>(true);
        if (components != null && components.Length > 0)
        {
            foreach (var item in components)
            {
                ToolUtils.SetLayer(item.gameObject, LayerMask.NameToLayer("UI_Model"));
            }
        }
    }

    public void ShowInfo(Card card, bool isGray = false, bool isDesc = false)
    {
        // Earlier card items are destroyed before a new one is made, so repeated calls leave one
        // item under oneCardParent.
        ToolUtils.DestroyChildren(oneCardParent);
        GameObject gill = GameObject.Instantiate(_item);
        ToolUtils.SetParentAndReset(gill.transform, oneCardParent);
        gill.transform.localScale = Vector3.one;
        gill.transform.localPosition = Vector3.zero;
        oneCardItem = gill.GetComponent<OneCardItem>();
        _cardData = card;
        oneCardItem.SetData(card);
        CardName.text = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.CardConfig, _cardData.card.id));
        if (_cardData != null)
        {
            FigureIntroduce.text = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.CardConfig, _cardData.card.id));
        }
        BuyButton.gameObject.SetActive(!isGray);
        //B背景名字预留                                                   卡牌类型是角色，英雄，怪物
        if (_cardData.card.kind == 1 || _cardData.card.kind == 2 || _cardData.card.kind == 3)
        {
            UIModelDisplay.gameObject.SetActive(true);
            UIModelDisplay.LoadModel(_cardData.card.id, 1f, -25f, CharacterType.Hero);
        }
        else
        {
            UIModelDisplay.gameObject.SetActive(false);
            fx.gameObject.SetActive(false);
        }
        var rotate = UIModelDisplay.GetComponent<TouchRotate>();
        if (rotate != null)
        {
            // Touch rotation is enabled only for the same three kinds that load a model.
            rotate.enabled = _cardData.card.kind == 1 || _cardData.card.kind == 2 || _cardData.card.kind == 3;
        }

        DescRoot.gameObject.SetActive(isDesc);
        if (isDesc)
        {
            _UpdateDesc();
        }
    }
    private void _UpdateDesc()
    {
        Card card = _cardData;
        // If the card at its current level has no skill preview, the panel is hidden if it exists
        // and nothing is created.
        bool prev = CardUtil.IsPreviewSkill(card.card, card.Lv);
        if (!prev)
        {
            if (this.SkillPreviewPanel != null)
            {
                this.SkillPreviewPanel.gameObject.SetActive(false);
            }
            return;
        }

        if (this.SkillPreviewPanel == null)
        {
            // Created once and kept in the field. Later calls reuse it and only re-initialise it
            // with the current card and level.
            this.SkillPreviewPanel = Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/SkillPreviewPanel", true)).GetComponent<SkillPreviewPanel>();
            this.SkillPreviewPanel.transform.SetParent(DescRoot.transform);
            this.SkillPreviewPanel.transform.localScale = Vector3.one;
            (this.SkillPreviewPanel.transform as RectTransform).anchoredPosition3D = Vector3.zero;
        }
        this.SkillPreviewPanel.gameObject.SetActive(true);
        this.SkillPreviewPanel.Init(card.card, card.Lv, card, false);
    }
    /// <summary>
    /// 设置灰度
    /// </summary>
    private void SetGray(bool isGray)
    {
        // Tints the whole card item gray or white through ToolUtils.SetColor. oneCardItem must
        // exist, so this only works after ShowInfo.
        if (isGray)
        {
            ToolUtils.SetColor(oneCardItem.gameObject,
               ToolUtils.UIGrayColor, true, false);
        }
        else
        {
            ToolUtils.SetColor(oneCardItem.gameObject,
                ToolUtils.UIWhiteColor, true, false);
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // The 3D model goes back to its display pool after the base close.
        UIModelDisplay.UnSpawn();
    }
}
