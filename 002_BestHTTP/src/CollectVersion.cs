/*
 * Builds the per-version view of card collecting from the lists held by the ProxyCollect
 * singleton. Init looks up the edition config and divides the owned themes by the edition's
 * included list to get a progress fraction. It then decodes the stored receive-flag string into
 * one state per reward tier. The constructor runs Init, so GetReciveFlag and GetProgressAward,
 * both read by tier number 1 to 5, are ready as soon as the object exists. A tier is Already when
 * its flag character is set, otherwise Can or Havnot depending on whether the owned count meets
 * that tier's threshold.
 */
using System;
using System.Collections.Generic;
using MSG;

public class CollectVersion
{
    private int id;
    private float progress;
    private int endtime;
    private List<CardVersionContent> cardVersionContents;
    private CardVersionContent owncardVersionContens;
    private ThemeType onereceiveflag = ThemeType.None;
    private ThemeType tworeceiveflag = ThemeType.None;
    private ThemeType threereceiveflag = ThemeType.None;
    private ThemeType fourreceiveflag = ThemeType.None;
    private ThemeType fivereceiveflag = ThemeType.None;
    /// <summary>
    /// Tier states in slots 0 to 4 for tiers 1 to 5. The constructor fills it with the five None
    /// values of the fields above, and Init overwrites list entries, not those fields.
    /// </summary>
    private List<ThemeType> reviveflags = new List<ThemeType>();
    private List<int> ownThemeList = new List<int>();
    private List<int> haveCollects = new List<int>();
    private List<ItemModel> _awardList;
    private List<CardThemeContent> cardThemeDatas;

    public CollectVersion(int cardversionid)
    {
        cardVersionContents = Singleton<ProxyCollect>.Instance.cardVersionContents;
        cardThemeDatas = Singleton<ProxyCollect>.Instance.cardThemeDatas;
        if (cardThemeDatas != null)
            foreach (var item in cardThemeDatas)
            {
                haveCollects.Add((int)item.theme_id);
            }
        reviveflags.Add(onereceiveflag);
        reviveflags.Add(tworeceiveflag);
        reviveflags.Add(threereceiveflag);
        reviveflags.Add(fourreceiveflag);
        reviveflags.Add(fivereceiveflag);
        Init(cardversionid);
    }

    public int ID
    {
        get { return id; }
    }

    public float Progrees
    {
        get { return progress; }
    }

    public int EndTime
    {
        get { return endtime; }
    }

    public CardCollectEditionConfig.cardcollectedition Config
    {
        get;
        private set;
    }

    public void Init(int cardversionid)
    {
        id = cardversionid;
        Config = CardCollectEditionConfig.FindcardcollecteditionById(id, false);
        ownThemeList = Singleton<ProxyCollect>.Instance.OwnVersionTheme(Config);
        // Fraction of the edition's included themes that are owned; for example, 3 owned of 12
        // listed gives 0.25.
        progress = ownThemeList.Count * 1f / ToolUtils.ConvertStrToInt(Config.include).Count;
        endtime = 0;
        // Takes the first entry whose version_id matches. If none matches, owncardVersionContens
        // is not set, the decoding below is skipped, and the tiers keep their current states,
        // which are all None after construction.
        if (cardVersionContents != null)
            for (int i = 0; i < cardVersionContents.Count; i++)
            {
                if (cardVersionContents[i].version_id == id)
                {
                    owncardVersionContens = cardVersionContents[i];
                    break;
                }
            }
        if (owncardVersionContens != null)
        {
            // The flag string is read left to right, and its first character belongs to tier 5, so
            // character i writes list slot 4 - i. For example, with "00011" characters 0 to 2 set
            // tiers 5, 4 and 3 to Can or Havnot by their thresholds, and characters 3 and 4 mark
            // tiers 2 and 1 Already.
            var re_flag_str = Singleton<ProxyCollect>.Instance.TransformationToStr(owncardVersionContens);
            var re_flag_chars = re_flag_str.ToCharArray();
            int arrylength = re_flag_chars.Length;
            int reviveflags_last_index = reviveflags.Count - 1;
            // Writes the owned-theme count to the error log before decoding.
            RENMERIODebuger.LogError("ownThemeList.Count : " + ownThemeList.Count);
            for (var i = 0; i < arrylength; i++)
            {
                // Only positions 0 to 4 are handled, so extra characters are ignored, and a string
                // shorter than five leaves the lowest tiers unchanged.
                switch (i)
                {
                    case 0:
                        // '0' means the tier is not yet received: it is Can once the owned count
                        // reaches award_need_5, otherwise Havnot. Any other character means
                        // Already.
                        if (re_flag_chars[i] == '0')
                        {
                            reviveflags[reviveflags_last_index - i] = ownThemeList.Count >= Config.award_need_5 ? ThemeType.Can : ThemeType.Havnot;
                        }
                        else
                        {
                            reviveflags[reviveflags_last_index - i] = ThemeType.Already;
                        }
                        break;
                    case 1:
                        if (re_flag_chars[i] == '0')
                        {
                            reviveflags[reviveflags_last_index - i] = ownThemeList.Count >= Config.award_need_4 ? ThemeType.Can : ThemeType.Havnot;
                        }
                        else
                        {
                            reviveflags[reviveflags_last_index - i] = ThemeType.Already;
                        }
                        break;
                    case 2:
                        if (re_flag_chars[i] == '0')
                        {
                            reviveflags[reviveflags_last_index - i] = ownThemeList.Count >= Config.award_need_3 ? ThemeType.Can : ThemeType.Havnot;
                        }
                        else
                        {
                            reviveflags[reviveflags_last_index - i] = ThemeType.Already;
                        }
                        break;
                    case 3:
                        if (re_flag_chars[i] == '0')
                        {
                            reviveflags[reviveflags_last_index - i] = ownThemeList.Count >= Config.award_need_2 ? ThemeType.Can : ThemeType.Havnot;
                        }
                        else
                        {
                            reviveflags[reviveflags_last_index - i] = ThemeType.Already;
                        }
                        break;
                    case 4:
                        if (re_flag_chars[i] == '0')
                        {
                            reviveflags[reviveflags_last_index - i] = ownThemeList.Count >= Config.award_need_1 ? ThemeType.Can : ThemeType.Havnot;
                        }
                        else
                        {
                            reviveflags[reviveflags_last_index - i] = ThemeType.Already;
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// 获取总的卡牌集
    /// </summary>
    /// <returns></returns>
    public List<int> GetAllCollect()
    {
        return ToolUtils.ConvertStrToInt(Config.include);
    }
    /// <summary>
    /// 获取拥有的卡牌集
    /// </summary>
    /// <returns></returns>
    public List<int> GetHaveCollect()
    {
        return ownThemeList;
    }
    /// <summary>
    /// Tiers 1 to 4 map to award_item_1 to award_item_4. Any other index, including 0 or values
    /// above 5, falls through to award_item_5. The parsed list is also kept in _awardList.
    /// </summary>
    public List<ItemModel> GetProgressAward(int index)
    {
        string str;
        if (index == 1) str = Config.award_item_1;
        else if (index == 2) str = Config.award_item_2;
        else if (index == 3) str = Config.award_item_3;
        else if (index == 4) str = Config.award_item_4;
        else str = Config.award_item_5;
        _awardList = ItemHelper.ConvertToItemModels(str);
        return _awardList;
    }
	
    /// <summary>
    /// Tier numbers are 1-based, so valid indexes are 1 to 5; anything else makes the List indexer
    /// throw ArgumentOutOfRangeException.
    /// </summary>
    public ThemeType GetReciveFlag(int index)
    {
        return reviveflags[index - 1];
    }
}
