/*
 * Wraps one card theme for display. Init resolves the theme's config, localized name and
 * descriptions, and works out which of its cards the player owns from the ProxyCollect card list.
 * It reads the reward state from the matching theme entry. Progress is forced to 1 once the reward
 * is claimable or claimed, otherwise it is owned over total cards. CompareTo orders themes by that
 * progress, then by end time.
 */
using System;
using System.Collections.Generic;
using MSG;

public class Theme : IComparable<Theme>
{
    private int themeid;
    private string themename;
    private float progress;
    private string themeico;
    private int endtime;
    private int edition;
    private int allamount;
    private string descinitial;
    private string descunlock;
    private ThemeType status = ThemeType.None;
    private CardCollectConfig.cardcollect Config;
    private ItemModel _awardList;
    private List<int> cardList;
    private List<int> ownCardList = new List<int>();
    private msg_IntValues currentAllCards;
    private List<CardThemeContent> cardThemeDatas;

    public Theme(CardThemeContent cardThemeContent)
    {
        // A null content leaves every field at its default: id 0, status None, and no config or
        // card list.
        if (cardThemeContent == null) return;
        Init(cardThemeContent);
    }

    public int ThemeId
    {
        get { return themeid; }
    }

    public ThemeType Staus
    {
        get { return status; }
    }

    public string ThemeName
    {
        get { return themename; }
    }
    public float Progress
    {
        get { return progress; }
    }
    public string ThemeIco
    {
        get { return themeico; }
    }
    public int EndTime
    {
        get { return endtime; }
    }
    public int Edition
    {
        get { return edition; }
    }
    public int AllAmount
    {
        get { return allamount; }
    }
    public string DescInitial
    {
        get { return descinitial; }
    }
    public string DescUnlock
    {
        get { return descunlock; }
    }
    public void Init(CardThemeContent cardThemeContent)
    {
        currentAllCards = Singleton<ProxyCollect>.Instance.CardList;
        cardThemeDatas = Singleton<ProxyCollect>.Instance.cardThemeDatas;
        themeid = (int)cardThemeContent.theme_id;
        Config = CardCollectConfig.FindcardcollectById((int)cardThemeContent.theme_id, false);
        themename = LanguageConfig.Get(string.Format("CardCollectConfig_name_{0}", Config.id));
        cardList = ToolUtils.ConvertStrToInt(Config.content);
        if (currentAllCards != null)
            for (var i = 0; i < cardList.Count; i++)
            {
                // Keeps cardList order and only cards found in the player's owned set; a card
                // listed twice in the config is counted twice.
                if (currentAllCards._value.Contains(cardList[i]))
                {
                    ownCardList.Add(cardList[i]);
                }
            }
        if (cardThemeDatas != null)
            for (var i = 0; i < cardThemeDatas.Count; i++)
            {
                // The first entry with this theme id decides the status, cast directly from
                // receive_flag; with no match the status stays None.
                if (cardThemeDatas[i].theme_id == themeid)
                {
                    status = (ThemeType)(int)cardThemeDatas[i].receive_flag;
                    break;
                }
            }
        if (status == ThemeType.Can || status == ThemeType.Already)
            progress = 1;
        else
            progress = ownCardList.Count * 1f / cardList.Count;
        endtime = (int)cardThemeContent.time;
        edition = Config.edition;
        descinitial = LanguageConfig.Get(string.Format("CardCollectConfig_desc_initial_{0}", Config.id));
        descunlock = LanguageConfig.Get(string.Format("CardCollectConfig_desc_unlockl_{0}", Config.id));
        themeico = Config.ico;
    }
    public ItemModel GetAwardItems()
    {
        string str = Config.award_item;
        _awardList = ItemHelper.ConvertToItemModel(str);
        return _awardList;
    }
    /// <summary>
    /// 获取已拥有的卡牌
    /// </summary>
    /// <returns></returns>
    public List<int> GetOwnCards()
    {
        // For a claimable theme, or a claimed one whose owned count differs from the total, every
        // missing card is appended so the full set shows as owned. This changes ownCardList
        // itself, so later calls see the filled list. The same list instance is returned each
        // time.
        if (status == ThemeType.Can || (status == ThemeType.Already && ownCardList.Count != cardList.Count))
        {
            foreach (var item in cardList)
            {
                if (!ownCardList.Contains(item))
                {
                    ownCardList.Add(item);
                }
            }
        }
        return ownCardList;
    }
    /// <summary>
    /// 获取所有卡牌
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllCards()
    {
        // A null or empty card list returns null rather than an empty list.
        if (cardList != null && cardList.Count != 0)
        {
            return cardList;
        }
        return null;
    }

    /// <summary>
    /// Sorts ascending by progress, with ties broken by the earlier end time first. For example,
    /// 0.5 sorts before 1, and equal progress with times 100 and 200 puts 100 first.
    /// </summary>
    public int CompareTo(Theme other)
    {
        int result = progress.CompareTo(other.progress);
        if (result == 0)
        {
            result = endtime.CompareTo(other.endtime);
        }
        return result;
    }
}
