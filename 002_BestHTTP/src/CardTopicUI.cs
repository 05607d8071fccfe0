/*
 * Holds two classes. CardTopicUI builds one tab toggle per card-collection edition and sends the
 * selected edition to its bar and data panels. CollectCardFilter holds the card-gallery filter
 * settings and applies them to produce a card list. Each Change method updates one setting; when
 * the value really changes and broadcast is true, it sends the screen-change message so listeners
 * query again. GetByCustomList starts from every configured card id and narrows the list with each
 * filter in turn, removing entries in place while walking backwards, and GetByFilter maps a
 * filtered card list to the themes that contain any of its cards.
 */
using System;
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 卡牌专题
/// </summary>
public class CardTopicUI : BaseUI
{

    /// <summary>
    /// 底部跳转
    /// </summary>
    public GameObject TabToggleObj;
    public ToggleGroup TabToggleGroup;
    public TopicBarPanel TopicBarPanel;
    public TopicDataPanel TopicDataPanel;
    public Image backgroundOne;
    public Image backgroundTwo;
    public Image backgroundThree;

    /// <summary>
    /// Holds one toggle per edition, in dictionary enumeration order. UpdateUI selects index 0.
    /// </summary>
    List<Toggle> _toggles = new List<Toggle>();

    #region override

    public override void AddListener()
    {
        base.AddListener();
        // Listener registration and removal are passed on to both sub-panels, so they follow the
        // window's lifetime.
        TopicBarPanel.AddListener();
        TopicDataPanel.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        TopicBarPanel.ReleaseListener();
        TopicDataPanel.ReleaseListener();
    }

    public override void Init()
    {
        base.Init();
        TopicBarPanel.Init();
        TopicDataPanel.Init();
        // Hides the template toggle; OnLoad clones visible copies of it.
        TabToggleObj.gameObject.SetActive(false);
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        // Clones one toggle under the group for every entry in the edition config. Both of its
        // labels get the localized edition name, looked up by the entry's id.
        var itor = CardCollectEditionConfig.GetDict().Values.GetEnumerator();

        while (itor.MoveNext())
        {
            // The variable is declared inside the loop, so each lambda captures its own entry and
            // reports that entry's id.
            var cardCollect = itor.Current;
            var itemGo = ToolUtils.AddChild(TabToggleGroup.gameObject, TabToggleObj);
            itemGo.SetActive(true);
            Toggle item = itemGo.GetComponent<Toggle>();
            item.isOn = false;
            item.onValueChanged.AddListener(
                (isOn) => { this.ToggleChanged(cardCollect.id, isOn); }
                );
            _toggles.Add(item);
            item.transform.Find("Label").GetComponent<Text>().text = LanguageConfig.Get(string.Format("CardCollectEditionConfig_name_{0}", cardCollect.id));
            item.transform.Find("normal/Label (1)").GetComponent<Text>().text = LanguageConfig.Get(string.Format("CardCollectEditionConfig_name_{0}", cardCollect.id));
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        //默认选中第一个
        _toggles[0].isOn = true;
        // Selects the first tab and then refreshes the panels for edition id 1 directly, because
        // setting isOn fires the listener only when the toggle was off. This needs OnLoad to have
        // added at least one toggle; otherwise indexing _toggles[0] throws.
        ToggleChanged(1, true);//1为版本id
    }
    #endregion

    public void ToggleChanged(int index, bool isOne)
    {
        // Deselection events are ignored. Only the toggle being switched on pushes its edition to
        // the panels, and its config id is cast straight to EditionType.
        if (isOne)
        {
            TopicBarPanel.SetData((EditionType)index);
            TopicDataPanel.SetDatas((EditionType)index);
        }
    }

    public void Invoke_PictorialUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.PictorialUI);
    }
}


/// <summary>
/// 图鉴卡牌筛选辅助类
/// </summary>
public class CollectCardFilter
{
    // 构造
    public CollectCardFilter()
    {
        // Defaults are the All colour entry, every numeric filter at 0 (no restriction), empty
        // keywords, owned or placeholder cards, sell mode off and no diamond restriction.
        // IsDefault checks these same values except Colors.
        Colors = new List<int>() { (int)Define.CardColor.All };
        Version = 0;
        Grade = 0;
        Cost = 0;
        Job = 0;
        Keywords = string.Empty;
        ThemeKeywords = string.Empty;
        HasCards = true;
        AllowSell = false;
        DiamondCard = false;
    }

    // 属性
    public List<int> Colors { get; private set; }


    public int Version { get; private set; }

    public int Grade { get; private set; }

    public int Cost { get; private set; }

    public int Job { get; private set; }

    public string Keywords { get; private set; }

    public string ThemeKeywords { get; private set; }

    public bool HasCards { get; private set; }

    public bool AllowSell { get; private set; }

    public bool DiamondCard { get; private set; }

    // 默认筛选检测
    public bool IsDefault()
    {
        // Colors is not checked, so a filter whose only restriction is colour still counts as
        // default.
        return (Grade == 0 && Cost == 0 && Job == 0 && Version == 0
            && string.IsNullOrEmpty(Keywords) && string.IsNullOrEmpty(ThemeKeywords)
            && HasCards == true && AllowSell == false && DiamondCard == false);
    }

    public bool ChangeColor(List<int> colors, bool broadcast = true)
    {
        bool ret = false;
        // Compares the two lists as sets. If the counts are equal and every new colour is already
        // present, nothing changes, so {1,2} followed by {2,1} returns false and broadcasts
        // nothing. Any difference in count counts as a change.
        if (Colors.Count == colors.Count)
        {
            foreach (var color in colors)
            {
                if (!Colors.Contains(color))
                {
                    ret = true;
                    break;
                }
            }
        }
        else
        {
            ret = true;
        }
        if (ret)
        {
            Colors.Clear();
            // The contents are replaced in place, so any holder of the Colors list sees the new
            // values.
            Colors.AddRange(colors);
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
        }
        return ret;
    }

    public bool ChangeVersion(int version, bool broadcast = true)
    {
        // Every Change method follows this pattern: assign only when the value really differs,
        // broadcast only when asked, and return whether anything changed.
        if (Version != version)
        {
            Version = version;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    public bool ChangeGrade(int grade, bool broadcast = true)
    {
        if (Grade != grade)
        {
            Grade = grade;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    public bool ChangeCost(int cost, bool broadcast = true)
    {
        if (Cost != cost)
        {
            Cost = cost;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    public bool ChangeJob(int job, bool broadcast = true)
    {
        if (Job != job)
        {
            Job = job;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    public bool ChangeKeywords(string val, bool broadcast = true)
    {
        if (Keywords != val)
        {
            Keywords = val;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    public bool ChangeThemeKeywords(string val, bool broadcast = true)
    {
        if (ThemeKeywords != val)
        {
            ThemeKeywords = val;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    public bool ChangeHasCrads(bool has, bool broadcast = true)
    {
        if (HasCards != has)
        {
            HasCards = has;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    public bool ChangeSell(bool sell, bool broadcast = true)
    {
        if (AllowSell != sell)
        {
            AllowSell = sell;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    public bool ChangeDiamondCard(bool diamond, bool broadcast = true)
    {
        if (DiamondCard != diamond)
        {
            DiamondCard = diamond;
            if (broadcast)
            {
                Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
            }
            return true;
        }
        return false;
    }

    // 重置
    public void ResetData()
    {
        ResetOverColor();
    }

    public void ResetOverColor()
    {
        

        // Each reset suppresses its own broadcast, so the whole reset sends at most one message.
        // Colors and Version are left unchanged.
        bool ret3 = ChangeGrade(0, false);
        bool ret4 = ChangeCost(0, false);
        bool ret5 = ChangeJob(0, false);
        bool ret6 = ChangeKeywords(string.Empty, false);
        bool ret7 = ChangeHasCrads(true, false);
        bool ret8 = ChangeSell(false, false);
        bool ret9 = ChangeDiamondCard(false, false);
        bool ret10 = ChangeThemeKeywords(string.Empty, false);
        bool changed = ret3 || ret4 || ret5 || ret6 || ret7 || ret8 || ret9 || ret10;
        if (changed)
        {
            BroadcastEvent();
        }
    }

    private void BroadcastEvent()
    {
        Messenger.Broadcast(MSG_CARD.MSG_PICTORIAL_CARD_SCREEN_CHANGE.ToString());
    }

    // 根据自定义列表进行筛选
    public List<Card> GetByCustomList()
    {
        List<Card> list = new List<Card>();
        // The order matters. The ownership step builds the list from all configured ids, derived
        // cards are dropped next, and each later filter only removes entries. A filter whose
        // setting is zero or empty leaves the list as it is.
        GetScreenByHave(list, HasCards, AllowSell);
        GetScreenByDerive(list);
        // 颜色
        GetScreenByColor(list, Colors);

        // 版本
        GetScreenByVersion(list, Version);

        // 稀有度
        GetScreenByGrage(list, Grade);

        // 费用
        GetScreenByCost(list, Cost);

        // 职业
        GetScreenByJob(list, Job);

        // 关键词
        GetScreenByKeywords(list, Keywords);

        // 主题
        Debug.LogError("ThemeKeywords:   " + ThemeKeywords);
        GetScreenByThemeKeyWords(list, ThemeKeywords);
        GetScreenByDiamond(list, DiamondCard);
        return list;
    }

    private void GetScreenByHave(List<Card> list, bool isHave, bool sell)
    {
        // Holds every id in CardConfig, not only owned ones; ownership is decided for each id
        // below.
        var _ownCards = _GetCollectCards();
 
        foreach (int id in _ownCards)
        {
            Card m = Singleton<ProxyCard>.Instance.GetCardByMaxLv((uint)id,sell);
            // With HasCards on and sell mode off, an id the player lacks becomes a placeholder
            // Card at level 1, so the list shows the whole catalogue. Otherwise only ids for which
            // ProxyCard returns a card are kept.
            if (isHave && !sell && m == null)
            {
                m = new Card(id, 1);
            }
            if (m != null)
            {
                list.Add(m);
            }
        }
    }

    private void GetScreenByDiamond(List<Card> list, bool isDiamond)
    {
        if (isDiamond)
        {
            // Walking backwards keeps the remaining indices valid after each RemoveAt, and every
            // filter below does the same. This filter keeps only cards whose group is above 0.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].card.group <= 0)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    private void GetScreenByDerive(List<Card> list)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            // Any card with a non-zero derive value is removed, whatever the settings.
            if (list[i].card.derive != 0)
            {
                list.RemoveAt(i);
            }
        }
    }

    private void GetScreenByColor(List<Card> list, List<int> colors)
    {
        // A colour list that contains All turns this filter off. Otherwise a card stays only if
        // its colour is in the list.
        if (!colors.Contains((int)Define.CardColor.All)) // 如果没包含无色
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (!colors.Contains(list[i].colour))
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    private void GetScreenByGrage(List<Card> list, int grade)
    {
        if (grade == 0)
        {
            return;
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (list[i].card.grade != grade)
            {
                list.RemoveAt(i);
            }
        }
    }

    private void GetScreenByCost(List<Card> list, int cost)
    {
        // Cost works as a bucket. A value of 1 or less keeps cards costing at most 1. Values from
        // 2 up to COST_MAX minus one keep exact matches, so cost 3 keeps only cost-3 cards.
        // COST_MAX or above keeps cards costing at least COST_MAX.
        if (cost <= 0) 
        {
            return;
        }
        for (int i = list.Count - 1; i >= 0; i--)
        {
            int cost_i = list[i].card.cost;
            if (cost > 1 && cost < (int)ECardConfig.COST_MAX)
            {
                if (cost_i != cost)
                {
                    list.RemoveAt(i);
                }
            }
            else if (cost <= 1)
            {
                if (cost_i > 1)
                {
                    list.RemoveAt(i);
                }
            }
            else
            {
                if (cost_i < (int)ECardConfig.COST_MAX)
                {
                    list.RemoveAt(i);
                }
            }

        }
    }

    private void GetScreenByJob(List<Card> list, int job)
    {
        if (job == 0)
        {
            return;
        }
        // The Strategy job is matched against the card's type; every other job is matched against
        // the card's kind.
        if (job == (int)Define.CardJobType.Strategy)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].card.type != (int)Define.CardType.strategy)
                {
                    list.RemoveAt(i);
                }
            }
        }
        else
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].card.kind != (int)job)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    private void GetScreenByKeywords(List<Card> list, string key)
    {
        if (!String.IsNullOrEmpty(key))
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // A card stays only if the key appears as a case-sensitive substring of its name,
                // found with IndexOf(string).
                if (list[i].card.name.IndexOf(key) < 0)
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    private void GetScreenByThemeKeyWords(List<Card> list, string key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            // Themes whose name lacks the key are dropped. If none remain, GetCardByTheme receives
            // no ids and every card is removed.
            List<Theme> _allTheme = Singleton<ProxyCollect>.Instance.GetThemeDatas();

            if (_allTheme != null && _allTheme.Count > 0)
            {
                for (int i = _allTheme.Count - 1; i >= 0; i--)
                {
                    Debug.LogError("_allTheme[i].ThemeName.IndexOf(key)  : " + _allTheme[i].ThemeName);
                    if (_allTheme[i].ThemeName.IndexOf(key) < 0)
                    {
                        _allTheme.RemoveAt(i);
                    }
                }

            }

            GetCardByTheme(list, _allTheme);
        }
    }

    //根据主题返回card卡牌，当命运主题在交集的时候，有卡
    private void GetCardByTheme(List<Card> list, List<Theme> _themes)
    {
        List<int> _allCardsId = new List<int>();
        if (_themes != null && _themes.Count > 0)
        {
            foreach (var item in _themes)
            {
                _allCardsId.AddRange(item.GetAllCards());
            }
        }

        // A card survives only if one of the given themes lists its id, so an empty theme list
        // removes every card.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (!_allCardsId.Contains(list[i].card.id))
            {
                list.RemoveAt(i);
            }
        }
    }

    public void GetScreenByVersion(List<Card> list, int version)
    {
        if (version == 0)
        {
            return;
        }

        List<Theme> _allTheme = new List<Theme>();
        // The themes of the chosen version supply the allowed card ids.
        _allTheme.AddRange(Singleton<ProxyCollect>.Instance.GetThemesByVersionID(version));

        List<int> _allCardsId = new List<int>();

        if (_allTheme != null && _allTheme.Count > 0)
        {
            foreach (var item in _allTheme)
            {
                _allCardsId.AddRange(item.GetAllCards());
            }
        }

        // Unlike the theme filter, a version with no cards leaves the list unfiltered instead of
        // emptying it.
        if (_allCardsId.Count > 0)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (!_allCardsId.Contains(list[i].card.id))
                {
                    list.RemoveAt(i);
                }
            }
        }
    }

    //根据主题版本筛选后的卡牌
    public List<Theme> GetByFilter(List<Card> list)
    {
        List<Theme> themes = Singleton<ProxyCollect>.Instance.GetThemeDatas();

        List<Theme> listThemes = new List<Theme>();

        List<int> _allCardId = new List<int>();

        // Card ids are de-duplicated first. A theme is then kept as soon as one of its cards
        // appears, and themes are returned in GetThemeDatas order.
        foreach (var item in list)
        {
            if (!_allCardId.Contains(item.card.id))
                _allCardId.Add(item.card.id);
        }

        foreach (var theme in themes)
        {
            bool isOk = false;
            List<int> _allThemeId = theme.GetAllCards();
            foreach (var card in _allThemeId)
            {
                if (_allCardId.Contains(card))
                {
                    isOk = true;
                    break;
                }
            }
            if (isOk)
            {
                listThemes.Add(theme);
            }
        }

        return listThemes;
    }

    public List<int> _GetCollectCards()
    {
        Dictionary<int, CardCollectConfig.cardcollect> _allCardId = CardCollectConfig.GetDict();
        List<int> _arrayId = new List<int>();

        // Every key of CardConfig is returned, so the ownership step starts from the whole card
        // table.
        foreach (var _id in CardConfig.GetDict().Keys)
        {
            _arrayId.Add(_id);
        }

        return _arrayId;
    }
}
