/*
 * Holds one card's config data, its level-derived stats and a running cost change, and filters the
 * full card config into a list for a card browsing screen. Card.Init resolves the config entries
 * first, and SetLv then computes HP and attack from the hero entry. CardFilter keeps the selected
 * criteria and broadcasts MSG_CARD_SCREEN_CHANGE when one changes. GetByCustomList builds
 * candidates from config and owned cards, then narrows them with one filter step per criterion.
 */
using MSG;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Card
{
    /// <summary>
    /// Shared placeholder instances built with the protected constructor. They have no config, so
    /// card is null and GetReallyCost returns 0 for them.
    /// </summary>
    public static Card Empty = new Card();
    public static Card EmptyLock = new Card();

    /// <summary>
    /// Running sum of cost changes from buffs. Positive and negative calls cancel out, so
    /// AddCost(-2) followed by AddCost(2) returns it to 0.
    /// </summary>
    int _addCost;
    private bool _magicDouble;

    protected Card() { }

    public Card(SyncCardMsg.CardData cardData)
    {
        Init(cardData);
    }

    public Card(int configId , int level = 1, uint uuid = 0, bool mark = false, bool bind = false)
    {
        Init(configId, level, uuid, mark, bind);
    }

    public uint Uid { get; private set; }
    public int Lv { get; private set; }
    public int Hp { get; private set; }
    public int Atk { get; private set; }

    public bool IsMark { get; private set; }
    public bool IsBind { get; private set; }

    public int colour { get; private set; }
    public int colourNumber { get; private set; }

    public CardConfig.card card { get; private set; }
    public HeroConfig.hero heroAtt { get; private set; }
    public CardGradeConfig.cardgrade cardGrade { get; private set; }

    public void Init(SyncCardMsg.CardData cardData)
    {
        Init((int)cardData.id, (int)cardData.level, cardData.uuid, cardData.use_mask != 0, cardData.is_bind != 0);
    }

    public void Init(int configId, int level, uint uuid, bool mark = false, bool bind = false)
    {
        // InitConfig must run before SetLv, because SetLv reads heroAtt.
        InitConfig(configId);
        SetLv(level);

        Uid = uuid;
        IsMark = mark;
        IsBind = bind;
    }

    void InitConfig(int configId)
    {
        card = CardConfig.FindcardById(configId, false);
        heroAtt = HeroConfig.FindheroById(configId, true);

        if (card != null)
        {
            cardGrade = CardGradeConfig.FindcardgradeById(card.grade, false);
            // The colour field is split on '~': for "2~3", colour is 2 and colourNumber is 3. This
            // only happens when the card entry exists.
            colour = int.Parse(card.colour.Split('~')[0]);
            colourNumber = int.Parse(card.colour.Split('~')[1]);
        }
        else
        {
            RENMERIODebuger.LogALNOZO("查找不到CardConfig, id: " + configId);
        }
    }

    public void SetLv(int level)
    {
        Lv = level;
        // The x of the result becomes Hp and the y becomes Atk.
        Vector2Int maxHpAndMaxAttack = BattleUtil.GetMaxHpAndMaxAttack(level, heroAtt);
        Hp = maxHpAndMaxAttack.x;
        Atk = maxHpAndMaxAttack.y;
    }

    /// <summary>
    /// Power grows linearly from level 1: power_base 100, power_grade 10 and level 3 give 100 +
    /// 2*10 = 120. Upgradeable cards use Lv and others use the given max level. Requires card and
    /// cardGrade to be set.
    /// </summary>
    public int GetFight(int max)
    {
        int fight = 0;
        if (card.upgrade == 1) // 可升级，取当前等级
        {
            fight = cardGrade.power_base + (Lv - 1) * cardGrade.power_grade;
        }
        else // 不可升级，取最高等级战力
        {
            fight = cardGrade.power_base + (max - 1) * cardGrade.power_grade;
        }
        return fight;
    }

    public void AddCost(int add)
    {
        _addCost += add;
    }

    public int GetReallyCost()
    {
        if (card == null)
            return 0;

        // The summed cost is clamped at 0, but _addCost keeps its full value. Cost 2 with an
        // _addCost of -3 reports 0, and adding 3 back reports 2 again.
        if (card.cost + _addCost < 0)
            return 0;

        return card.cost + _addCost;
    }

    public bool MagicDouble
    {
        get
        {
            return _magicDouble;
        }
        set
        {
            _magicDouble = value;
        }
    }
}

public class CardFilter
{
    /// <summary>
    /// The defaults mean no filtering: a Colors list holding 0 matches every colour, and zero,
    /// empty or false elsewhere disables that filter step.
    /// </summary>
    public CardFilter()
    {
        Colors = new List<int>{ 0 };
        Grade = 0;
        Cost = 0;
        Job = 0;
        Keywords = string.Empty;
        HasCards = false;
        AllowSell = false;
        DiamondCard = false;
    }

    public List<int> Colors { get; private set; }
    public int Grade { get; private set; }
    public int Cost { get; private set; }
    public int Job { get; private set; }
    public string Keywords { get; private set; }
    public bool HasCards { get; private set; }
    public bool AllowSell { get; private set; }
    public bool DiamondCard { get; private set; }

    /// <summary>
    /// Colors is not checked, so a colour selection on its own still counts as default.
    /// </summary>
    public bool IsDefault()
    {
        return Grade == 0 && Cost == 0 && Job == 0 && string.IsNullOrEmpty(Keywords) && !HasCards && !AllowSell && !DiamondCard;
    }

    public bool IsDefaultIngoreHasCards()
    {
        return Grade == 0 && Cost == 0 && Job == 0 && string.IsNullOrEmpty(Keywords) && !AllowSell && !DiamondCard;
    }

    public bool ChangeColor(List<int> colors, bool broadcast = true)
    {
        bool isChange = false;
        // With equal counts the lists are compared as sets, so {1,2} against {2,1} is no change.
        // Any difference in count is always a change.
        if (Colors.Count == colors.Count)
        {
            foreach (int item in colors)
            {
                if (!Colors.Contains(item))
                {
                    isChange = true;
                    break;
                }
            }
        }
        else
            isChange = true;

        if (isChange)
        {
            // Copies the items rather than keeping the caller's list, so later edits to that list
            // do not alter the filter.
            Colors.Clear();
            Colors.AddRange(colors);
            if (broadcast) BroadcastEvent();
        }
        return isChange;
    }

    public bool ChangeGrade(int grade, bool broadcast = true)
    {
        if(Grade != grade)
        {
            Grade = grade;
            if (broadcast) BroadcastEvent();
            return true;
        }
        return false;
    }

    public bool ChangeCost(int cost, bool broadcast = true)
    {
        if (Cost != cost)
        {
            Cost = cost;
            if (broadcast) BroadcastEvent();
            return true;
        }
        return false;
    }

    public bool ChangeJob(int job, bool broadcast = true)
    {
        if (Job != job)
        {
            Job = job;
            if (broadcast) BroadcastEvent();
            return true;
        }
        return false;
    }

    public bool ChangeKeywords(string val, bool broadcast = true)
    {
        if (Keywords != val)
        {
            Keywords = val;
            if (broadcast) BroadcastEvent();
            return true;
        }
        return false;
    }

    public bool ChangeHasCrads(bool has, bool broadcast = true)
    {
        if (HasCards != has)
        {
            HasCards = has;
            if (broadcast) BroadcastEvent();
            return true;
        }
        return false;
    }

    public bool ChangeSell(bool sell, bool broadcast = true)
    {
        if (AllowSell != sell)
        {
            AllowSell = sell;
            if (broadcast) BroadcastEvent();
            return true;
        }
        return false;
    }

    public bool ChangeDiamondCard(bool diamond, bool broadcast = true)
    {
        if (DiamondCard != diamond)
        {
            DiamondCard = diamond;
            if (broadcast) BroadcastEvent();
            return true;
        }
        return false;
    }

    void BroadcastEvent()
    {
        Messenger.Broadcast(MSG_CARD.MSG_CARD_SCREEN_CHANGE.ToString());
    }

    /// <summary>
    /// Each chosen criterion is reset to its default without broadcasting. A single
    /// MSG_CARD_SCREEN_CHANGE goes out only if at least one of them actually changed.
    /// </summary>
    public void ResetData(bool color, bool grade, bool cost, bool job, bool keywords, bool hascard, bool sell, bool diamondcard)
    {
        bool colorChange = color ? this.ChangeColor(new List<int> { 0 }, false) : false;
        bool gradeChange = grade ? ChangeGrade(0, false) : false;
        bool costChange = cost ? ChangeCost(0, false) : false;
        bool jobChange = job ? ChangeJob(0, false) : false;
        bool keywordsChange = keywords ? ChangeKeywords(string.Empty, false) : false;
        bool hascardChange = hascard ? ChangeHasCrads(false, false) : false;
        bool sellChange = sell ? ChangeSell(false, false) : false;
        bool diamondcardChange = diamondcard ? ChangeDiamondCard(false, false) : false;

        bool isChange = colorChange || gradeChange || costChange || jobChange || keywordsChange || hascardChange || sellChange || diamondcardChange;
        if (isChange)
        {
            BroadcastEvent();
        }
    }

    #region 过滤

    /// <summary>
    /// GetScreenByHave builds the list, and each later step removes non-matching cards in place, so
    /// a card must pass all of them.
    /// </summary>
    public List<Card> GetByCustomList()
    {
        List<Card> cards = new List<Card>();

        GetScreenByHave(cards, HasCards, AllowSell);
        GetScreenByDerive(cards);
        GetScreenByColor(cards, Colors);
        GetScreenByGrage(cards, Grade);
        GetScreenByCost(cards, Cost);
        GetScreenByJob(cards, Job);
        GetScreenByKeywords(cards, Keywords);
        GetScreenByDiamond(cards, DiamondCard);

        return cards;
    }

    void GetScreenByHave(List<Card> list, bool isHave, bool sell)
    {
        foreach (var item in CardConfig.GetDict().Keys)
        {
            // Adds one entry per config id, taken from ProxyCard's highest-level owned copy. When
            // that lookup gives null and HasCards is set without AllowSell, a level-1 Card built
            // from config is added instead; otherwise the id is skipped.
            Card card = Singleton<ProxyCard>.Instance.GetCardByMaxLv((uint)item, sell);
            if (isHave && !sell && card == null)
            {
                card = new Card((int)item);
                
            }
            if (card != null)
                list.Add(card);
        }
    }
    void GetScreenByDiamond(List<Card> list, bool isDiamond)
    {
        if (isDiamond)
        {
            // Each filter walks backwards so that RemoveAt does not shift entries still waiting to
            // be checked.
            for (int i = list.Count - 1; i >= 0; --i)
            {
                if (list[i].card.group <= 0)
                    list.RemoveAt(i);
            }
        }
    }

    void GetScreenByDerive(List<Card> list)
    {
        // Cards with a non-zero derive value are always removed, whatever the other settings are.
        for (int i = list.Count - 1; i >= 0; --i)
        {
            if (list[i].card.derive != 0)
                list.RemoveAt(i);
        }
    }

    void GetScreenByColor(List<Card> list, List<int> colors)
    {
        // A 0 in colors means all colours and leaves the list untouched.
        if (!colors.Contains(0))
        {
            for (int i = list.Count - 1; i >= 0; --i)
            {
                if (!colors.Contains(list[i].colour))
                    list.RemoveAt(i);
            }
        }
    }

    void GetScreenByGrage(List<Card> list, int grade)
    {
        if (grade == 0) return;
        for (int i = list.Count - 1; i >= 0; --i)
        {
            if (list[i].card.grade != grade)
                list.RemoveAt(i);
        }
    }

    void GetScreenByCost(List<Card> list, int cost)
    {
        // Cost 2 to 7 keeps exact matches. Cost 1 keeps costs up to 1, including 0. Cost 8 or more
        // keeps costs of 8 and above, so cost 8 keeps a cost 10 card. A cost of 0 or below does
        // nothing.
        if (cost <= 0) return;
        for (int i = list.Count - 1; i >= 0; --i)
        {
            int curCost = list[i].card.cost;
            if (cost > 1 && cost < 8)
            {
                if (curCost != cost)
                    list.RemoveAt(i);
            }
            else if (cost <= 1)
            {
                if (curCost > 1)
                    list.RemoveAt(i);
            }
            else
            {
                if (curCost < 8)
                    list.RemoveAt(i);
            }
        }
    }

    void GetScreenByJob(List<Card> list, int job)
    {
        if (job == 0) return;
        // Job 4 selects cards whose card.type equals 2; any other non-zero job selects cards whose
        // card.kind matches.
        if (job == 4)
        {
            for (int i = list.Count - 1; i >= 0; --i)
            {
                if (list[i].card.type != 2)
                    list.RemoveAt(i);
            }
        }
        else
        {
            for (int i = list.Count - 1; i >= 0; --i)
            {
                if (list[i].card.kind != job)
                    list.RemoveAt(i);
            }
        }
    }

    void GetScreenByKeywords(List<Card> list, string key)
    {
        if (!string.IsNullOrEmpty(key))
        {
            for (int i = list.Count - 1; i >= 0; --i)
            {
                // A card stays when its name contains the keyword or CardUtil finds the keyword in
                // its skills.
                if (list[i].card.name.IndexOf(key) < 0 && !CardUtil.ContainsSkillKey(list[i].card, GlobalValue.CardUpgrade2, key))
                    list.RemoveAt(i);
            }
        }
    }



    #endregion
}
