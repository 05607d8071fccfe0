/*
 * Drives the screen that lists the player's cards, grouped by five colors and filtered by grade.
 * Init builds a dictionary from color keys 1 to 5 to each color's card list. It greys out the
 * color toggles that have no cards and then activates the first usable one. Color and grade
 * toggles both end in CurChoiceCards. That method filters by grade, sorts with SortStr, feeds the
 * scroll view and broadcasts the first card as the default selection. The same selection message
 * is handled by Invoke_Select, which shows the chosen card in CardshowItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;



public class CardGroundingUI : BaseUI
{
    public Transform ColorToggleTrans;

    public Transform GradeToggleTrans;

    public DynamicInfinityScrollView CardDy;

    public CardShowItem CardshowItem;

    //判断卡牌是否为空，为空就播放飘窗
    bool isHave =false;

    //排序规则
    [TextArea]
    public string SortStr = "grade_rev,cost_rev,id_rev,lv_rev";

    //存储所有的卡片，并进行区分数量，用于是否灰色按钮
    Dictionary<int, List<Card>> _cardDict = new Dictionary<int, List<Card>>();

    /// <summary>
    /// Reused buffer returned by FilterGradeCard, so the list passed to the scroll view is this
    /// same object after each grade filtering.
    /// </summary>
    List<Card> tempSave = new List<Card>();

    private Toggle[] _colorToggles;
    private Toggle[] _gradeToggles;

    /// <summary>
    /// Both indices are toggle positions: color index i maps to dictionary key i+1, and grade index
    /// g above 0 maps to card grade g+1.
    /// </summary>
    private int _curGradeIndex;
    private int _curColorIndex;

    private List<Card> _cardList;
    private List<Card> filterList;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<Card>(MSG_CARDGROUNDING.MSG_SELECT_CARD.ToString(), Invoke_Select);
        Messenger.AddListener(MSG_STORE.STORE_SYNC_CARD.ToString(), Invoke_Close);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<Card>(MSG_CARDGROUNDING.MSG_SELECT_CARD.ToString(), Invoke_Select);
        Messenger.RemoveListener(MSG_STORE.STORE_SYNC_CARD.ToString(), Invoke_Close);
    }

    public override void Init()
    {
        base.Init();
        //存储当前玩家持有的所有卡牌按颜色分
        InitCardDict();

        _curGradeIndex = 0;
        _curColorIndex = 0;

        // Toggle i stands for dictionary key i+1, and a color with no cards gets a grey,
        // non-clickable toggle.
        for (int i = 0; i < _cardDict.Count; i++)
        {
            _cardDict.TryGetValue(i + 1, out filterList);

            if (filterList == null || filterList.Count == 0)
            {
                ToolUtils.SetColor(_colorToggles[i].gameObject, ToolUtils.UIGrayColor);
                _colorToggles[i].interactable = false;
                continue;
            }

            ToolUtils.SetColor(_colorToggles[i].gameObject, ToolUtils.UIWhiteColor);
            _colorToggles[i].interactable = true;
        }

        // Selects the first clickable color. Invoke_Color is also called directly so the list is
        // filled even when the toggle was already on and no value change fires.
        for (int i = 0, j = _colorToggles.Length; i < j; i++)
        {
            if (_colorToggles[i].interactable)
            {
                _colorToggles[i].isOn = true;
                Invoke_Color(_colorToggles[i], true);
                break;
            }
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();

        // Each lambda captures its own local toggle copy, so the handler knows which toggle
        // changed.
        _colorToggles = ColorToggleTrans.GetComponentsInChildren<Toggle>();
        if (_colorToggles != null)
        {
            for (int i = 0, j = _colorToggles.Length; i < j; i++)
            {
                Toggle toggle = _colorToggles[i];
                _colorToggles[i].onValueChanged.AddListener((isOn) => { Invoke_Color(toggle, isOn); });
            }
        }

        _gradeToggles = GradeToggleTrans.GetComponentsInChildren<Toggle>();
        if (_gradeToggles != null)
        {
            for (int i = 0, j = _gradeToggles.Length; i < j; i++)
            {
                Toggle toggle = _gradeToggles[i];
                _gradeToggles[i].onValueChanged.AddListener((isOn) => { Invoke_Grade(toggle, isOn); });
            }
        }
    }

    public void Invoke_Color(Toggle toggle, bool isOn)
    {
        //jude the card of this color that have 
        if (isOn)
        {

            var colorindex = Array.IndexOf(_colorToggles, toggle);

            // When the clicked color has no cards, JudeToggleIndex gives another color that does,
            // and that toggle is switched on.
            var tempindex = JudeToggleIndex(colorindex);
            if (tempindex != colorindex)
            {
                _colorToggles[tempindex].isOn = true;
            }

            if (colorindex > -1)
            {
                CurChoiceCards(colorindex, _curGradeIndex);
            }
        }
    }

    public void Invoke_Grade(Toggle toggle, bool isOn)
    {
        if (isOn)
        {

            var gradeindex = Array.IndexOf(_gradeToggles, toggle);


            CurChoiceCards(_curColorIndex, gradeindex);
        }

    }

    /// <summary>
    /// A grade of 0 shows the color's whole list. A grade above 0 keeps only cards of grade+1; for
    /// example, grade toggle 2 keeps cards whose grade is 3. A grade of -1 (toggle not found) also
    /// falls to the whole list. The chosen list is sorted in place, shown, scrolled back to the
    /// first item, and its first card is broadcast as selected.
    /// </summary>
    private void CurChoiceCards(int _color, int _grade)
    {
        _curColorIndex = _color;
        _curGradeIndex = _grade;

        List<Card> cards = new List<Card>();

        _cardDict.TryGetValue(_color + 1, out _cardList);

        if (_grade >= -1)
        {
            if (_grade > 0)
            {
                cards = FilterGradeCard(_grade + 1);
            }
            else
            {
                cards = _cardList;
            }
            GradeSort(cards);
            CardDy.SetDataProvider(cards);
            
            DefualtSelect(cards);
            CardDy.LocateRenderItemAtIndex(0, 0.1f);
        }
    }

        

    public void Invoke_Select(Card _card)
    {
        if(_card != null)
        CardshowItem.SetData(_card);
    }

    //默认选择第一个
    public void DefualtSelect(List<Card> cardDatas)
    {
        // Nothing is broadcast for a null or empty list, so the previously shown card stays in the
        // detail panel.
        if (cardDatas != null && cardDatas.Count != 0)
        {
            Messenger.Broadcast<Card>(MSG_CARDGROUNDING.MSG_SELECT_CARD.ToString(), cardDatas[0]);
        }
    }

    public void InvokeShowRankRule()
    {
        RankRulesUI ui = Singleton<UIManager>.Instance.OpenUI(UIType.RankRulesUI) as RankRulesUI;
        List<RankRule> rules = new List<RankRule>();
        // Builds exactly two rule entries, using title and content indices 1 and 2.
        for (int i = 1; i <= 2; i++)
        {
            rules.Add(new RankRule(TextUtil.CardGroundingTitle(i), ToolUtils.Escaping(TextUtil.CardGroundingContent(i))));
        }
        
        ui.ShowRule(rules);
    }

    #region 筛选一种颜色下的不同等级的卡牌
    /// <summary>
    /// Rebuilds tempSave from _cardList, which must already be set by CurChoiceCards, and returns
    /// the shared list itself.
    /// </summary>
    public List<Card> FilterGradeCard(int grade)
    {
        if (tempSave != null && tempSave.Count != 0)
        {
            tempSave.Clear();
        }

        if(_cardList != null)
        {
            foreach (var cards in _cardList)
            {
                if (cards.card.grade == grade)
                {
                    tempSave.Add(cards);
                }
            }
        }
        
        return tempSave;
    }
    #endregion

    #region 排序
    private void GradeSort(List<Card> _cards)
    {
        if (_cards != null && _cards.Count != 0)
        {
            CardUtil.CustomSort(_cards, SortStr);
        }
    }
    #endregion

    #region 点击颜色查询，如果哪个颜色有卡牌则定位在那里，如果那个颜色没有卡牌则1.颜色向下取整 2.颜色向上取整
    /// <summary>
    /// 颜色不为0默认显示0
    /// </summary>
    /// <param name="_index"></param>
    /// <returns></returns>
    private int JudeToggleIndex(int _index)
    {
        for (int i = _index; i < _cardDict.Count; i++)
        {
            _cardDict.TryGetValue(i + 1, out filterList);
            if (filterList != null && filterList.Count != 0)
            {
                return i;
            }
        }

        for (int i = 0; i < _cardDict.Count - _index; i++)
        {
            _cardDict.TryGetValue(i + 1, out filterList);
            if (filterList != null && filterList.Count != 0)
            {
                return i;
            }
        }
        return 0;
    }
    #endregion

    #region 保存当前玩家持有的所有卡牌，按照五种颜色区分
    /// <summary>
    /// Clears and refills keys 1 to 5 from ProxyCard, then checks whether any color has cards.
    /// </summary>
    private void InitCardDict()
    {
        if (_cardDict.Count != 0)
        {
            _cardDict.Clear();
        }

        _cardDict.Add(1, Singleton<ProxyCard>.Instance.GetCardsBySell(1));
        _cardDict.Add(2, Singleton<ProxyCard>.Instance.GetCardsBySell(2));
        _cardDict.Add(3, Singleton<ProxyCard>.Instance.GetCardsBySell(3));
        _cardDict.Add(4, Singleton<ProxyCard>.Instance.GetCardsBySell(4));
        _cardDict.Add(5, Singleton<ProxyCard>.Instance.GetCardsBySell(5));
        IsHaveCard();// 判断是否有卡牌
    }

    // 判断卡牌是否为空
    void IsHaveCard()
    {
        // Resets the flag so an earlier true result cannot hide the tooltip on a later Init.
        isHave = false;// 默认没有卡牌
        foreach (var cList in _cardDict.Values)
        {
            if (cList != null && cList.Count > 0)
            {
                isHave = true;
                break;// 只要有一个不为空就停止
            }
        }
        if (!isHave)
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, LanguageConfig.Get("A1245"));
    }

    #endregion


}
