/*
 * Static helpers over the card config tables and the player's cards. They cover deck-building
 * limit checks, lazily built lookup caches, upgrade and decompose cost totals, skill id and
 * description lookups, and a multi-key sort driven by a string. The caches (str_id to card id,
 * group count to unlock level plus the maximum group count, and the maximum card count) are filled
 * from config tables only while they are still empty and are reused after that. Upgrade and
 * decompose share the per-level loops over card exp rows, whose ids are grade * 1000 + level.
 * Decompose then scales the level part by a global percentage and adds the grade's fixed refund
 * unscaled.
 */
using MSG;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class CardUtil
{
    /// <summary>
    /// Cache from card str_id to config id, filled by GetCardConfigId the first time it finds the
    /// cache empty.
    /// </summary>
    private static Dictionary<int, int> cardStridDic = new Dictionary<int, int>();
    /// <summary>
    /// Null and the two shared sentinel cards, Card.Empty and Card.EmptyLock, all count as empty.
    /// </summary>
    public static bool IsEmpty(this Card card)
    {
        return card == null || card == Card.Empty || card == Card.EmptyLock;
    }

    /// <summary>
    /// 卡牌表ID 根据str_id
    /// </summary>
    public static int GetCardConfigId(int strId)
    {
        // The cache is built only while it is empty. Rows with a negative str_id are skipped, and
        // for a duplicate str_id the first row seen wins and an error is logged.
        if (cardStridDic == null || cardStridDic.Count <= 0)
        {
            foreach (var item in CardConfig.GetDict().Values)
            {
                if (item.str_id < 0)
                    continue;

                if (!cardStridDic.ContainsKey(item.str_id))
                {
                    cardStridDic.Add(item.str_id, item.id);
                }
                else
                {
                    RENMERIODebuger.LogError("卡牌重复str_id:" + item.str_id);
                }
            }
        }

        // An unknown strId logs an error and returns -1.
        int id = -1;
        if (!cardStridDic.ContainsKey(strId))
        {
            RENMERIODebuger.LogError("查找不到卡牌 strid：" + strId);
        }
        else
        {
            id = cardStridDic[strId];
        }
        return id;
    }

    /// <summary>
    /// 限制
    /// </summary>
    public static bool CheckEditLimit(List<Card> cards, Card card, bool isTip = false)
    {
        // The checks run in order: colour, then count, then owned copies. The first one that hits
        // ends the chain, so the tooltip names only that limit. Each later check overwrites tips,
        // which is why the tip is set right after each result.
        bool result = IsColorLimit(cards, card.colour, card.colourNumber);
        string tips = (result && isTip) ? TextUtil.Card_Color_Limit_Tip : string.Empty;

        if (!result)
        {
            result = IsCountLimit(cards, card);
            tips = (result && isTip) ? TextUtil.Card_Count_Limit_Tip : string.Empty;
        }

        if (!result)
        {
            result = IsUsedLimit(cards, card);
            tips = (result && isTip) ? TextUtil.Card_Used_Limit_Tip : string.Empty;
        }
        if (!string.IsNullOrEmpty(tips))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, tips, null);
        }
        return result;
    }

    /// <summary>
    /// 卡组颜色限制
    /// </summary>
    public static bool IsColorLimit(List<Card> cards, int color = 0, int colorNum = 0)
    {
        // Starts from the deck's highest point per colour, then raises the candidate's colour to
        // its point if that is higher. Example: deck {1:2} plus a colour-2 card with 2 points sums
        // to 4, which is over 3, so it is limited. A candidate colour or point of 0 is not folded
        // in.
        var dic = GetColorType(cards);
        if (color > 0 && colorNum > 0)
        {
            if(dic.ContainsKey(color))
            {
                if(dic[color] < colorNum)
                {
                    dic[color] = colorNum;
                }
            }
            else
            {
                dic.Add(color, colorNum);
            }
        }

        int count = 0;
        foreach (var item in dic.Values)
            count += item;

        return count > 3;
    }

    /// <summary>
    /// 卡组数量限制
    /// </summary>
    public static bool IsCountLimit(List<Card> cards, Card card)
    {
        // Counts copies with the same config id already in the deck. The deck is limited once that
        // count reaches the grade's deck_num, so deck_num 2 with two copies present blocks a
        // third. A null deck is never limited.
        bool result = false;
        if(cards != null)
        {
            int count = 0;
            foreach (var item in cards)
            {
                if(item.card.id == card.card.id)
                {
                    count++;
                }
            }
            result = (count >= card.cardGrade.deck_num);
        }
        return result;
    }

    /// <summary>
    /// 使用次数达到上限
    /// </summary>
    public static bool IsUsedLimit(List<Card> cards, Card card)
    {
        // Uses the same copy count as IsCountLimit, but the cap is the number of this card the
        // player owns, as ProxyCard reports it.
        bool result = false;
        if (cards != null)
        {
            int count = 0;
            foreach (var item in cards)
            {
                if (item.card.id == card.card.id)
                {
                    count++;
                }
            }
            result = (count >= Singleton<ProxyCard>.Instance.GetCardCount((uint)card.card.id));
        }
        return result;
    }

    /// <summary>
    /// 各种类型
    /// </summary>
    public static Dictionary<int, int> GetColorType(List<Card> cards)
    {
        // Keeps the highest colourNumber seen for each colour.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        if (cards != null)
        {
            foreach (var item in cards)
            {
                if (!dic.ContainsKey(item.colour))
                {
                    dic.Add(item.colour, item.colourNumber);
                }
                else
                {
                    if(dic[item.colour] < item.colourNumber)
                    {
                        dic[item.colour] = item.colourNumber;
                    }
                }
            }
        }

        // Orders by colour key, then stably by point descending. For example, {3:1, 1:2, 2:2}
        // becomes 1:2, 2:2, 3:1.
        dic = dic.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
        dic = dic.OrderByDescending(o => o.Value).ToDictionary(o => o.Key, p => p.Value);
        return dic;
    }

    /// <summary>
    /// 卡组组数上限
    /// </summary>
    private static int _maxCardGroupCount = -1;
    /// <summary>
    /// Reading this builds the group-count cache, which also sets _maxCardGroupCount. The value
    /// stays -1 if the summoner exp table is empty.
    /// </summary>
    public static int MaxCardGroupCount
    {
        get
        {
            InitCardGroupCount();
            return _maxCardGroupCount;
        }
    }
    /// <summary>
    /// Shared sentinel for "no group". IsNullOrEmpty treats only null or a value equal to this
    /// instance as empty.
    /// </summary>
    public static readonly MSG.CardGroupData CardGroupDataEmpty = new MSG.CardGroupData();
    public static bool IsNullOrEmpty(this MSG.CardGroupData data)
    {
        return data == null || data == CardGroupDataEmpty;
    }
    /// <summary>
    /// 卡组名称, 默认数据
    /// </summary>
    public static string GetCardGroupName(this MSG.CardGroupData data)
    {
        string name = string.Empty;
        if (!data.IsNullOrEmpty())
        {
            // An unnamed group shows the new-group text followed by its id, so group 3 shows that
            // text plus "3".
            name = string.IsNullOrEmpty(data.GroupName) ? TextUtil.NewCardGroup + data.GroupID : data.GroupName;
        }
        return name;
    }

    /// <summary>
    /// 卡牌数量验证
    /// </summary>
    public static int GetMaxCardCountByCurLv()
    {
        return GetMaxCardCount(Singleton<ProxyUser>.Instance.SyncCharMsg.level);
    }

    public static int GetMaxCardCountByExpConfig()
    {
        // Caches the largest max_card_num over all summoner levels. It is recomputed on each call
        // while the cached value is still 0 or less.
        if (maxCardCount <= 0)
        {
            var configs = SummonerExpConfig.GetDict();
            foreach (var item in configs.Values)
            {
                if (item.max_card_num > maxCardCount)
                {
                    maxCardCount = item.max_card_num;
                }
            }
        }

        return maxCardCount;
    }

    private static int maxCardCount = 0;

    public static int GetMaxCardCount(int playerLv)
    {
        int count = 0;
        // The player level is used directly as the summoner exp row id. An unknown level gives 0.
        SummonerExpConfig.summonerexp config = SummonerExpConfig.FindsummonerexpById(playerLv);
        if (config != null)
        {
            count = config.max_card_num;
        }
        return count;
    }

    /// <summary>
    /// 获取当前卡组数量
    /// </summary>
    public static int GetCardGroupCount()
    {
        int curLv = Singleton<ProxyUser>.Instance.SyncCharMsg.level;
        return GetCardGroupCount(curLv);
    }

    /// <summary>
    /// 获取某个等级对应的卡组数量 
    /// </summary>
    public static int GetCardGroupCount(int playerLv)
    {
        SummonerExpConfig.summonerexp config = SummonerExpConfig.FindsummonerexpById(playerLv);
        return config == null ? 0 : config.max_cardteam_num;
    }

    /// <summary>
    /// 获取解锁卡牌位置的等级
    /// </summary>
    public static int GetCardGridUnlockLv(int count)
    {
        // Returns the id of the first row, in the dictionary's enumeration order, whose
        // max_card_num reaches count, or 0 if none does.
        int lv = 0;
        var configs = SummonerExpConfig.GetDict();
        foreach (var item in configs.Values)
        {
            if (item.max_card_num >= count)
            {
                lv = item.id;
                break;
            }
        }
        return lv;
    }

    /// <summary>
    /// 获取解锁卡组组数的召唤师等级
    /// </summary>
    public static int GetUnlockPlayerLv(int count)
    {
        // A non-positive count is logged and clamped to 0. Counts with no exact entry in the cache
        // give 0.
        if (count <= 0)
        {
            UnityEngine.Debug.LogError("参数错误， count ==  " + count);
        }
        count = Mathf.Max(0, count);
        InitCardGroupCount();
        return cardGroupCountDic.ContainsKey(count) ? cardGroupCountDic[count] : 0;
    }

    /// <summary>
    /// 记录卡组组数对应的召唤师等级数据
    /// </summary>
    private static Dictionary<int, int> cardGroupCountDic = new Dictionary<int, int>();
    private static void InitCardGroupCount()
    {
        // Runs only while the cache is empty. For each max_cardteam_num it keeps the smallest
        // level id that reaches it, and it tracks the largest group count. For example, rows (lv1,
        // 1), (lv5, 2) and (lv3, 2) map 1 to 1 and 2 to 3.
        if (cardGroupCountDic.Count <= 0)
        {
            var configs = SummonerExpConfig.GetDict();
            foreach (var item in configs.Values)
            {
                _maxCardGroupCount = Mathf.Max(_maxCardGroupCount, item.max_cardteam_num);
                if (!cardGroupCountDic.ContainsKey(item.max_cardteam_num))
                {
                    cardGroupCountDic.Add(item.max_cardteam_num, item.id);
                }
                else if (cardGroupCountDic[item.max_cardteam_num] > item.id)
                {
                    cardGroupCountDic[item.max_cardteam_num] = item.id;
                }

                cardGroupCountDic.OrderBy(o => o.Key).ToDictionary(o => o.Key, p => p.Value);
            }
        }
    }

    /// <summary>
    /// 获取卡堆卡牌ids
    /// </summary>
    public static List<int> GetCardDeckIds(this CardDeckConfig.carddeck cardDeck)
    {
        // Returns all twenty slot ids in slot order, whatever each slot holds. A null deck gives
        // an empty list.
        List<int> list = new List<int>();
        
        if(cardDeck != null)
        {
            list.Add(cardDeck.card_id_1);
            list.Add(cardDeck.card_id_2);
            list.Add(cardDeck.card_id_3);
            list.Add(cardDeck.card_id_4);
            list.Add(cardDeck.card_id_5);
            list.Add(cardDeck.card_id_6);
            list.Add(cardDeck.card_id_7);
            list.Add(cardDeck.card_id_8);
            list.Add(cardDeck.card_id_9);
            list.Add(cardDeck.card_id_10);
            list.Add(cardDeck.card_id_11);
            list.Add(cardDeck.card_id_12);
            list.Add(cardDeck.card_id_13);
            list.Add(cardDeck.card_id_14);
            list.Add(cardDeck.card_id_15);
            list.Add(cardDeck.card_id_16);
            list.Add(cardDeck.card_id_17);
            list.Add(cardDeck.card_id_18);
            list.Add(cardDeck.card_id_19);
            list.Add(cardDeck.card_id_20);
        }

        return list;
    }

    /////////////////////////////////////卡牌升级

    /// <summary>
    /// 是否满级（满升级未突破）
    /// </summary>
    public static bool IsMaxLv(int cardId, int lv)
    {
        bool result = false;
        CardConfig.card cardConfig = CardConfig.FindcardById(cardId);
        // Cards whose config upgrade is 0 or less count as maxed at any level. Otherwise level 10
        // is the cap.
        if(cardConfig.upgrade <= 0)
        {
            result = true;
        }
        else
        {
            result = lv >= 10;
        }
        return result;
    }

    /// <summary>
    /// 计算等级解锁条件（卡牌等级对应的召唤师等级）
    /// </summary>
    public static int GetUnlockLv(int cardLv)
    {
        // Returns the first row, in enumeration order, whose max_card_lv admits cardLv, or 0 if no
        // row does.
        int lv = 0;
        var configs = SummonerExpConfig.GetDict();
        foreach (var item in configs.Values)
        {
            if (cardLv <= item.max_card_lv)
            {
                lv = item.id;
                break;
            }
        }
        return lv;
    }

    public static int GetUpgradeGold(Card card, int level)
    {
        int gold = 0;
        TryGetUpgradeGold(card.Lv, level, card.card.grade, ref gold);
        return gold;
    }

    public static List<ItemModel> GetUpgradeMaterials(Card card, int level)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        TryGetUpgradeMaterials(card.Lv, level, card.card.grade, card.colour, dic);
        // The summed material needs pass through ProxyItem.CostCheckByReplace before they are
        // converted to item models.
        Singleton<ProxyItem>.Instance.CostCheckByReplace(dic, true);
        return dic.ConvertToItemModels();
    }

    private static void TryGetUpgradeGold(int sourceLv, int toLv, int grade, ref int gold)
    {
        // Sums each step's money from sourceLv up to toLv - 1. Going from 3 to 5 with grade 2 adds
        // rows 2003 and 2004. Missing rows add nothing, and toLv <= sourceLv adds nothing.
        for (int k = sourceLv; k < toLv; k++)
        {
            int expId = ConvertCardExpId(grade, k);
            CardExpConfig.cardexp expConfig = CardExpConfig.FindcardexpById(expId);
            if (expConfig != null)
            {
                gold += expConfig.grade_need_money;
            }
        }
    }

    private static void TryGetUpgradeMaterials(int sourceLv, int toLv, int grade, int colour, Dictionary<int, int> dic)
    {
        for (int k = sourceLv; k < toLv; k++)
        {
            var expId = ConvertCardExpId(grade, k);
            var expConfig = CardExpConfig.FindcardexpById(expId);
            if (expConfig == null)
                continue;
            var config = string.Empty;

            // Colours 1 to 4 each read their own column, and any other colour reads the fifth.
            if (colour == 1)
            {
                config = expConfig.grade_need_item1;
            }
            else if (colour == 2)
            {
                config = expConfig.grade_need_item2;
            }
            else if (colour == 3)
            {
                config = expConfig.grade_need_item3;
            }
            else if (colour == 4)
            {
                config = expConfig.grade_need_item4;
            }
            else
            {
                config = expConfig.grade_need_item5;
            }

            // Each split entry is read as [itemId, count]. Entries shorter than two are skipped,
            // and repeated item ids add up across entries and levels.
            List<List<int>> array = ToolUtils.GetSplitStringToInt(config);
            for (int i = 0, count = array.Count; i < count; i++)
            {
                if (array[i].Count > 1)
                {
                    int itemId = array[i][0];
                    int itemCount = array[i][1];
                    if (!dic.ContainsKey(itemId))
                    {
                        dic.Add(itemId, itemCount);
                    }
                    else
                    {
                        dic[itemId] += itemCount;
                    }
                }
            }
        }
    }

    /////////////////////////////////////卡牌分解

    /// <summary>
    /// 分解返回金币
    /// </summary>
    public static int GetResolveGold(List<Card> cards)
    {
        int gold = 0;

        //升级到当前等级返回金币
        for (int i = 0, count = cards.Count; i < count; i++)
        {
            // The refund base is the cost from level 1 to the current level. It is summed over all
            // cards before the percentage is applied once.
            TryGetUpgradeGold(1, cards[i].Lv, cards[i].card.grade, ref gold);
        }
        ReturnGoldPercent(ref gold);

        //品阶返回金币
        for (int i = 0, count = cards.Count; i < count; i++)
        {
            // The grade refund is added after scaling, so it is returned in full.
            TryGetBreakGold(cards[i].card.grade, ref gold);
        }

        return gold;
    }

    /// <summary>
    /// 分解返回金币
    /// </summary>
    public static int GetResolveGold(Card card)
    {
        int gold = 0;

        //升级到当前等级返回金币
        TryGetUpgradeGold(1, card.Lv, card.card.grade, ref gold);
        ReturnGoldPercent(ref gold);

        //品阶返回金币
        TryGetBreakGold(card.card.grade, ref gold);

        return gold;
    }

    /// <summary>
    /// 分解返回材料
    /// </summary>
    public static List<ItemModel> GetResolveMaterials(List<Card> cards)
    {
        // The same dictionary collects level materials and grade materials, so shared item ids
        // merge into one entry.
        Dictionary<int, int> dic = new Dictionary<int, int>();

        //升级到当前等级返回材料
        for (int i = 0, count = cards.Count; i < count; i++)
        {
            TryGetUpgradeMaterials(1, cards[i].Lv, cards[i].card.grade, cards[i].colour, dic);
        }
        // Only the level-based materials are scaled. The grade materials added below stay
        // unscaled.
        ReturnMaterialPercent(dic);

        //品阶返回材料
        for (int i = 0, count = cards.Count; i < count; i++)
        {
            TryGetBreakMaterials(cards[i], dic);
        }

        return dic.ConvertToItemModels();
    }

    public static List<ItemModel> GetResolveMaterials(Card card)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();

        //升级到当前等级返回材料
        TryGetUpgradeMaterials(1, card.Lv, card.card.grade, card.colour, dic);
        ReturnMaterialPercent(dic);

        //品阶返回材料
        TryGetBreakMaterials(card, dic);

        return dic.ConvertToItemModels();
    }

    /// <summary>
    /// 品阶返回金币
    /// </summary>
    private static void TryGetBreakGold(int grade, ref int gold)
    {
        CardGradeConfig.cardgrade config = CardGradeConfig.FindcardgradeById(grade, false);
        if (config != null)
        {
            gold += config.show_money;
        }
    }

    /// <summary>
    /// 品阶返回材料
    /// </summary>
    private static void TryGetBreakMaterials(Card card, Dictionary<int, int> dic)
    {
        CardGradeConfig.cardgrade config = CardGradeConfig.FindcardgradeById(card.card.grade, false);
        if (config != null)
        {
            string str = string.Empty;
            if (card.colour == 1)
            {
                str = config.eat_item1;
            }
            else if(card.colour == 2)
            {
                str = config.eat_item2;
            }
            else if (card.colour == 3)
            {
                str = config.eat_item3;
            }
            else if (card.colour == 4)
            {
                str = config.eat_item4;
            }
            else
            {
                str = config.eat_item5;
            }

            // Only the first two numbers are used, as item id and count. Anything shorter adds
            // nothing.
            var array = ToolUtils.ConvertStrToInt(str);
            if(array != null && array.Count > 1)
            {
                int itemId = array[0];
                int count = array[1];
                if (dic.ContainsKey(itemId))
                {
                    dic[itemId] += count;
                }
                else
                {
                    dic.Add(itemId, count);
                }
            }
        }
    }

    private static void ReturnGoldPercent(ref int gold)
    {
        // The cast truncates toward zero, so a total of 1005 at 0.5 becomes 502.
        gold = (int)(gold * GlobalValue.BreakCardGoldPercent);
    }

    /// <summary>
    /// 返回材料
    /// </summary>
    private static void ReturnMaterialPercent(Dictionary<int, int> dic)
    {
        if(dic != null && dic.Count > 0)
        {
            // Keys are copied first, because assigning entries while enumerating Keys would
            // invalidate the enumerator.
            var keys = dic.Keys.ToArray();
            foreach (var itemId in keys)
            {
                dic[itemId] = (int)(dic[itemId] * GlobalValue.BreakCardMaterialPercent);
            }
        }
    }

    /// <summary>
    /// 转换成经验表id
    /// </summary>
    private static int ConvertCardExpId(int quailty, int lv)
    {
        // Grade 3 at level 7 gives row 3007. Levels of 1000 or more would overlap the next grade's
        // ids.
        return quailty * 1000 + lv;
    }

    //////////////////////////////////////////////////Skin

    /// <summary>
    /// 获取默认皮肤
    /// </summary>
    public static CardSkinConfig.cardskin GetDefaultSkin(CardConfig.card card)
    {
        // Builds a placeholder skin with id 0 that belongs to the card and uses the card's own
        // picture.
        return new CardSkinConfig.cardskin()
        {
            id = 0,
            name = TextUtil.CardSkinDefaultName,
            belong = card.id,
            get_type = 1,
            skin_card_pic = card.pic,
        };
    }


    //技能
    //==========================================================================================
    /// <summary>
    /// 获取技能描述
    /// </summary>
    public static string GetSkillDesc(CardConfig.card card, int level)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        if (card != null)
        {
            // skills_desc holds language keys separated by '~'. Each resolved text that contains
            // {0} gets the card's skill effect value at this level, and the entries are joined
            // with newlines.
            string[] skillDescs = card.skills_desc.Split('~');
            for (int i = 0; i < skillDescs.Length; i++)
            {
                string skillDesc = LanguageConfig.Get(skillDescs[i]);
                if (!string.IsNullOrEmpty(skillDesc) && skillDesc.Contains("{0}"))
                {
                    skillDesc = string.Format(skillDesc, GetSkillEffectVal(card, level));
                }
                sb.Append(skillDesc);
                if (i < skillDescs.Length - 1)
                {
                    sb.Append("\n");
                }
            }
        }
        return ToolUtils.Escaping(sb.ToString());
    }

    /// <summary>
    /// 获取主卡技能效果值（当前等级）
    /// </summary>
    public static int GetSkillEffectVal(CardConfig.card card, int level)
    {
        // Only the first skill id of the current tier is used. No skills gives 0.
        List<int> skillIds = CardUtil.GetSkillIds(card, level);
        if(skillIds == null || skillIds.Count <= 0)
        {
            return 0;
        }
        SkillConfig.skill skillConfig = SkillConfig.FindskillById(skillIds[0], false);
        return GetSkillEffectVal(skillConfig, level);
    }

    /// <summary>
    /// 获取技能效果值（当前等级）
    /// </summary>
    public static int GetSkillEffectVal(SkillConfig.skill skill, int level)
    {
        int effectVal = 0;
        if (skill != null)
        {
            // relevance_value names the skill effect row, whose value for the level is read
            // through ToolUtils.GetValueByLevel.
            int effectId = skill.relevance_value.ConvertToInt();
            SkillEffectConfig.skilleffect skillEffect = SkillEffectConfig.FindskilleffectById(effectId, false);
            if (skillEffect != null)
            {
                effectVal = ToolUtils.GetValueByLevel(skillEffect, level);
            }
        }
        return effectVal;
    }

    /// <summary>
    /// 是否预览技能内容
    /// </summary>
    public static bool IsPreviewSkill(CardConfig.card card, int lv)
    {
        // Strategy cards are never previewed. Other cards preview when any skill in the current or
        // a higher tier has an icon_in_card, and the result stays true if GetAllSkillIds returns
        // null.
        bool result = !(card.type == (int)Define.CardType.strategy);
        if (result)
        {
            List<int> skillIds = GetAllSkillIds(card, lv);
            if (skillIds != null)
            {
                bool isNoPreview = true;
                for (int i = 0, count = skillIds.Count; i < count; i++)
                {
                    SkillConfig.skill skillConfig = SkillConfig.FindskillById(skillIds[i], false);
                    if (skillConfig != null && !string.IsNullOrEmpty(skillConfig.icon_in_card))
                    {
                        isNoPreview = false;
                        break;
                    }
                }
                result = !isNoPreview;
            }
        }
        return result;
    }

    /// <summary>
    /// 获取所有技能ids
    /// </summary>
    public static List<int> GetAllSkillIds(CardConfig.card card, int lv)
    {
        // Starts with the current tier's skills, then appends without duplicates the skills of
        // each higher tier not yet reached.
        List<int> list = CardUtil.GetSkillIds(card, lv);
        if (lv < GlobalValue.CardUpgrade1)
        {
            List<int> list2 = CardUtil.GetSkillIds(card, GlobalValue.CardUpgrade1);
            foreach (var skillId in list2)
            {
                if (!list.Contains(skillId))
                {
                    list.Add(skillId);
                }
            }
        }
        if (lv < GlobalValue.CardUpgrade2)
        {
            List <int> list3 = CardUtil.GetSkillIds(card, GlobalValue.CardUpgrade2);
            foreach (var skillId in list3)
            {
                if (!list.Contains(skillId))
                {
                    list.Add(skillId);
                }
            }
        }
        return list;
    }

    public static List<int> GetSkillIds(CardConfig.card config, int lv)
    {
        List<int> skillIds = null;
        // The tier is chosen from the level: below CardUpgrade1 uses skills_id, below CardUpgrade2
        // uses skills_id2, and anything else uses skills_id3.
        if(lv < GlobalValue.CardUpgrade1)
        {
            skillIds = ToolUtils.GetFirstSplitStringToInt(config.skills_id);
        }
        else if(lv < GlobalValue.CardUpgrade2)
        {
            skillIds = ToolUtils.GetFirstSplitStringToInt(config.skills_id2);
        }
        else
        {
            skillIds = ToolUtils.GetFirstSplitStringToInt(config.skills_id3);
        }
        return skillIds;
    }

    public static bool ContainsSkillKey(CardConfig.card config, int lv, string key)
    {
        bool result = false;
        List<int> ids = GetSkillIds(config, lv);
        for (int i = 0, count = ids.Count; i < count; i++)
        {
            SkillConfig.skill skill = SkillConfig.FindskillById(ids[i], false);
            if (skill != null)
            {
                string name = LanguageConfig.Get(TextUtil.GetNameByItemId(TableType.SkillConfig, skill.id));
                // Level-dependent values are filled into the description before matching, so key
                // can match the rendered text.
                string desc = Singleton<ProxyCard>.Instance.SetLvRelatedData(LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SkillConfig, skill.id)), lv);
                if (name.Contains(key) || desc.Contains(key))
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 是否解锁技能
    /// </summary>
    public static bool IsUnlockSkill(CardConfig.card cardConfig, int skillId, int lv)
    {
        List<int> list = GetSkillIds(cardConfig, lv);
        return list.Contains(skillId);
    }

    /// <summary>
    /// 获取技能解锁等级
    /// </summary>
    public static int GetSkillUnlockLv(CardConfig.card cardConfig, int skillId)
    {
        // Checks tiers from lowest to highest and returns the first whose skill list holds
        // skillId. A skill in no tier still reports 1.
        int lv = 1;
        List<int> lvs = new List<int>() { 1, GlobalValue.CardUpgrade1, GlobalValue.CardUpgrade2 };
        foreach (var item in lvs)
        {
            List<int> list = GetSkillIds(cardConfig, item);
            if (list.Contains(skillId))
            {
                lv = item;
                break;
            }
        }
        return lv;
    }


    /// <summary>
    /// 卡牌排序，占位卡牌最后
    /// </summary>
    public static void CustomSort(this List<Card> cards, string sortStr)
    {
        // sortStr is a comma-separated list of lowercase CardSort names, each optionally ending in
        // "_rev", and the first key that differs decides. For example, "grade_rev,id" puts higher
        // grades first, then orders by ascending id.
        if (cards == null || cards.Count <= 1 || string.IsNullOrEmpty(sortStr))
            return;

        cards.Sort((a,b)=> {
            return CustomSort(a, b, sortStr);
        });
    }

    private static int CustomSort(Card a, Card b, string sortStr)
    {
        int result = 0;

        var strs = sortStr.Split(',');
        for (int i = 0, count = strs.Length; i < count; i++)
        {
            if (result != 0)
                break;

            var sortMode = strs[i];
            // "_rev" reverses only this key's comparison.
            bool isReverse = strs[i].Contains("_rev");
            if (isReverse)
                sortMode = strs[i].Replace("_rev", string.Empty);

            if(sortMode == CardSort.Id.ToString().ToLower())
            {
                result = a.card.id.CompareTo(b.card.id);
            }
            else if (sortMode == CardSort.Type.ToString().ToLower())
            {
                result = a.card.type.CompareTo(b.card.type);
            }
            else if (sortMode == CardSort.Kind.ToString().ToLower())
            {
                result = a.card.kind.CompareTo(b.card.kind);
            }
            else if (sortMode == CardSort.Grade.ToString().ToLower())
            {
                result = a.card.grade.CompareTo(b.card.grade);
            }
            else if (sortMode == CardSort.Color.ToString().ToLower())
            {
                result = a.colour.CompareTo(b.colour);
            }
            else if (sortMode == CardSort.CPoint.ToString().ToLower())
            {
                result = a.colourNumber.CompareTo(b.colourNumber);
            }
            else if (sortMode == CardSort.Cost.ToString().ToLower())
            {
                result = a.card.cost.CompareTo(b.card.cost);
            }
            else if (sortMode == CardSort.Lv.ToString().ToLower())
            {
                result = a.Lv.CompareTo(b.Lv);
            }
            else if (sortMode == CardSort.Group.ToString().ToLower())
            {
                result = a.card.group.CompareTo(b.card.group);
            }
            else if (sortMode == CardSort.Upgrade.ToString().ToLower())
            {
                result = a.card.upgrade.CompareTo(b.card.upgrade);
            }
            else
            {
                // An unknown key is logged and counts as equal, so the next key decides.
                RENMERIODebuger.LogALNOZO("未知排序方法:" + sortMode.ToString());
            }

            if (result != 0 && isReverse)
                result *= -1;
        }

        return result;
    }
}
