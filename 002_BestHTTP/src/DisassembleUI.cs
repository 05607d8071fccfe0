/*
 * Main card-disassembly screen. InitData keeps the silver-grade cards of ProxyCard's current break
 * selection. UpdateUI derives from them the button tint, the selected-versus-total text, and a row
 * of reward items built from CardUtil's gold and material figures. Init, the card-removed message
 * and RefreshCanvas all run InitData then UpdateUI, so the selection is re-read before each
 * redraw. Invoke_Break confirms and requests a break of every selected uid, and
 * Invoke_SilverDetails opens DisassembleDetailsUI on all breakable silver cards.
 */
using System.Collections.Generic;
using static Define;
using UnityEngine;
using NorlaLix;
using UnityEngine.UI;
using System;
using MSG;

public class DisassembleUI : BaseUI
{
    public GameObject NormalObj;                         //通用游戏物体
    public GameObject EmptyTipObj;                       //空提示游戏物体
    public GameObject BreakBtn;                          //分解按钮
    public Text BreakTip;                                //分解提示文本
    public GameObject KnapsackObj;                       //背包游戏物体
    public Transform KnapsackParent;                     //背包父级变换组件

    /// <summary>
    /// Refreshed only by InitData, so UpdateUI on its own shows the selection from the last
    /// InitData.
    /// </summary>
    private List<Card> breakCards = new List<Card>();    //分解卡牌组
    private List<ItemModel> _itemModels = new List<ItemModel>();//物品模型集

    #region 生命周期
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_CARD.MSG_CARD_REMOVE.ToString(), OnRemoveCard);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_CARD.MSG_CARD_REMOVE.ToString(), OnRemoveCard);
    }


    public override void OnLoad()
    {
        base.OnLoad();
        
    }

    public override void Init()
    {
        base.Init();
        InitData();
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        List<Card> _cards = ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetBreakCards(), CardGradeType.Grade2);
        // True when there are no breakable silver cards, which shows the empty tip in place of the
        // normal content.
        var CardsCount = _cards == null || !(_cards.Count > 0);
        NormalObj.SetActive(!CardsCount);
        EmptyTipObj.SetActive(CardsCount);
        if (breakCards.Count <= 0)
        {
            ToolUtils.SetColor(BreakBtn, ToolUtils.UIGrayColor);
        }
        else
        {
            ToolUtils.SetColor(BreakBtn, ToolUtils.UIWhiteColor);
        }
        // The first number is the silver cards currently selected and the second is all breakable
        // silver cards, for example 3 of 8.
        BreakTip.text = string.Format(TextUtil.BreakCardAward, ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetCurBreakCard(), CardGradeType.Grade2).Count, ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetBreakCards(), CardGradeType.Grade2).Count);


        int gold = CardUtil.GetResolveGold(breakCards);
        _itemModels = CardUtil.GetResolveMaterials(breakCards);
        // Gold goes at the front of the reward list only when above zero, so a selection worth no
        // gold shows materials only.
        if (gold > 0)
        {
            _itemModels.Insert(0, new ItemModel(1, gold));
        }

        CreateKnapItems(_itemModels);
    }

    public override void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
        // After the base close, listeners on the achievement pop message receive a null callback.
        Messenger.Broadcast<Action>(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_POP.ToString(), null);
    }
    #endregion

    private void InitData()
    {
        if (breakCards != null && breakCards.Count > 0)
        {
            breakCards.Clear();
        }
        breakCards = ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetCurBreakCard(), CardGradeType.Grade2);

        if (breakCards.Count > 0)
        {
            CardGradeConfig.cardgrade _config = CardGradeConfig.FindcardgradeById((int)CardGradeType.Grade2);
        }
        else
        {
            _itemModels.Clear();
        }

    }

    private List<uint> GetAllUids()
    {
        List<uint> _uids = new List<uint>();
        for (int i = 0, max = breakCards.Count; i < max; i++)
        {
            // Uids follow the order of breakCards.
            _uids.Add(breakCards[i].Uid);
        }
        return _uids;
    }

    private void OnRemoveCard()
    {
        InitData();
        UpdateUI();
    }

    /// <summary>
    /// 创建背包物品条目
    /// </summary>
    /// <param name="_itemModelList"></param>
    private void CreateKnapItems(List<ItemModel> _itemModelList)
    {
        // Previous reward entries are destroyed first so repeated redraws do not stack them. Each
        // new entry is a copy of KnapsackObj, activated, reparented and shown at 0.9 scale.
        ToolUtils.DestroyChildren(KnapsackParent);
        if (_itemModelList != null && _itemModelList.Count > 0)
        {
            for (int i = 0, max = _itemModelList.Count; i < max; i++)
            {
                GameObject KnapsackObject = UnityEngine.Object.Instantiate(KnapsackObj);
                KnapsackObject.SetActive(true);
                ToolUtils.SetParentAndReset(KnapsackObject.transform, KnapsackParent);
                KnapsackObject.transform.localScale = Vector3.one * 0.9f;
                KnapsackItem _knapsackItem = KnapsackObject.GetComponent<KnapsackItem>();
                _knapsackItem.SetData(_itemModelList[i]);
            }
        }
    }

    #region 点击相关事件
    /// <summary>
    /// 分解
    /// </summary>
    public void Invoke_Break()
    {
        List<uint> uids = GetAllUids();
        // With nothing selected, the button does nothing, not even a prompt.
        if (uids.Count > 0)
        {
            TooltipUI.Instance.OpenOKCancelTooltip(string.Format(TextUtil.BreakCardsTip, uids.Count), TextUtil.OK, TextUtil.Cancel, () =>
            {
                // On confirm, the screen closes first. The request then goes out with the uids
                // captured when the button was pressed and the BREAK_ALL type.
                Invoke_Close();
                Singleton<ProxyCard>.Instance.MSG_CARDBREAKCARD_REQ(uids, BreakCardReqMsg.type.BREAK_ALL);
            }, null, 0, false);
        }
    }

    /// <summary>
    /// 规则
    /// </summary>
    public void Invoke_Rule()
    {
        RankRulesUI rulesUI = Singleton<UIManager>.Instance.OpenUI(UIType.RankRulesUI) as RankRulesUI;
        List<RankRule> rules = new List<RankRule>();
        // Three rule sections are built, using indexes 1 to 3 for the title and content texts.
        for (int i = 1; i <= 3; i++)
        {
            rules.Add(new RankRule(TextUtil.ExplainRuleTitle(i), ToolUtils.Escaping(TextUtil.ExplainRuleContent(i))));
        }
        rulesUI.ShowRule(rules, TextUtil.ExplainTitle);
    }
    
    /// <summary>
    /// 银卡详细
    /// </summary>
    public void Invoke_SilverDetails()
    {
        // Covers all breakable silver cards, not only the selected ones. With none, a small
        // tooltip is shown instead.
        List<Card> allSilver = ToolUtils.GetCardByGrade(Singleton<ProxyCard>.Instance.GetBreakCards(), CardGradeType.Grade2);
        if (allSilver != null && allSilver.Count > 0)
        {
            DisassembleDetailsUI ownDisassembleDetailsUI = Singleton<UIManager>.Instance.OpenUI(UIType.DisassembleDetailsUI) as DisassembleDetailsUI;
            if (ownDisassembleDetailsUI != null)
            {
                ownDisassembleDetailsUI.SetData(allSilver);
            }
        }
        else
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.NoCardBreak);
        }
    }

    public override void RefreshCanvas()
    {
        // Redrawing the canvas reruns the full Init, so the selection is re-read as well.
        Init();
    }
    #endregion

}
