/*
 * Turns game codes into display text. Card colours and counts, levels, item, effect and trigger
 * types, store, rank, tournament and rule ids, and friend states each pick a LanguageConfig key
 * through a switch or if chain, then return the text fetched for that key. GetNameByItemId and
 * GetDescByItemId work differently: they return the key itself, built from a per-table prefix and
 * an id. The many public static strings below the methods are fetched once by the static field
 * initializers and then shared, and GetStateTxt returns some of them. Input a method does not
 * match gives an empty string, a fallback key, a literal, nulls or zero, depending on the method,
 * and some methods log an error.
 */
using UnityEngine;
using System;
using System.Globalization;

/// <summary>
/// Being a static class, it has no instance state. The only shared state is the public static
/// string fields, and any code can reassign them because none is readonly or const.
/// </summary>
public static class TextUtil
{
    public static string dynamicTipsCode(int errorCode)
    {
        string strValue = string.Empty;
        return strValue;
    }
    /// <summary>
    /// The B1169 template gets three arguments in an order different from the parameters: {0} is
    /// num, {1} is the text for colorNum and {2} is the text for color. For example, num 30, color
    /// 2 and colorNum 1 pass 30, the B1175 text and the B1171 text. string.Format throws
    /// FormatException if the template refers to an index above 2. An unknown colour only
    /// contributes an empty string.
    /// </summary>
    public static string CardGroupDesc(int num, int color, int colorNum)
    {
        return string.Format(LanguageConfig.Get("B1169"), num, CardColorNumText(colorNum), CardColorText(color));
    }
    /// <summary>
    /// Colours 1 to 5 map to keys B1170 to B1174 in order, so color 3 reads B1172. Any other value,
    /// including 0, leaves the empty string, and CardGroupDesc inserts that as it is.
    /// </summary>
    public static string CardColorText(int color)
    {
        string colorText = string.Empty;
        switch (color)
        {
            case 1: colorText = LanguageConfig.Get("B1170"); break;
            case 2: colorText = LanguageConfig.Get("B1171"); break;
            case 3: colorText = LanguageConfig.Get("B1172"); break;
            case 4: colorText = LanguageConfig.Get("B1173"); break;
            case 5: colorText = LanguageConfig.Get("B1174"); break;
        }
        return colorText;
    }
    public static string CardColorNumText(int colorNum)
    {
        string colorNumText = string.Empty;
        // Only 1, 2 and 3 have their own keys. The final else catches everything else, so 0, 4 and
        // -1 all read B1178 rather than an empty string.
        if (colorNum == 1)
            colorNumText = LanguageConfig.Get("B1175");
        else if (colorNum == 2)
            colorNumText = LanguageConfig.Get("B1176");
        else if (colorNum == 3)
            colorNumText = LanguageConfig.Get("B1177");
        else
            colorNumText = LanguageConfig.Get("B1178");
        return colorNumText;
    }
    /// <summary>
    /// Levels 1 to 10 map to B1179 to B1188 in order, so level 7 reads B1185. The default reuses
    /// the level-1 key, so 0, negative values and values above 10 all show the same text as level
    /// 1.
    /// </summary>
    public static string GetLevel(int lv)
    {
        string levelDesc = string.Empty;
        switch (lv)
        {
            case 1: levelDesc = LanguageConfig.Get("B1179"); break;
            case 2: levelDesc = LanguageConfig.Get("B1180"); break;
            case 3: levelDesc = LanguageConfig.Get("B1181"); break;
            case 4: levelDesc = LanguageConfig.Get("B1182"); break;
            case 5: levelDesc = LanguageConfig.Get("B1183"); break;
            case 6: levelDesc = LanguageConfig.Get("B1184"); break;
            case 7: levelDesc = LanguageConfig.Get("B1185"); break;
            case 8: levelDesc = LanguageConfig.Get("B1186"); break;
            case 9: levelDesc = LanguageConfig.Get("B1187"); break;
            case 10: levelDesc = LanguageConfig.Get("B1188"); break;
            default: levelDesc = LanguageConfig.Get("B1179"); break;
        }
        return levelDesc;
    }
    /// <summary>
    /// Joins two counts with a slash: (3, 10) gives "3/10". Like its two siblings, it formats the
    /// ints with the current culture and checks no range, so num1 greater than num2 is printed
    /// unchanged.
    /// </summary>
    public static string NumFormat1(int num1, int num2)
    {
        return string.Format("{0}/{1}", num1, num2);
    }
    /// <summary>
    /// Same as NumFormat1 but wrapped in parentheses: (3, 10) gives "(3/10)".
    /// </summary>
    public static string NumFormat2(int num1, int num2)
    {
        return string.Format("({0}/{1})", num1, num2);
    }
    /// <summary>
    /// Uses a hyphen as the separator: (3, 10) gives "3-10". A negative second value yields a
    /// double hyphen, so (3, -5) gives "3--5".
    /// </summary>
    public static string NumFormat3(int num1, int num2)
    {
        return string.Format("{0}-{1}", num1, num2);
    }
    /// <summary>
    /// Types 1 to 9 each return their own text. Type 1 reads A1165, while 2 to 9 read B1202 to
    /// B1209 in order. Any other type falls out of the switch to the error path below.
    /// </summary>
    public static string GetItemTypeName(int type)
    {
        switch (type)
        {
            case 1:
                return LanguageConfig.Get("A1165");
            case 2:
                return LanguageConfig.Get("B1202");
            case 3:
                return LanguageConfig.Get("B1203");
            case 4:
                return LanguageConfig.Get("B1204");
            case 5:
                return LanguageConfig.Get("B1205");
            case 6:
                return LanguageConfig.Get("B1206");
            case 7:
                return LanguageConfig.Get("B1207");
            case 8:
                return LanguageConfig.Get("B1208");
            case 9:
                return LanguageConfig.Get("B1209");
        }
        // This line is reached only when no case returned. The log message is the B1210 text
        // followed by "type:" and the number, so type 12 ends with "type:12". The caller then
        // receives an empty string, not null.
        RENMERIODebuger.LogError(LanguageConfig.Get("B1210") + "type:" + type);
        return string.Empty;
    }
    /// <summary>
    /// Each handled EFFECT_TYPE member returns its own key, one key per case in the listed order,
    /// from B1216 for EFFECT_TYPE_HP up to B1236 for EFFECT_TYPE_TRANSITION_LEFT_CARD. Members
    /// without a case, and numeric values outside the enum, fall through to the log and the empty
    /// result.
    /// </summary>
    public static string GetEffectTypeRecordDesc(MSG.EFFECT_TYPE effectType)
    {
        switch (effectType)
        {
            case MSG.EFFECT_TYPE.EFFECT_TYPE_HP:
                return LanguageConfig.Get("B1216");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_ATTACK:
                return LanguageConfig.Get("B1217");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_MOVE:
                return LanguageConfig.Get("B1218");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_ADDBUFF:
                return LanguageConfig.Get("B1219");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_REMOVE_BUFF:
                return LanguageConfig.Get("B1220");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_PICKCARD:
                return LanguageConfig.Get("B1221");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_GIVECARD:
                return LanguageConfig.Get("B1222");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_DIGGRAVE:
                return LanguageConfig.Get("B1223");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_BACK2HAND:
                return LanguageConfig.Get("B1224");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_CALLFIGHTER:
                return LanguageConfig.Get("B1225");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_COPYFIGHTER:
                return LanguageConfig.Get("B1226");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_TRANSFORMATION:
                return LanguageConfig.Get("B1227");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_GIVECOST:
                return LanguageConfig.Get("B1228");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_KILLFIGHTER:
                return LanguageConfig.Get("B1229");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_ADD_COST_MAX:
                return LanguageConfig.Get("B1230");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_UPDATE_BUFF:
                return LanguageConfig.Get("B1231");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_RECOVER_ABILITY:
                return LanguageConfig.Get("B1232");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_REPEL:
                return LanguageConfig.Get("B1233");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_FLY_TO:
                return LanguageConfig.Get("B1234");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_RESET_SKILL_CD:
                return LanguageConfig.Get("B1235");
            case MSG.EFFECT_TYPE.EFFECT_TYPE_TRANSITION_LEFT_CARD:
                return LanguageConfig.Get("B1236");
        }
        // Concatenating the enum calls its ToString. The log therefore shows the member name, or
        // the bare number for a value the enum does not define.
        RENMERIODebuger.LogError("找不到物品类型对应名称,type:" + effectType);
        return string.Empty;
    }
    /// <summary>
    /// Chooses a label for how a battle-record entry was triggered by comparing type against each
    /// member in turn; the first equal branch wins. Several triggers map to an empty label, and
    /// Skill maps to a format template rather than fetched text.
    /// </summary>
    public static string GetBatleRecordTriggerTypeName(BattleRecordTriggerType type)
    {
        string typeName = string.Empty;
        if (type == BattleRecordTriggerType.SwapCard)
        {
            typeName = LanguageConfig.Get("B1237");
        }
        else if (type == BattleRecordTriggerType.UseMagicCard)
        {
            // Magic-card use gets an empty label, so a caller that concatenates the result adds
            // nothing.
            typeName = string.Empty;
        }
        else if (type == BattleRecordTriggerType.UseHeroCard)
        {
            typeName = LanguageConfig.Get("B1238");
        }
        else if (type == BattleRecordTriggerType.Move)
        {
            typeName = LanguageConfig.Get("B1239");
        }
        else if (type == BattleRecordTriggerType.Skill)
        {
            // Skill returns the bare template "{0}", not fetched text. Filling it with
            // string.Format(result, skillName) yields just skillName.
            typeName = "{0}";
        }
        else if (type == BattleRecordTriggerType.ZhanLing_Card)
        {
            typeName = LanguageConfig.Get("B1240");
        }
        else if (type == BattleRecordTriggerType.ZhanLing_Energe)
        {
            typeName = LanguageConfig.Get("B1241");
        }
        else if (type == BattleRecordTriggerType.JiaoZhan)
        {
            typeName = string.Empty;
        }
        else if (type == BattleRecordTriggerType.First_Attack)
        {
            typeName = LanguageConfig.Get("B1242");  //触发先手攻击
        }
        else if (type == BattleRecordTriggerType.First_CountAttack)
        {
            typeName = LanguageConfig.Get("B1243");
        }
        else if (type == BattleRecordTriggerType.Attack)
        {
            // Plain Attack yields an empty label, like UseMagicCard and JiaoZhan. Only the First_
            // variants carry text (B1242 and B1243).
            typeName = string.Empty;
        }
        else if (type == BattleRecordTriggerType.CountAttack)
        {
            typeName = string.Empty;
        }
        else if (type == BattleRecordTriggerType.CountAttack)
        {
            typeName = LanguageConfig.Get("B1244");
        }
        // A member that matches no branch keeps the initial string.Empty. Nothing is logged here,
        // unlike in GetEffectTypeRecordDesc.
        return typeName;
    }
    /// <summary>
    /// Unlike most lookups here, store types start at 0. Values 0 to 3 read B1246 to B1249, and any
    /// other value returns an empty string.
    /// </summary>
    public static string GetStoreTypeName(int type)
    {
        string typeName = string.Empty;
        switch (type)
        {
            case 0:
                typeName = LanguageConfig.Get("B1246");
                break;
            case 1:
                typeName = LanguageConfig.Get("B1247");
                break;
            case 2:
                typeName = LanguageConfig.Get("B1248");
                break;
            case 3:
                typeName = LanguageConfig.Get("B1249");
                break;
        }
        return typeName;
    }
    /// <summary>
    /// Ranks 1 to 3 read B1250 to B1252, and other ranks give an empty name. GetRankContent uses
    /// the same rank numbering for the body text.
    /// </summary>
    public static string GetRankName(int rank)
    {
        string rankMsg;
        switch (rank)
        {
            case 1:
                rankMsg = LanguageConfig.Get("B1250");
                break;
            case 2:
                rankMsg = LanguageConfig.Get("B1251");
                break;
            case 3:
                rankMsg = LanguageConfig.Get("B1252");
                break;
            default:
                rankMsg = string.Empty;
                break;
        }
        return rankMsg;
    }
    /// <summary>
    /// Uses the same rank numbering as GetRankName and reads B1253 to B1255. Its default differs:
    /// instead of an empty string it returns a fixed literal written in the source, which does not
    /// change with language.
    /// </summary>
    public static string GetRankContent(int rank)
    {
        String rankMsg;
        switch (rank)
        {
            case 1:
                rankMsg = LanguageConfig.Get("B1253");
                break;
            case 2:
                rankMsg = LanguageConfig.Get("B1254");
                break;
            case 3:
                rankMsg = LanguageConfig.Get("B1255");
                break;
            default:
                rankMsg = "这就是说明这就是说明这就是说明这就是说明这就是说明这就是说明";
                break;
        }
        return rankMsg;
    }

    /// <summary>
    /// Rank 1 reads C1002 and rank 2 reads C1004. The keys in between, C1003 and C1005, belong to
    /// GetExpeContent, so title and content keys alternate: rank 1 uses C1002/C1003 and rank 2 uses
    /// C1004/C1005.
    /// </summary>
    public static string GetExpeName(int rank)
    {
        string rankMsg;
        switch (rank)
        {
            case 1:
                rankMsg = LanguageConfig.Get("C1002");
                break;
            case 2:
                rankMsg = LanguageConfig.Get("C1004");
                break;
            default:
                rankMsg = string.Empty;
                break;
        }
        return rankMsg;
    }
    /// <summary>
    /// Pairs with GetExpeName. Any rank other than 1 or 2 returns the same source literal that
    /// GetRankContent uses as its default.
    /// </summary>
    public static string GetExpeContent(int rank)
    {
        String rankMsg;
        switch (rank)
        {
            case 1:
                rankMsg = LanguageConfig.Get("C1003");
                break;
            case 2:
                rankMsg = LanguageConfig.Get("C1005");
                break;
            default:
                rankMsg = "这就是说明这就是说明这就是说明这就是说明这就是说明这就是说明";
                break;
        }
        return rankMsg;
    }

    /// <summary>
    /// Values 1 to 4 read B1256 to B1259, but 5 jumps to B1446. Any other value returns a literal
    /// written in the source rather than fetched text, so it shows the same words whatever the
    /// language.
    /// </summary>
    public static string GetTourmentTitle(int tour)
    {
        string tourmentTitle;
        switch (tour)
        {
            case 1:
                tourmentTitle = LanguageConfig.Get("B1256");
                break;

            case 2:
                tourmentTitle = LanguageConfig.Get("B1257");
                break;

            case 3:
                tourmentTitle = LanguageConfig.Get("B1258");
                break;
            case 4:
                tourmentTitle = LanguageConfig.Get("B1259");
                break;
            case 5:
                tourmentTitle = LanguageConfig.Get("B1446");
                break;

            default:
                tourmentTitle = "段位规则4";
                break;
        }
        return tourmentTitle;
    }
    /// <summary>
    /// Body text for the same numbering as GetTourmentTitle: 1 to 4 read B1260 to B1263 and 5 reads
    /// B1447. The default is again a source literal.
    /// </summary>
    public static string GetTourmentContent(int tour)
    {
        String tourmentContent;
        switch (tour)
        {
            case 1:
                tourmentContent = LanguageConfig.Get("B1260");
                break;

            case 2:
                tourmentContent = LanguageConfig.Get("B1261");
                break;

            case 3:
                tourmentContent = LanguageConfig.Get("B1262");
                break;

            case 4:
                tourmentContent = LanguageConfig.Get("B1263");
                break;
            case 5:
                tourmentContent = LanguageConfig.Get("B1447");
                break;

            default:
                tourmentContent = "段位规则4是规则说明规则说明规则说明规则说明规则说明规则说明规则说明规则说明规则说明规则说明规则说明";
                break;
        }
        return tourmentContent;
    }

    /// <summary>
    /// Only id 1 has a key (C1007). Every other id, including 0, returns the same literal that
    /// GetTourmentTitle uses as its default.
    /// </summary>
    public static string GetLuckDrawTitle(int id)
    {
        string title;
        switch (id)
        {
            case 1:
                title = LanguageConfig.Get("C1007");
                break;
            default:
                title = "段位规则4";
                break;
        }
        return title;
    }
    /// <summary>
    /// Mirrors GetLuckDrawTitle: id 1 reads C1008 and any other id returns the shared literal.
    /// </summary>
    public static string GetLuckDrawContent(int id)
    {
        string content;
        switch (id)
        {
            case 1:
                content = LanguageConfig.Get("C1008");
                break;
            default:
                content = "段位规则4";
                break;
        }
        return content;
    }
    /// <summary>
    /// Ids 1 and 2 read B1487 and B1488. These are the same keys StoreRuleTitle uses for 1 and 2,
    /// so both methods give identical titles for those ids. Other ids give an empty string.
    /// </summary>
    public static string CardGroundingTitle(int groundId)
    {
        string title = string.Empty;
        switch (groundId)
        {
            case 1:
                title = LanguageConfig.Get("B1487");
                break;
            case 2:
                title = LanguageConfig.Get("B1488");
                break;
        }
        return title;
    }
    /// <summary>
    /// Ids 1 and 2 read B1490 and B1491, matching StoreRuleConent. Other ids yield an empty string.
    /// </summary>
    public static string CardGroundingContent(int groundId)
    {
        string title = string.Empty;
        switch (groundId)
        {
            case 1:
                title = LanguageConfig.Get("B1490");
                break;
            case 2:
                title = LanguageConfig.Get("B1491");
                break;
        }
        return title;
    }
    /// <summary>
    /// Builds a friend's status text from two codes. Relation 3 uses a detailed state table,
    /// relation 1 only separates offline (state 0) from online, and every other relation returns an
    /// empty string. The results are the static Friend_ fields, so they carry whatever those fields
    /// hold when read. For example, (State 4, Relation 3) gives Friend_Match, while (State 4,
    /// Relation 1) gives Friend_On_line.
    /// </summary>
    public static string GetStateTxt(int State, int Relation)
    {
        if (Relation == 3)
        {
            if (State == 4)
            {
                return Friend_Match;
            }
            else if (State == 6)
            {
                return Friend_Athletics;

            }
            else if (State == 5)
            {
                return Friend_Entertainment;

            }
            else if (State == 3)
            {
                return Friend_InGaming;

            }
            else if (State == 2)
            {
                return Friend_InMatching;

            }
            else if (State == 1)
            {
                return Friend_On_line_free;
            }
            else
            {
                // Under relation 3, every state outside 1 to 6, including 0 and negative values,
                // counts as offline.
                return Friend_Off_line;
            }

        }
        else if (Relation == 1)
        {
            if (State == 0)
            {
                return Friend_Off_line;
            }
            else
            {
                // Any non-zero state shows the generic online text here. That includes values such
                // as 4, which have a detailed meaning under relation 3.
                return Friend_On_line;
            }
        }
        else
        { return string.Empty; }

    }
    /// <summary>
    /// Returns a lookup key, not display text. The key is a per-table prefix and field segment
    /// followed by the id in decimal: (CardConfig, 101) gives "CardConfig_name_101", and an id of
    /// -5 gives "CardConfig_name_-5". This is the same kind of key that GetPoltText passes to
    /// LanguageConfig.Get itself. No id range is checked.
    /// </summary>
    public static string GetNameByItemId(TableType type, int id)
    {
        string itemName = string.Empty;
        if (type == TableType.CardConfig)
        {
            itemName = "CardConfig_name_" + id;
        }
        else if (type == TableType.CardSkinConfig)
        {
            itemName = "CardSkinConfig_name_" + id;
        }
        else if (type == TableType.BattleExpansionConfig)
        {
            itemName = "BattleExpansionConfig_name_" + id;
        }
        else if (type == TableType.topupConfig)
        {
            itemName = "topupConfig_name_" + id;
        }
        else if (type == TableType.CupConfig)
        {
            // The segment after the table name varies per table: CupName here, and elsewhere
            // deck_name, player_name, szName, season_name, tiltle, tltle and title. A key for a
            // new table therefore cannot be derived from its TableType name alone, so copy the
            // exact text.
            itemName = "CupConfig_CupName_" + id;
        }
        else if (type == TableType.PedestalConfig)
        {
            itemName = "PedestalConfig_name_" + id;
        }
        else if (type == TableType.CardBackConfig)
        {
            itemName = "CardBackConfig_name_" + id;
        }
        else if (type == TableType.AvatarConfig)
        {
            itemName = "AvatarConfig_name_" + id;
        }
        else if (type == TableType.AvatarBorderConfig)
        {
            itemName = "AvatarBorderConfig_name_" + id;
        }
        else if (type == TableType.SummonerFigureConfig)
        {
            itemName = "SummonerFigureConfig_name_" + id;
        }
        else if (type == TableType.ShopPageConfig)
        {
            itemName = "ShopPageConfig_name_" + id;
        }
        else if (type == TableType.PackageConfig)
        {
            itemName = "PackageConfig_name_" + id;
        }
        else if (type == TableType.CardDeckConfig)
        {
            itemName = "CardDeckConfig_deck_name_" + id;
        }
        else if (type == TableType.GloryTitleConfig)
        {
            itemName = "GloryTitleConfig_name_" + id;
        }
        else if (type == TableType.ItemConfig)
        {
            itemName = "ItemConfig_name_" + id;
        }
        else if (type == TableType.CardCollectEditionConfig)
        {
            itemName = "CardCollectEditionConfig_name_" + id;
        }
        else if (type == TableType.CardCollectConfig)
        {
            itemName = "CardCollectConfig_name_" + id;
        }
        else if (type == TableType.BattleStageConfig)
        {
            itemName = "BattleStageConfig_name_" + id;
        }
        else if (type == TableType.BattleConfig)
        {
            itemName = "BattleConfig_name_" + id;
        }
        else if (type == TableType.BattleDataConfig)
        {
            itemName = "BattleDataConfi_player_name_" + id;
        }
        else if (type == TableType.TournamentConfig)
        {
            itemName = "TournamentConfig_szName_" + id;
        }
        else if (type == TableType.TournamentSeasonConfig)
        {
            // The prefix here is TournamentSeason_, not the full TableType member name, so this is
            // another key whose text is not the enum name.
            itemName = "TournamentSeason_season_name_" + id;
        }
        else if (type == TableType.TaskConfig)
        {
            itemName = "TaskConfig_name_" + id;
        }
        else if (type == TableType.DialogConfig)
        {
            itemName = "DialogConfig_tiltle_" + id;
        }
        else if (type == TableType.SkillConfig)
        {
            itemName = "SkillConfig_name_" + id;
        }
        else if (type == TableType.ActivityConfig)
        {
            itemName = "ActivityConfig_name_" + id;
        }
        else if (type == TableType.ActivityTaskConfig)
        {
            itemName = "ActivityTaskConfig_name_" + id;
        }
        else if (type == TableType.SystemConfig)
        {
            itemName = "SystemConfig_name_" + id;
        }
        else if (type == TableType.MagicContainerConfig)
        {
            itemName = "MagicContainerConfig_name_" + id;
        }
        else if (type == TableType.LoadTextConfig)
        {
            itemName = "LoadTextConfig_tltle_" + id;
        }
        else if (type == TableType.SystemMailConfig)
        {
            itemName = "SystemMailConfig_title_" + id;
        }
        else
            RENMERIODebuger.LogError(type + "，这个表不存在！");
        return itemName;
    }
    /// <summary>
    /// Returns a new two-element array for the stage type, with fetched text at index 0 and index
    /// 1; type 2 gives B1531 and B1532. Each call allocates a fresh array, so a caller can modify
    /// its copy without affecting later calls.
    /// </summary>
    public static string[] WinConditions(int stageType)
    {
        string[] strs = new string[2];
        if (stageType == 0)
        {
            strs[0] = LanguageConfig.Get("B1527");
            strs[1] = LanguageConfig.Get("B1528");
        }
        else if (stageType == 1)
        {
            strs[0] = LanguageConfig.Get("B1529");
            strs[1] = LanguageConfig.Get("B1530");
        }
        else if (stageType == 2)
        {
            strs[0] = LanguageConfig.Get("B1531");
            strs[1] = LanguageConfig.Get("B1532");
        }
        else if (stageType == 3)
        {
            strs[0] = LanguageConfig.Get("B1533");
            strs[1] = LanguageConfig.Get("B1534");
        }
        else
        {
            // Unknown stage types, including negative ones, log an error and return with both
            // elements still null. That is the default for a new string array, not empty strings.
            RENMERIODebuger.LogError("未知关卡类型");
        }
        return strs;
    }
    /// <summary>
    /// Returns a lookup key like GetNameByItemId, but with a description field segment. isInit
    /// matters only for CardConfig (desc or story) and CardCollectConfig (desc_initial_ or
    /// desc_unlockl_), and every other table ignores it. For example, (CardConfig, 7, false) gives
    /// "CardConfig_story_7".
    /// </summary>
    public static string GetDescByItemId(TableType type, int id, bool isInit = true)
    {
        string itemdesc = string.Empty;
        if (type == TableType.CardConfig)
        {
            if (isInit)
                itemdesc = "CardConfig_desc_" + id;
            else
                itemdesc = "CardConfig_story_" + id;
        }
        else if (type == TableType.CardSkinConfig)
        {
            itemdesc = "CardSkinConfig_desc_" + id;
        }
        else if (type == TableType.BattleExpansionConfig)
        {
            itemdesc = "BattleExpansionConfig_desc_" + id;
        }
        else if (type == TableType.PedestalConfig)
        {
            itemdesc = "PedestalConfig_desc_" + id;
        }
        else if (type == TableType.CardBackConfig)
        {
            itemdesc = "CardBackConfig_name_" + id;
        }
        else if (type == TableType.AvatarConfig)
        {
            itemdesc = "AvatarConfig_desc_" + id;
        }
        else if (type == TableType.AvatarBorderConfig)
        {
            itemdesc = "AvatarBorderConfig_desc_" + id;
        }
        else if (type == TableType.SummonerFigureConfig)
        {
            itemdesc = "SummonerFigureConfig_desc_" + id;
        }
        else if (type == TableType.PackageConfig)
        {
            itemdesc = "PackageConfig_desc_" + id;
        }
        else if (type == TableType.CardDeckConfig)
        {
            itemdesc = "CardDeckConfig_desc_" + id;
        }
        else if (type == TableType.ItemConfig)
        {
            itemdesc = "ItemConfig_desc_" + id;
        }
        else if (type == TableType.ArenaConfig)
        {
            itemdesc = "ArenaConfig_desc_" + id;
        }
        else if (type == TableType.CupConfig)
        {
            itemdesc = "CupConfig_CupConditions_" + id;
        }
        else if (type == TableType.CardCollectEditionConfig)
        {
            itemdesc = "CardCollectEditionConfig_name_" + id;
        }
        else if (type == TableType.CardCollectConfig)
        {
            if (isInit)
                itemdesc = "CardCollectConfig_desc_initial_" + id;
            else
                itemdesc = "CardCollectConfig_desc_unlockl_" + id;
        }
        else if (type == TableType.BattleStageConfig)
        {
            itemdesc = "BattleStageConfig_desc_" + id;
        }
        else if (type == TableType.BattleConfig)
        {
            itemdesc = "BattleConfig_desc_" + id;
        }
        else if (type == TableType.TaskConfig)
        {
            itemdesc = "TaskConfig_desc_" + id;
        }
        else if (type == TableType.DialogConfig)
        {
            itemdesc = "DialogConfig_content_" + id;
        }
        else if (type == TableType.GuideConfig)
        {
            // GuideConfig takes its text from the GuideParam8 field rather than a desc field:
            // (GuideConfig, 3) gives "GuideConfig_GuideParam8_3".
            itemdesc = "GuideConfig_GuideParam8_" + id;
        }
        else if (type == TableType.ActivityConfig)
        {
            itemdesc = "ActivityConfig_desc_" + id;
        }
        else if (type == TableType.ActivityTaskConfig)
        {
            itemdesc = "ActivityTaskConfig_desc_" + id;
        }
        else if (type == TableType.MagicContainerConfig)
        {
            itemdesc = "MagicContainerConfig_desc_" + id;
        }
        else if (type == TableType.SkillConfig)
        {
            itemdesc = "SkillConfig_desc_" + id;
        }
        else if (type == TableType.LoadTextConfig)
        {
            itemdesc = "LoadTextConfig_text_" + id;
        }
        else if (type == TableType.LightsConfig)
        {
            itemdesc = "LightsConfig_name_" + id;
        }
        else if (type == TableType.DailySignConfig)
        {
            // This key has no field segment: id 5 gives "DailySignConfig_5".
            itemdesc = "DailySignConfig_" + id;
        }
        else if (type == TableType.TimeTreasureConfig)
        {
            // string.Format produces the same shape as the concatenations: id 4 gives
            // "TimeTreasureConfig_name_4".
            itemdesc = string.Format("TimeTreasureConfig_name_{0}", id);
        }
        else if (type == TableType.SystemMailConfig)
        {
            itemdesc = "SystemMailConfig_desc_" + id;
        }
        else
            RENMERIODebuger.LogError(type + "，这个表不存在！");
        // Unsupported tables log an error and return an empty string, as GetNameByItemId does.
        return itemdesc;
    }
    /// <summary>
    /// Unlike the key builders above, this method and the next two fetch the text directly; id 12
    /// reads the key "PoltConfig_text_12".
    /// </summary>
    public static string GetPoltText(int id)
    {
        return LanguageConfig.Get("PoltConfig_text_" + id);
    }
    /// <summary>
    /// The title comes from the arg1 field of the same id, so the text and title for id 12 use
    /// PoltConfig_text_12 and PoltConfig_arg1_12.
    /// </summary>
    public static string GetPoltTitle(int id)
    {
        return LanguageConfig.Get("PoltConfig_arg1_" + id);
    }
    /// <summary>
    /// Fetches BattleFaceConfig_Text_ followed by the id; id 3 reads BattleFaceConfig_Text_3.
    /// </summary>
    public static string GetBattleFaceText(int id)
    {
        return LanguageConfig.Get("BattleFaceConfig_Text_" + id);
    }
    /// <summary>
    /// Only topupConfig is supported. The price is stored as localized text, so it can differ per
    /// language. The text is parsed with the invariant culture, so "6.5" parses as 6.5 whatever the
    /// device culture is. If parsing fails, or the table is not
    /// supported, the result is 0. An error is logged only for an unsupported table, not for a bad
    /// number.
    /// </summary>
    public static float GetPriceById(TableType type, int id)
    {
        // Starts at 0 so that the unsupported-table branch returns 0. On the supported branch
        // TryParse overwrites it, and sets it to 0 when parsing fails.
        float itemPrice = 0;
        if (type == TableType.topupConfig)
        {
            // The key is topupConfig_topup_price_ plus the id. Float plus AllowThousands accepts
            // signs, a decimal point, exponents, surrounding spaces and comma group separators. So
            // "1,280.50" gives 1280.5 and "1e3" gives 1000, but a currency symbol, as in "$6",
            // makes parsing fail and leaves 0.
            float.TryParse(LanguageConfig.Get(string.Format("topupConfig_topup_price_{0}", id)), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out itemPrice);
        }
        else
            RENMERIODebuger.LogError(type + "，这个表不存在！");
        return itemPrice;
    }

    /// <summary>
    /// A golryType of 0 becomes 1 before the key is built, so (type 0, title id 42) and (type 1,
    /// title id 42) both read "GloryTitleConfig_name_1_42". Other values, including negative ones,
    /// are used unchanged.
    /// </summary>
    public static string GetGloryTitleByLanguage(GloryTitleConfig.glorytitle _glorytitle, int golryType)
    {
        string _str = string.Empty;
        if (golryType == 0)
            golryType = 1;
        _str = LanguageConfig.Get(string.Format("GloryTitleConfig_name_{0}_{1}", golryType, _glorytitle.id));
        return _str;
    }
    /// <summary>
    /// Rules 1 to 3 read B1351, B1353 and B1380, rule 4 returns a literal written in the source,
    /// and other ids give an empty string. ExplainRuleContent has no case 4, so rule 4 gets a title
    /// with empty content.
    /// </summary>
    public static string ExplainRuleTitle(int ruleId)
    {
        string title = string.Empty;
        switch (ruleId)
        {
            case 1:
                title = LanguageConfig.Get("B1351");
                break;
            case 2:
                title = LanguageConfig.Get("B1353");
                break;
            case 3:
                title = LanguageConfig.Get("B1380");
                break;
            case 4:
                title = "规则4";
                break;
        }
        return title;
    }
    /// <summary>
    /// Content keys B1352, B1354 and B1381 pair with the title keys for rules 1 to 3. Every other
    /// id, including 4, returns an empty string.
    /// </summary>
    public static string ExplainRuleContent(int ruleId)
    {
        string content = string.Empty;
        switch (ruleId)
        {
            case 1:
                content = LanguageConfig.Get("B1352");
                break;
            case 2:
                content = LanguageConfig.Get("B1354");
                break;
            case 3:
                content = LanguageConfig.Get("B1381");
                break;
        }
        return content;
    }
    /// <summary>
    /// Store rules 1 and 2 share keys with CardGroundingTitle, rule 3 adds B1489, and rule 4
    /// returns a source literal. Other ids give an empty string.
    /// </summary>
    public static string StoreRuleTitle(int ruleId)
    {
        string title = string.Empty;
        switch (ruleId)
        {
            case 1:
                title = LanguageConfig.Get("B1487");
                break;
            case 2:
                title = LanguageConfig.Get("B1488");
                break;
            case 3:
                title = LanguageConfig.Get("B1489");
                break;
            case 4:
                title = "规则4";
                break;
        }

        return title;
    }
    /// <summary>
    /// Content for the same rule ids: B1490 to B1492 for 1 to 3, the literal for 4, and an empty
    /// string otherwise. Rules 1 and 2 match CardGroundingContent.
    /// </summary>
    public static string StoreRuleConent(int ruleId)
    {
        string title = string.Empty;
        switch (ruleId)
        {
            case 1:
                title = LanguageConfig.Get("B1490");
                break;
            case 2:
                title = LanguageConfig.Get("B1491");
                break;
            case 3:
                title = LanguageConfig.Get("B1492");
                break;
            case 4:
                title = "规则4";
                break;

        }


        return title;
    }
    /// <summary>
    /// Indexes 1 to 6 map to A-series keys that are not in index order: 1 reads A1552, 2 reads
    /// A1558 and 6 reads A1553. Other indexes return an empty string.
    /// </summary>
    public static string GetCardExplain(int index)
    {
        string cardTitle = string.Empty;
        switch (index)
        {
            case 1:
                cardTitle = LanguageConfig.Get("A1552");
                break;
            case 2:
                cardTitle = LanguageConfig.Get("A1558");
                break;
            case 3:
                cardTitle = LanguageConfig.Get("A1556");
                break;
            case 4:
                cardTitle = LanguageConfig.Get("A1557");
                break;
            case 5:
                cardTitle = LanguageConfig.Get("A1554");
                break;
            case 6:
                cardTitle = LanguageConfig.Get("A1553");
                break;
        }

        return cardTitle;
    }
    /// <summary>
    /// From here on, each field is set by one call to LanguageConfig.Get when the static field
    /// initializers run, in textual order. With no static constructor, they run no later than the
    /// first read of any static field of TextUtil. Each value then stays fixed: a later language
    /// change does not update these fields unless code reassigns them. If any Get call throws
    /// during initialization, the runtime wraps the exception in TypeInitializationException, and
    /// every later use of the type fails as well.
    /// </summary>
    public static string PromotionValue = LanguageConfig.Get("A1586");
    /// <summary>
    /// SocketError, GetBattleRecordError and SokectException all read B1346, so they show the same
    /// text. Reassigning one of these fields does not change the others.
    /// </summary>
    public static string SocketError = LanguageConfig.Get("B1346");
    public static string NeedRestartClientTxt = LanguageConfig.Get("A1475");
    public static string HotUpdateTxt = LanguageConfig.Get("B1501");
    public static string SystemLockRankTip = LanguageConfig.Get("B1400");
    public static string NeedUpdateClient = LanguageConfig.Get("B1358");
    /// <summary>
    /// GoTo and Go, further down, both read B1031.
    /// </summary>
    public static string GoTo = LanguageConfig.Get("B1031");
    /// <summary>
    /// Both server-closed fields read B1269, so the battle-server message is the same text as the
    /// general one.
    /// </summary>
    public static string CloseServer = LanguageConfig.Get("B1269");
    public static string CloseBattleServer = LanguageConfig.Get("B1269");
    public static string GetBattleRecordError = LanguageConfig.Get("B1346");
    /// <summary>
    /// Dollar and Moneys, further down, both read B1306.
    /// </summary>
    public static string Dollar = LanguageConfig.Get("B1306");
    public static string XianShouHuanKa = LanguageConfig.Get("B1001");
    public static string HouShouHuanKa = LanguageConfig.Get("B1002");
    public static string Second = LanguageConfig.Get("B1003");
    public static string StepZero = LanguageConfig.Get("B1004");
    public static string StepOne = LanguageConfig.Get("B1005");
    public static string StepTwo = LanguageConfig.Get("B1006");
    public static string MessagePanelTipLeastChar = LanguageConfig.Get("B1007");
    public static string NONSUPPORT_MONEY_TYPE = LanguageConfig.Get("B1008");
    public static string MessagePanelTipExcessLength = LanguageConfig.Get("B1009");
    /// <summary>
    /// B1010 is also read by TeamINVALID_NAME, TeamNILL_NAME and TeamSPECIAL_NAME further down, so
    /// they share this text.
    /// </summary>
    public static string MessagePanelTipIllegalChar = LanguageConfig.Get("B1010");
    public static string RoleChoicesUILeastChar = LanguageConfig.Get("B1011");
    public static string RoleChoicesUIExcessLength = LanguageConfig.Get("B1012");
    public static string RoleChoicesUIIllegalChar = LanguageConfig.Get("B1013");
    public static string Login = LanguageConfig.Get("B1014");
    public static string OK = LanguageConfig.Get("B1015");
    public static string Cancel = LanguageConfig.Get("B1016");
    public static string Retry = LanguageConfig.Get("B1017");
    public static string Exit = LanguageConfig.Get("B1018");
    public static string GiveUp = LanguageConfig.Get("B1019");
    public static string Get = LanguageConfig.Get("B1020");
    public static string ReLoginTip = LanguageConfig.Get("B1021");
    public static string NetWorkCheckTip = LanguageConfig.Get("B1022");
    public static string ReConnectTip = LanguageConfig.Get("B1023");
    public static string OnBattleEndReward = LanguageConfig.Get("B1024");
    public static string VersionUpdateTxt1 = LanguageConfig.Get("B1025");
    public static string DownloadVersionTxtError = LanguageConfig.Get("B1026");
    public static string DownloadResourceError = LanguageConfig.Get("B1027");
    public static string LoginAccesstokenError = LanguageConfig.Get("B1028");
    public static string LoginOkError = LanguageConfig.Get("B1029");
    public static string LoginOvertimeError = LanguageConfig.Get("B1030");
    public static string Go = LanguageConfig.Get("B1031");
    public static string GetReward = LanguageConfig.Get("B1032");
    public static string AllowGet = LanguageConfig.Get("B1033");
    public static string AlreadyGetReward = LanguageConfig.Get("B1034");
    public static string UnGo = LanguageConfig.Get("B1401");
    public static string CardEdit = LanguageConfig.Get("B1035");
    public static string CardSkinDefaultName = LanguageConfig.Get("B1036");
    public static string CardGroupConfirmDel = LanguageConfig.Get("B1037");
    public static string Use = LanguageConfig.Get("B1038");
    public static string AlreadyUse = LanguageConfig.Get("B1039");
    public static string NewCardGroup = LanguageConfig.Get("B1040");
    public static string MyCardGroup = LanguageConfig.Get("B1041");
    public static string CostAttackLimit = LanguageConfig.Get("B1042");
    public static string CostMoveLimit = LanguageConfig.Get("B1043");
    public static string CostEnergeLimit = LanguageConfig.Get("B1044");
    public static string TakeSkillInCD = LanguageConfig.Get("B1045");
    public static string StageUnlockLv = LanguageConfig.Get("B1046");
    public static string StageUnOpened = LanguageConfig.Get("B1047");
    public static string StageUnlock = LanguageConfig.Get("B1048");
    public static string StageSchedule = LanguageConfig.Get("B1049");
    public static string StagePassed = LanguageConfig.Get("B1050");
    public static string StageLevel = LanguageConfig.Get("B1051");
    public static string StagePassPre = LanguageConfig.Get("B1052");
    public static string StageName = LanguageConfig.Get("B1053");
    public static string StageStartReward = LanguageConfig.Get("B1615");

    public static string Unlock = LanguageConfig.Get("B1054");
    public static string isUse = LanguageConfig.Get("B1055");
    public static string goldBuy = LanguageConfig.Get("B1056");
    public static string diamondBuy = LanguageConfig.Get("B1057");
    public static string ticketBuy = LanguageConfig.Get("B1058");
    public static string goldNotEnough = LanguageConfig.Get("B1059");
    public static string diamondNotEnough = LanguageConfig.Get("B1060");
    public static string ticketNotEnough = LanguageConfig.Get("B1061");
    public static string NoEnoughEnerge = LanguageConfig.Get("B1062");
    public static string NoTarget = LanguageConfig.Get("B1063");
    public static string SelectTarget = LanguageConfig.Get("B1064");
    public static string SelectCardGroup = LanguageConfig.Get("B1065");
    public static string GetFailAnnoucement = LanguageConfig.Get("B1066");
    public static string ClickTarget = LanguageConfig.Get("B1067");
    public static string RewardDetail = LanguageConfig.Get("B1068");
    public static string ProbabilityDetail = LanguageConfig.Get("B1069");
    public static string TournamentUI = LanguageConfig.Get("B1070");
    public static string TournamentAward = LanguageConfig.Get("A1541");
    public static string PersonnalDataUI = LanguageConfig.Get("B1071");
    /// <summary>
    /// ShopUI and ShopInUI both read B1072.
    /// </summary>
    public static string ShopUI = LanguageConfig.Get("B1072");
    public static string ShopInUI = LanguageConfig.Get("B1072");
    public static string EmailUI = LanguageConfig.Get("B1073");
    public static string ExchangeLimit = LanguageConfig.Get("B1512");
    public static string StageUI2 = LanguageConfig.Get("B1074");

    public static string TrialUI = LanguageConfig.Get("A1440");
    public static string RiddleUI = LanguageConfig.Get("A1549");

    /// <summary>
    /// StageUI reads B1344 while StageUI2 reads B1074, and the two fields are independent of each
    /// other.
    /// </summary>
    public static string StageUI = LanguageConfig.Get("B1344");
    public static string FigureChangUI = LanguageConfig.Get("B1075");
    public static string PropUI = LanguageConfig.Get("B1076");
    public static string TaskUI = LanguageConfig.Get("B1077");
    public static string CouponUI = LanguageConfig.Get("B1078");
    public static string SetUI = LanguageConfig.Get("B1079");
    public static string CardTopicUI = LanguageConfig.Get("B1080");
    public static string CardModelDisplayUI = LanguageConfig.Get("B1081");
    public static string PersonalStoreUI = LanguageConfig.Get("B1082");
    public static string OtherStoresUI = LanguageConfig.Get("B1083");
    public static string MyStoresUI = LanguageConfig.Get("B1084");
    public static string HistorySeansonUI = LanguageConfig.Get("B1085");
    public static string AchievementUI = LanguageConfig.Get("B1086");
    public static string RankUI = LanguageConfig.Get("B1087");
    public static string CardEntranceUI = LanguageConfig.Get("A1515");
    public static string Activity = LanguageConfig.Get("B1088");
    public static string DailyActivityAllowGet = LanguageConfig.Get("B1089");
    public static string WeekActivityAllowGet = LanguageConfig.Get("B1090");
    public static string ExchangeDes = LanguageConfig.Get("B1535");
    public static string ActivityOnlineTps = LanguageConfig.Get("A1530");
    public static string buyFail = LanguageConfig.Get("B1091");
    public static string repeatName = LanguageConfig.Get("B1092");
    public static string changeFail = LanguageConfig.Get("B1093");
    public static string PaySucess = LanguageConfig.Get("B1094");
    public static string PayFail = LanguageConfig.Get("B1095");
    public static string QualityChange = LanguageConfig.Get("B1096");
    public static string Buy = LanguageConfig.Get("B1097");
    public static string HasAlready = LanguageConfig.Get("B1098");
    public static string PiLaoCardDesc = LanguageConfig.Get("B1099");
    public static string NoMail_Recieve = LanguageConfig.Get("B1100");
    public static string NoMail_Delete = LanguageConfig.Get("B1101");
    public static string Select_Mail = LanguageConfig.Get("B1102");
    public static string No_Mail = LanguageConfig.Get("B1103");
    public static string GetCardShopFail = LanguageConfig.Get("B1104");
    public static string SuccessinRenewal = LanguageConfig.Get("B1105");
    public static string FailinRenewal = LanguageConfig.Get("B1106");
    public static string SuccessCreateShop = LanguageConfig.Get("B1107");
    public static string FailCreateShop = LanguageConfig.Get("B1108");
    public static string SuccesChangeShop = LanguageConfig.Get("B1109");
    public static string FailChangeShop = LanguageConfig.Get("B1010");
    public static string SuccessBuyCard = LanguageConfig.Get("B1110");
    public static string SuccessRemoveCard = LanguageConfig.Get("B1111");
    public static string FailRemoveCard = LanguageConfig.Get("B1112");
    public static string CardAlreadSale = LanguageConfig.Get("B1113");
    public static string SuccessGroundingCard = LanguageConfig.Get("B1114");
    public static string FailGroundingCard = LanguageConfig.Get("B1115");
    public static string FailOpenCardShop = LanguageConfig.Get("B1116");
    public static string OverdueStore = LanguageConfig.Get("B1117");
    public static string OverdueStore2 = LanguageConfig.Get("A1291");
    public static string OverdueStore3 = LanguageConfig.Get("A1249");
    public static string SuccessSpecialCard = LanguageConfig.Get("B1118");
    public static string FailSpecialCard = LanguageConfig.Get("B1119");
    public static string SuccessChangePrice = LanguageConfig.Get("B1120");
    public static string Search_No_Result = LanguageConfig.Get("B1121");
    public static string FailChangePrice = LanguageConfig.Get("B1122");
    public static string TipStoreSeacrh = LanguageConfig.Get("B1330");
    public static string StoreNameShort = LanguageConfig.Get("B1124");
    public static string CreateStoreTip = LanguageConfig.Get("B1125");
    public static string StoreNameLong = LanguageConfig.Get("B1126");
    public static string IsNunber = LanguageConfig.Get("B1127");
    public static string cardMinPrice = LanguageConfig.Get("B1128");
    public static string cardMaxPrice = LanguageConfig.Get("B1129");
    public static string cardOnSelf = LanguageConfig.Get("B1130");
    public static string CardIsJoinGroup = LanguageConfig.Get("B1131");
    public static string CardMaxLevel = LanguageConfig.Get("B1132");
    public static string CardGrade = LanguageConfig.Get("B1133");
    public static string CardTrade = LanguageConfig.Get("B1134");
    public static string Volume_Cost_Tick_Tip = LanguageConfig.Get("B1135");
    public static string Volume_Cost_Tick_Renew_Tip = LanguageConfig.Get("B1136");
    public static string LowerFrame = LanguageConfig.Get("B1137");
    public static string CardNotExist = LanguageConfig.Get("B1138");
    public static string Desc_ZiYuanZhanLing = LanguageConfig.Get("B1139");
    public static string Desc_KaDianZhanLing = LanguageConfig.Get("B1140");
    public static string InGrid = LanguageConfig.Get("B1141");
    public static string SelectFaceLimit = LanguageConfig.Get("B1142");
    public static string PreBattleCard = LanguageConfig.Get("B1143");
    public static string AutoAttack = LanguageConfig.Get("B1144");
    public static string CancleAutoAttack = LanguageConfig.Get("B1145");
    public static string Shop_Cost_Ticket = LanguageConfig.Get("B1146");
    public static string Player_Id = LanguageConfig.Get("A1386");
    public static string Cancel_Attention = LanguageConfig.Get("A1268");
    public static string AttentionTip = LanguageConfig.Get("A1322");
    public static string Card_Color_Limit = LanguageConfig.Get("B1150");
    public static string Card_Count_Limit = LanguageConfig.Get("B1151");
    public static string Card_Used_Limit = LanguageConfig.Get("B1152");
    public static string Card_Group_Full = LanguageConfig.Get("B1153");
    public static string Card_Group_Save_Sucess = LanguageConfig.Get("B1154");
    public static string Card_Group_Save_Tip = LanguageConfig.Get("B1155");
    public static string Card_Break_Sucess = LanguageConfig.Get("B1156");
    public static string Card_Group_Put_In = LanguageConfig.Get("B1157");
    public static string Card_Group_Taske_Out = LanguageConfig.Get("B1158");
    public static string Card_Color_Limit_Tip = LanguageConfig.Get("B1159");
    public static string Card_Count_Limit_Tip = LanguageConfig.Get("B1160");
    public static string Card_Used_Limit_Tip = LanguageConfig.Get("B1161");
    public static string Card_Max_Level = LanguageConfig.Get("B1162");
    public static string Card_Datas_Empty = LanguageConfig.Get("B1163");
    public static string Card_Select_Empty = LanguageConfig.Get("B1164");
    public static string Card_Edit_Sucess = LanguageConfig.Get("B1165");
    public static string Card_Replace_Sucess = LanguageConfig.Get("B1166");
    public static string Card_Remove = LanguageConfig.Get("B1167");
    public static string Card_Cancel_Remove = LanguageConfig.Get("B1168");
    /// <summary>
    /// Card_Repeat and Card_Other_Error are string literals in the source, not fetched text, so
    /// they read the same in every language.
    /// </summary>
    public static string Card_Repeat = "卡牌重复";
    public static string Card_Other_Error = "卡牌异常";
    /// <summary>
    /// Card_Fight_Label is the bare template "{0}". Formatting it gives that value's text alone:
    /// string.Format(Card_Fight_Label, 1500) gives "1500".
    /// </summary>
    public static string Card_Fight_Label = "{0}";
    public static string Card_Upgrade_Limit = LanguageConfig.Get("A1427");
    public static string Card_Upgrade_Item_Not_Enough = LanguageConfig.Get("B1432");
    public static string Card_Skill_Unlock_Lv = LanguageConfig.Get("B1433");
    public static string Card_Edit_Close_Tip = LanguageConfig.Get("B1579");
    public static string Arena_Entry = LanguageConfig.Get("B1189");
    public static string Arena_Rule = LanguageConfig.Get("B1190");
    public static string Arena_Choice_Source_Card_Empty = LanguageConfig.Get("B1191");
    public static string Arena_Choice_Source_Card = LanguageConfig.Get("B1192");
    public static string Arena_Choice_To_Card = LanguageConfig.Get("B1193");
    public static string Arena_Give_Up_Change_Card = LanguageConfig.Get("B1194");
    /// <summary>
    /// Arena_Award_Desc and Arena_Cur_Award both read B1195.
    /// </summary>
    public static string Arena_Award_Desc = LanguageConfig.Get("B1195");
    public static string Arena_Cur_Award = LanguageConfig.Get("B1195");
    public static string Arena_Cost_Tick_Tip = LanguageConfig.Get("B1196");
    public static string Arena_Give_Up_Tip = LanguageConfig.Get("B1197");
    /// <summary>
    /// Arena_Start_Tip reads B1359, outside the B1189 to B1201 run that the other Arena_ fields
    /// use.
    /// </summary>
    public static string Arena_Start_Tip = LanguageConfig.Get("B1359");
    public static string Arena_End_Tip = LanguageConfig.Get("B1198");
    public static string Arena_Change_Card_Sucess = LanguageConfig.Get("B1199");
    public static string Arena_Choice_Color = LanguageConfig.Get("B1200");
    public static string Arena_Choice_Card = LanguageConfig.Get("B1201");
    public static string Feedback_Content = LanguageConfig.Get("B1606");
    public static string FriendAttentionSucess = LanguageConfig.Get("B1360");
    public static string FriendInputNull = LanguageConfig.Get("A1321");
    public static string FriendLoginTime = LanguageConfig.Get("B1361");
    public static string BuyResNotEnough = LanguageConfig.Get("B1211");
    public static string AchievementRewardPoint = LanguageConfig.Get("B1212");
    public static string Ownedserver = LanguageConfig.Get("B1213");
    public static string Recommendationsever = LanguageConfig.Get("B1214");
    public static string Allserver = LanguageConfig.Get("B1215");
    public static string TriggerTxt = LanguageConfig.Get("B1245");
    public static string BeRepeatLogin = LanguageConfig.Get("B1264");
    public static string Friend_GuanZhuFriendsEmpty = LanguageConfig.Get("B1265");
    public static string Friend_MoShengRenFriendsEmpty = LanguageConfig.Get("B1266");
    public static string Friend_FriendsEmpty = LanguageConfig.Get("B1267");
    public static string Chat_Follow_Max = LanguageConfig.Get("B1268");
    public static string LoginSyncMessage_NotFinished = LanguageConfig.Get("B1290");
    public static string Award_Gold = LanguageConfig.Get("B1291");
    public static string Award_Exp = LanguageConfig.Get("B1317");
    public static string Award_Glory = LanguageConfig.Get("B1292");
    /// <summary>
    /// Friend_Match through Friend_On_line are the strings GetStateTxt returns, and they read B1293
    /// to B1300 in field order.
    /// </summary>
    public static string Friend_Match = LanguageConfig.Get("B1293");
    public static string Friend_Athletics = LanguageConfig.Get("B1294");
    public static string Friend_Entertainment = LanguageConfig.Get("B1295");
    public static string Friend_InGaming = LanguageConfig.Get("B1296");
    public static string Friend_InMatching = LanguageConfig.Get("B1297");
    public static string Friend_On_line_free = LanguageConfig.Get("B1298");
    public static string Friend_Off_line = LanguageConfig.Get("B1299");
    public static string Friend_On_line = LanguageConfig.Get("B1300");
    public static string Minutes = LanguageConfig.Get("B1301");
    public static string Hours = LanguageConfig.Get("B1302");
    public static string Days = LanguageConfig.Get("B1304");
    public static string Months = LanguageConfig.Get("B1303");
    public static string Years = LanguageConfig.Get("B1305");
    public static string Moneys = LanguageConfig.Get("B1306");
    public static string CreateStore = LanguageConfig.Get("B1307");
    public static string NewStore = LanguageConfig.Get("B1308");
    public static string EditStore = LanguageConfig.Get("B1309");
    public static string Get_DailyActiveReward = LanguageConfig.Get("B1310");
    public static string Get_WeekActiveReward = LanguageConfig.Get("B1311");
    /// <summary>
    /// Descript reads A1530, the same key as ActivityOnlineTps above.
    /// </summary>
    public static string Descript = LanguageConfig.Get("A1530");
    public static string InteralProtect_Close = LanguageConfig.Get("B1312");
    public static string InteralProtect_Open = LanguageConfig.Get("B1313");
    public static string Fillup = LanguageConfig.Get("B1314");
    public static string FillupStar = LanguageConfig.Get("B1315");
    public static string NO_CardGroup_Current = LanguageConfig.Get("B1316");




    /// <summary>
    /// Hoursago, Daysago and Minutesago put "{0}" before the fetched suffix, which makes each one a
    /// template: string.Format(Hoursago, 3) gives "3" followed by the A1223 text. string.Format
    /// also parses any brace in the fetched text, and an unmatched brace makes it throw
    /// FormatException.
    /// </summary>
    public static string Hoursago = "{0}" + LanguageConfig.Get("A1223");
    public static string Daysago = "{0}" + LanguageConfig.Get("A1217");
    public static string Minutesago = "{0}" + LanguageConfig.Get("A1222");
    public static string Myself = LanguageConfig.Get("A1218");
    public static string TitlePureText = LanguageConfig.Get("A1219");
    public static string TitleCardsGroup = LanguageConfig.Get("A1220");
    public static string TitleStoreInfo = LanguageConfig.Get("A1221");
    public static string CardAlreadyGrounding = LanguageConfig.Get("A1246");
    public static string CardNotGrounding = LanguageConfig.Get("A1245");

    public static string ShopDateFormart = LanguageConfig.Get("A1247");
    public static string StoreBeoverTip = LanguageConfig.Get("A1249");
    public static string StoreClostTip = LanguageConfig.Get("A1250");
    public static string StoreBeoverNoBuy = LanguageConfig.Get("A1251");
    public static string IsBuyCard = LanguageConfig.Get("A1252");
    public static string IsExitGame = LanguageConfig.Get("A1253");
    public static string StoreNoExsitCard = LanguageConfig.Get("A1254");
    public static string WeiXiaZai = LanguageConfig.Get("A1263");
    public static string XiaZaiZhong = LanguageConfig.Get("A1264");
    public static string YiXiaZai = LanguageConfig.Get("A1265");
    public static string IsDiscounting = LanguageConfig.Get("A1255");
    /// <summary>
    /// UpGradeSuccess and UpgradeSuccess, further down, both read A1262. C# names are
    /// case-sensitive, so these are two separate fields.
    /// </summary>
    public static string UpGradeSuccess = LanguageConfig.Get("A1262");
    public static string StoreOverCardTip = LanguageConfig.Get("A1267");
    public static string SystemLockTip = LanguageConfig.Get("A1276");
    public static string DelectDynamic = LanguageConfig.Get("A1275");
    public static string AchievementDynamic = LanguageConfig.Get("B1429");
    public static string LevelDynamic = LanguageConfig.Get("B1430");
    public static string TournamentDynamic = LanguageConfig.Get("B1431");

    public static string DynamicRedNewTips = LanguageConfig.Get("A1460");
    public static string One_Month_Ago = LanguageConfig.Get("A1517");
    /// <summary>
    /// The DT_ labels read A1463 to A1467 in an order that does not follow their field order, and
    /// DT_Achievement reuses AchievementUI's key B1086.
    /// </summary>
    public static string DT_ALL = LanguageConfig.Get("A1463");
    public static string DT_CardGroup = LanguageConfig.Get("A1465");
    public static string DT_TradeData = LanguageConfig.Get("A1466");
    public static string DT_BattleRecord = LanguageConfig.Get("A1464");
    public static string DT_Achievement = LanguageConfig.Get("B1086");
    public static string DT_PureText = LanguageConfig.Get("A1467");

    public static string DelectAllEmails = LanguageConfig.Get("A1277");
    public static string IsTryAgain = LanguageConfig.Get("A1278");
    public static string FailLingqu = LanguageConfig.Get("A1279");
    public static string MinUpdateDynamic = LanguageConfig.Get("A1280");
    public static string DeleteDynamic = LanguageConfig.Get("A1281");
    public static string SuccesCommont = LanguageConfig.Get("A1282");
    public static string DeleteFail = LanguageConfig.Get("A1283");
    public static string DeleteSuccess = LanguageConfig.Get("A1284");
    public static string UseFail = LanguageConfig.Get("A1285");
    public static string SaleFail = LanguageConfig.Get("A1286");
    public static string AwardFail = LanguageConfig.Get("A1287");
    public static string NoSupportMoneyType = LanguageConfig.Get("A1288");
    public static string NotFunciton = LanguageConfig.Get("A1300");
    public static string BreakCardsTip = LanguageConfig.Get("A1303");
    /// <summary>
    /// I2LanguagTip and I2LanguageTip2 both read A1304.
    /// </summary>
    public static string I2LanguagTip = LanguageConfig.Get("A1304");
    public static string I2LanguageTip2 = LanguageConfig.Get("A1304");

    public static string RedeemCodeUserdTip = LanguageConfig.Get("A1324");
    public static string RedeemCodeErrorTip = LanguageConfig.Get("A1325");
    public static string RedeemCodeLimitTip = LanguageConfig.Get("A1326");
    public static string RedeemCodeinvalidTip = LanguageConfig.Get("A1327");
    public static string ChangSuccessTip = LanguageConfig.Get("B1345");
    public static string SokectException = LanguageConfig.Get("B1346");
    public static string continuousChange = LanguageConfig.Get("A1380");

    public static string ChatReport = LanguageConfig.Get("B1355");
    public static string ReportSucess = LanguageConfig.Get("B1356");
    public static string StoreRenewTip = LanguageConfig.Get("A1379");
    public static string Next = LanguageConfig.Get("A1531");
    public static string Finish = LanguageConfig.Get("A1121");
    public static string LookDesc = LanguageConfig.Get("B1362");
    public static string AlreadyOwned = LanguageConfig.Get("A1186");
    public static string BuyFilterDesc = LanguageConfig.Get("B1363");
    public static string HudBattleTip = LanguageConfig.Get("B1364");
    public static string SuccesssBreakCard = LanguageConfig.Get("B1365");
    public static string NoCardBreak = LanguageConfig.Get("B1366");
    public static string CardDeliveryDesc = LanguageConfig.Get("B1367");
    /// <summary>
    /// BreakCardAward is the same "{0}/{1}" template that NumFormat1 uses, so
    /// string.Format(BreakCardAward, 2, 5) gives "2/5".
    /// </summary>
    public static string BreakCardAward = "{0}/{1}";

    /// <summary>
    /// MoneyNoTip reads B1146, the same key Shop_Cost_Ticket reads.
    /// </summary>
    public static string MoneyNoTip = LanguageConfig.Get("B1146");
    public static string MoneyNoTip2 = LanguageConfig.Get("B1445");
    public static string NolookTip = LanguageConfig.Get("B1382");
    public static string PutIntoCardGroup = LanguageConfig.Get("B1383");
    public static string BreakCardTip = LanguageConfig.Get("B1384");
    public static string FigureBuyFail = LanguageConfig.Get("B1385");
    public static string DisassembleDetailsTip = LanguageConfig.Get("B1386");
    public static string DissasemeleSure = LanguageConfig.Get("B1387");
    public static string MatchCardGroupTip = LanguageConfig.Get("B1434");
    public static string NoFans = LanguageConfig.Get("B1389");
    public static string NoAttention = LanguageConfig.Get("B1390");
    /// <summary>
    /// Matching reads A1088, as does BattleRecordRank further down.
    /// </summary>
    public static string Matching = LanguageConfig.Get("A1088");
    public static string LookDetails = LanguageConfig.Get("B1402");
    public static string BuyHowMany = LanguageConfig.Get("B1452");
    public static string LastVip = LanguageConfig.Get("B1536");
    public static string ActivityOver = LanguageConfig.Get("B1580");
    public static string IsCompareText = LanguageConfig.Get("B1581");
    public static string CancelCompare = LanguageConfig.Get("B1582");
    public static string InBattle = LanguageConfig.Get("B1583");
    public static string CancelStudy = LanguageConfig.Get("B1584");
    public static string StudyError = LanguageConfig.Get("B1585");
    public static string InBattleNoStudy = LanguageConfig.Get("B1586");
    public static string CardFailInGroup = LanguageConfig.Get("B1598");
    /// <summary>
    /// ShopOver, OverdueStore3 and StoreBeoverTip all read A1249.
    /// </summary>
    public static string ShopOver = LanguageConfig.Get("A1249");

    /// <summary>
    /// The season and tournament history labels share keys: HistoryMaxSeason and HistoryMaxTour
    /// read A1589, and CurrentSeason and CurrentTour read A1031.
    /// </summary>
    public static string HistoryMaxSeason = LanguageConfig.Get("A1589");
    public static string CurrentSeason = LanguageConfig.Get("A1031");
    public static string CurrentTour = LanguageConfig.Get("A1031");
    public static string HistoryMaxTour = LanguageConfig.Get("A1589");
    public static string ImpritTour = LanguageConfig.Get("A1590");
    public static string ImpritTourTip = LanguageConfig.Get("A1591");

    //组队提示
    public static string TeamSAME_NAME = LanguageConfig.Get("B1092");
    /// <summary>
    /// The team fields here reuse keys from the fields above: TeamSAME_NAME matches repeatName
    /// (B1092), and TeamDIAMOND_LIMIT and TeamTICKET_LIMIT match diamondNotEnough and
    /// ticketNotEnough (B1060 and B1061). TeamNONSUPPORT_MONEY_TYPE has its own key, B1370, rather
    /// than NONSUPPORT_MONEY_TYPE's B1008.
    /// </summary>
    public static string TeamINVALID_NAME = LanguageConfig.Get("B1010");
    public static string TeamDIAMOND_LIMIT = LanguageConfig.Get("B1060");
    public static string TeamTICKET_LIMIT = LanguageConfig.Get("B1061");
    public static string TeamNONSUPPORT_MONEY_TYPE = LanguageConfig.Get("B1370");
    public static string TeamNONE_NAME = LanguageConfig.Get("B1371");
    public static string TeamWORD_LIMITE = LanguageConfig.Get("B1372");
    public static string TeamNO_PERMISSION = LanguageConfig.Get("B1373");
    public static string TeamERROR_CHOICE = LanguageConfig.Get("B1374");
    public static string TeamWAIT_LIST = LanguageConfig.Get("B1397");
    public static string TeamFULL_PEOPLE = LanguageConfig.Get("B1376");
    public static string TeamNOT_EXIST = LanguageConfig.Get("B1377");
    public static string TeamHAVE_TEAM = LanguageConfig.Get("B1378");
    public static string TeamNUM_LIMITE = LanguageConfig.Get("B1379");
    public static string TeamUI = LanguageConfig.Get("A1164");


    //组队
    public static string OfficialShopUI = LanguageConfig.Get("A1289");
    /// <summary>
    /// MyCardUI reads B1041, the same key as MyCardGroup.
    /// </summary>
    public static string MyCardUI = LanguageConfig.Get("B1041");
    public static string TEAM_SAME_CONDITION = LanguageConfig.Get("B1391");
    public static string DEFAULT_CONTENT = LanguageConfig.Get("B1392");
    /// <summary>
    /// TeamCHANGE_SUCESS reads B1345, a key it shares with ChangSuccessTip.
    /// </summary>
    public static string TeamCHANGE_SUCESS = LanguageConfig.Get("B1345");
    public static string TeamCREATE_SUCESS = LanguageConfig.Get("B1393");
    public static string TeamDESTORY_TEAM = LanguageConfig.Get("B1394");
    public static string TeamTIME_LIMIT = LanguageConfig.Get("B1395");
    /// <summary>
    /// TeamFAIL_CONTENT reads B1013, a key it shares with RoleChoicesUIIllegalChar.
    /// </summary>
    public static string TeamFAIL_CONTENT = LanguageConfig.Get("B1013");
    public static string TeamNO_EXIST = LanguageConfig.Get("B1396");
    public static string NO_TEAM_MEMBER = LanguageConfig.Get("B1403");
    public static string YOU_NOHAVE_TEAM = LanguageConfig.Get("B1404");
    public static string TEAM_HAVE_DESTORY = LanguageConfig.Get("B1405");
    public static string TEAM_NOT_ALLOW = LanguageConfig.Get("B1406");
    public static string INVITATION_TIMES_LIMITE = LanguageConfig.Get("B1407");
    public static string TEAM_LEADER_ERROR = LanguageConfig.Get("B1408");
    public static string TEAM_NORMAL_ERROR = LanguageConfig.Get("B1409");
    public static string TEAM_OPRATE_LEAVE = LanguageConfig.Get("B1410");
    public static string TEAM_OPRATE_KICK = LanguageConfig.Get("B1411");
    public static string TEAM_OPRATE_DESTORY = LanguageConfig.Get("B1412");
    public static string TEAM_OPRATE_MOVE = LanguageConfig.Get("B1413");
    public static string TEAM_SAME_CONTENT = LanguageConfig.Get("B1414");
    public static string JOIN_TEAM = LanguageConfig.Get("B1415");
    public static string ESC_TEAM = LanguageConfig.Get("B1416");
    public static string INVITATION_TEAM = LanguageConfig.Get("B1417");
    public static string REMOVE_TEAM = LanguageConfig.Get("B1418");
    public static string ASSISTANT_CORRECT = LanguageConfig.Get("B1419");
    public static string ASSISTANT_CANCEL = LanguageConfig.Get("B1420");
    public static string LEADER_CORRECT = LanguageConfig.Get("B1421");
    public static string TEAM_INVITE_CONTENT = LanguageConfig.Get("B1422");
    public static string INVITE_CORRECT = LanguageConfig.Get("B1423");
    public static string JOIN_TEAM_SUC = LanguageConfig.Get("B1424");
    public static string CREATE_TEAM_CONTENT = LanguageConfig.Get("B1435");
    public static string TEAM_MEMBER_NOONLINE = LanguageConfig.Get("B1436");
    public static string TEAM_MEMBER_INVITE = LanguageConfig.Get("B1453");
    public static string TEAM_MEMBER_LEADER = LanguageConfig.Get("B1437");
    public static string TEAM_MEMBER_LEADER2 = LanguageConfig.Get("B1438");
    public static string TEAM_MEMBER_M = LanguageConfig.Get("B1439");
    /// <summary>
    /// TeamNILL_NAME and TeamSPECIAL_NAME both read B1010, like TeamINVALID_NAME.
    /// </summary>
    public static string TeamNILL_NAME = LanguageConfig.Get("B1010");
    public static string TeamSPECIAL_NAME = LanguageConfig.Get("B1010");

    /// <summary>
    /// ExcriseMatch reads A1176, as does BattleRecordEnterainment below.
    /// </summary>
    public static string ExcriseMatch = LanguageConfig.Get("A1176");
    /// <summary>
    /// SystemCardBuySuccess and SystemCardBuyFail reuse SuccessBuyCard's key B1110 and
    /// goldNotEnough's key B1059. OpenSystemCardModel reuses CardNotExist's key B1138.
    /// </summary>
    public static string SystemCardBuySuccess = LanguageConfig.Get("B1110");
    public static string SystemCardBuyFail = LanguageConfig.Get("B1059");
    public static string RefreshSystemShop = LanguageConfig.Get("B1425");
    public static string OpenSystemCardModel = LanguageConfig.Get("B1138");
    public static string VipTimeLastContent = LanguageConfig.Get("B1426");
    public static string VipTimeLastName = LanguageConfig.Get("B1427");
    public static string ReturnBattleStage = LanguageConfig.Get("B1440"); //返回副本选择
    public static string NextStage = LanguageConfig.Get("B1441");    //下一关
    public static string Tautology = LanguageConfig.Get("B1442"); //再战一次
    public static string DoubleContest = LanguageConfig.Get("B1443");//双倍战斗
    public static string BuySuccess = LanguageConfig.Get("B1444");


    //战报界面
    public static string BattleRecordRank = LanguageConfig.Get("A1088");
    /// <summary>
    /// The battle-record mode labels reuse match labels: BattleRecordRank, just above, reads A1088,
    /// and BattleRecordEnterainment reads A1176.
    /// </summary>
    public static string BattleRecordArean = LanguageConfig.Get("A1099");
    public static string BattleRecordEnterainment = LanguageConfig.Get("A1176");
    public static string BattleTypeSurrender = LanguageConfig.Get("B1454");
    public static string BattleTypeOffLine = LanguageConfig.Get("B1455");

    //远征界面
    public static string ExpeditionIntroduce = LanguageConfig.Get("C1001");
    /// <summary>
    /// ExpeditionFight is the bare "{0}" template rather than fetched text.
    /// </summary>
    public static string ExpeditionFight = "{0}";
    public static string ExpeditionCancel = LanguageConfig.Get("B1456");
    public static string ExpeditionChange = LanguageConfig.Get("B1457");
    public static string ExpeditionChangeMoney = LanguageConfig.Get("B1458");
    public static string ExpeditionStart = LanguageConfig.Get("B1459");
    public static string ExpeditionCardLevel = LanguageConfig.Get("B1460");
    public static string ExpeditionCardUse = LanguageConfig.Get("B1461");
    public static string ExpeditionNoReset = LanguageConfig.Get("B1462");
    public static string ExpeditionAwardReceive = LanguageConfig.Get("B1463");
    public static string ExpeditionLeftCount = LanguageConfig.Get("B1464");
    public static string ExpeditionChallageGroup = LanguageConfig.Get("B1465");
    public static string ExpeditionChallage = LanguageConfig.Get("B1466");
    public static string ExpeditionAward = LanguageConfig.Get("B1467");
    public static string ExpeditionFinish = LanguageConfig.Get("B1468");
    public static string ExpeditionCardNum = LanguageConfig.Get("B1469");
    public static string ExpeditionCardOK = LanguageConfig.Get("B1470");
    public static string ExpeditionCardFull = LanguageConfig.Get("B1471");
    public static string ExpeditionCardCancel = LanguageConfig.Get("B1472");
    public static string ExpeditionNotCount = LanguageConfig.Get("B1473");
    public static string ExpeditionSelectCard = LanguageConfig.Get("B1474");
    public static string ExpeditionCheckCard = LanguageConfig.Get("B1475");
    public static string ExpeditionRelickCard = LanguageConfig.Get("B1483");
    public static string ExpeditionCountNull = LanguageConfig.Get("B1484");

    //对比提示

    public static string CompareTipContent = LanguageConfig.Get("B1476");
    public static string CompareReq = LanguageConfig.Get("B1477");
    public static string CompareReject = LanguageConfig.Get("B1478");
    public static string CardGroupUnlockLv = LanguageConfig.Get("B1485");
    public static string ExpeRewardDetail = LanguageConfig.Get("B1503");

    public static string WeeklyGold = LanguageConfig.Get("B1513");
    /// <summary>
    /// GotoBattle and OutBattle read B1168 and B1167, the same keys as Card_Cancel_Remove and
    /// Card_Remove, so they share that text.
    /// </summary>
    public static string GotoBattle = LanguageConfig.Get("B1168");
    public static string OutBattle = LanguageConfig.Get("B1167");
    public static string RecommendFightVal = LanguageConfig.Get("B1514");

    public static string StageFightTip = LanguageConfig.Get("B1515");
    public static string UpgradeCard = LanguageConfig.Get("B1516");
    public static string StartBattle = LanguageConfig.Get("B1517");
    public static string FightVal = LanguageConfig.Get("B1518");
    /// <summary>
    /// The purchase-limit texts read B1519 to B1523, and the matching exchange-limit texts read
    /// B1599 to B1603. Each group has a general tip first, then one text per period: day, week,
    /// month and permanent.
    /// </summary>
    public static string LimitBuyTip = LanguageConfig.Get("B1519");
    public static string DayLimitBuy = LanguageConfig.Get("B1520");
    public static string WeekLimitBuy = LanguageConfig.Get("B1521");
    public static string MonthLimitBuy = LanguageConfig.Get("B1522");
    public static string PermanentLimitBuy = LanguageConfig.Get("B1523");
    public static string LimitExChangeTip = LanguageConfig.Get("B1599");
    public static string DayLimitExChange = LanguageConfig.Get("B1600");
    public static string WeekLimitExChange = LanguageConfig.Get("B1601");
    public static string MonthLimitExChange = LanguageConfig.Get("B1602");
    public static string PermanentLimitExChange = LanguageConfig.Get("B1603");
    // 战斗开始校验
    public static string StageLvStart1 = LanguageConfig.Get("B1608");
    /// <summary>
    /// StageLvStart1, above, through StageLvStart5 read consecutive keys B1608 to B1612.
    /// </summary>
    public static string StageLvStart2 = LanguageConfig.Get("B1609");
    public static string StageLvStart3 = LanguageConfig.Get("B1610");
    public static string StageLvStart4 = LanguageConfig.Get("B1611");
    public static string StageLvStart5 = LanguageConfig.Get("B1612");

    public static string NoCardBattle = LanguageConfig.Get("B1525");



    public static string CardGroupMaxLimit = LanguageConfig.Get("B1537");
    public static string CardMaxLimit = LanguageConfig.Get("B1538");

    /// <summary>
    /// NoAttack through NoPosition read B1547 to B1552 in field order.
    /// </summary>
    public static string NoAttack = LanguageConfig.Get("B1547");
    public static string NoMove = LanguageConfig.Get("B1548");
    public static string NoCommand = LanguageConfig.Get("B1549");
    public static string NoSkill = LanguageConfig.Get("B1550");
    public static string NoRightTarget = LanguageConfig.Get("B1551");
    public static string NoPosition = LanguageConfig.Get("B1552");




    public static string TimeBoxDes = LanguageConfig.Get("A1526");

    public static string ChangeCardGroupName = LanguageConfig.Get("A1527");   //修改卡组名字        
    public static string Save = LanguageConfig.Get("B1587");
    public static string CancelDiscussion = LanguageConfig.Get("B1588");
    public static string OffLine = LanguageConfig.Get("B1589"); // 离线
    public static string Time_Tormat_Min = LanguageConfig.Get("B1590"); //分钟
    public static string Time_Tormat_Second = LanguageConfig.Get("B1591"); // 秒
    public static string StartMatch = LanguageConfig.Get("B1592");
    public static string CancelMatch = LanguageConfig.Get("B1593");

    public static string IsToGoTrail = LanguageConfig.Get("B1604");
    public static string GoToTrail = LanguageConfig.Get("B1605");

    public static string ReChange = LanguageConfig.Get("A1365");
    public static string Consume = LanguageConfig.Get("B1614");

    /// <summary>
    /// SignDayFormat, SignTimeTip and ActvityTimeFormat hold fetched text only, and nothing in this
    /// class formats them.
    /// </summary>
    public static string SignDayFormat = LanguageConfig.Get("B1347");
    public static string SignTimeTip = LanguageConfig.Get("B1348");
    public static string ActvityTimeFormat = LanguageConfig.Get("B1349");
    public static string CreateStorTip = LanguageConfig.Get("B1350");

    public static string UpgradeSuccess = LanguageConfig.Get("A1262");
    public static string ExplainTitle = LanguageConfig.Get("A1123");
    public static string StoreTitle = LanguageConfig.Get("B1486");
    public static string PostIconSucess = LanguageConfig.Get("B1493");
    public static string PostIconFail = LanguageConfig.Get("B1494");
    public static string TrialRoundCount = LanguageConfig.Get("B1495");
    public static string TrialAttCount = LanguageConfig.Get("B1496");
    public static string TrialWeek = LanguageConfig.Get("B1497");
    public static string TrialBossOpen = LanguageConfig.Get("B1498");

    public static string TrialBattleRound = LanguageConfig.Get("B1506");
    public static string TrialBattleCombat = LanguageConfig.Get("B1507");

    public static string TrialAward = LanguageConfig.Get("B1499");
    public static string TrialDayCombat = LanguageConfig.Get("A1453");
    public static string TrialDayRound = LanguageConfig.Get("A1454");
    public static string StageLevelUnlock = LanguageConfig.Get("B1500");

    public static string TrialBossIsNull = LanguageConfig.Get("B1504");

    public static string LiveUI = LanguageConfig.Get("B1504");

    public static string PalyBattleRecordTip = LanguageConfig.Get("B1526");

    public static string Win = LanguageConfig.Get("B1594");
    public static string Lose = LanguageConfig.Get("B1595");

    public static string RecommondInputText = LanguageConfig.Get("A1567");
    /// <summary>
    /// RecommondText is the bare "{0}" template, so formatting it with a value yields just that
    /// value's text.
    /// </summary>
    public static string RecommondText = "{0}";
    public static string RecommondSucess = LanguageConfig.Get("A1575");
    public static string RecommondUnBind = LanguageConfig.Get("A1576");
    public static string RecommondBindLevel = LanguageConfig.Get("A1577");
    public static string RecommondLevel = LanguageConfig.Get("A1578");
    public static string RecommondErrorId = LanguageConfig.Get("A1567");

    /// <summary>
    /// NotCompleteOrder and PaySucessess read A1616 and A1617. PaySucessess is a separate field
    /// from PaySucess (B1094) above.
    /// </summary>
    public static string NotCompleteOrder = LanguageConfig.Get("A1616");
    public static string PaySucessess = LanguageConfig.Get("A1617");
}
