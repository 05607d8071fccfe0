/// <summary>
/// 该脚本内存储有一系列的静态字段
/// </summary>
public static class GlobalValue {
    #region Input
    /// <summary>
    /// Long-press delay in seconds; EventTriggerListener hard-codes the same 0.3 rather than
    /// reading this.
    /// </summary>
    public const float LongPressInterval = 0.3f;
    public const float RepeatTime = 0.15f;
    #endregion

    #region UI
    /// <summary>
    /// 同界面允许同时打开的最大个数
    /// </summary>
    public const int UIMaxCount = 20;

    /// <summary>
    /// 同一窗口，每相距此深度值为depth增量，深度增加，在此深度上的UI层级越靠上
    /// </summary>
    public const int UIDepthOffset = 50;
    #endregion

    #region Config
    /// <summary>
    /// 竞技场默认等级的id
    /// </summary>
    public const int ArenaDefaultID = 1;
    /// <summary>
    /// 竞技场赛事默认卡牌等级
    /// </summary>
    public const int ArenaDefaultCardLv = 10;
    /// <summary>
    /// Parameter 12 is stored in ten-thousandths: a value of 2500 gives 0.25, and a missing
    /// parameter gives -1 * 0.0001 = -0.0001.
    /// </summary>
    public static float BreakCardMaterialPercent
    {
        get { return _GetValue(12) * 0.0001f; }
    }

    public static float BreakCardGoldPercent
    {
        get { return _GetValue(13) * 0.0001f; }
    }

    /// <summary>
    /// Returns the raw parameter 23, or -1 when the parameter table has no such entry.
    /// </summary>
    public static int StartGamePoltId
    {
        get { return _GetValue(23); }
    }

    public static int CardUpgrade1
    {
        get { return _GetValue(26); }
    }

    public static int CardUpgrade2
    {
        get { return _GetValue(27); }
    }

    /// <summary>
    /// Parameter 32 is scaled by 0.01, so 80 gives 0.8 and a missing entry gives -0.01.
    /// </summary>
    public static float FightPercent
    {
        get { return _GetValue(32) * 0.01f; }
    }

    /// <summary>
    /// Reads one entry from the parameter table by id and returns its value, or defaultValue (-1
    /// unless given) when FindparameterById returns null. Every config-backed property here goes
    /// through this method, so the lookup runs again on each access.
    /// </summary>
    private static int _GetValue(int id, int defaultValue = -1)
    {
        var config = ParameterConfig.FindparameterById(id, false);
        return config != null ? config.value : defaultValue;
    }

    #endregion

    public const int CardCostAll = 0;   //卡牌cost为0
    public const int CardCostMin = 1;   //卡牌最低cost
    public const int CardCostMax = 8;   //卡牌最高cost

    public const int CardMinLv = 1;     //卡牌最低级
    public const int CardMaxLv = 10;    //卡牌最高级

    public const int CardColorLimit = 3;//卡牌颜色上限

    /// <summary>
    /// Raw parameter 22; as with the other config values, -1 signals a missing entry.
    /// </summary>
    public static int CardLimit
    {
        get
        {
            return _GetValue(22);
        }
    }

    #region Achievement
    public const int AchievementTotalGroup = 90;
    public const int AchievementQuailtyGroup = 91;
    #endregion

    /// <summary>
    /// Indexes the tournament table with its own entry count, so it relies on a key equal to Count
    /// existing. With keys 1..5 it reads key 5's rankType, and a table without that key throws
    /// KeyNotFoundException.
    /// </summary>
    public static int _GetMaxRankNum()
    {
        int DanMaxNum = 0;
        var dic = TournamentConfig.GetDict();
        DanMaxNum = dic[dic.Count].rankType;
        return DanMaxNum;
    }

    #region 月卡检查点
    public const int MonthCardCheckPoint = 23;
    #endregion
    #region 卡片兑换代金券
    public const int VoucherID = 7000001;   //ID为固定
    public const int VoucherCost = 1;
    #endregion
    #region "一行显示卡片个数"
    public const int CardNumLimit = 10;
    #endregion
    #region 玩家头像动态数据设置
    public const int HeadEmptyValue = 99999;
    public const int HeadUserDefined = 0;
    #endregion
    #region Dotween
    public const int ShakeVibrato = 30;
    #endregion
    #region 收集组卡牌等级上限
    public const int CollectCardMaxLevel = 6;
    #endregion
    #region 频繁按
    public const float BtnInterval = 0.5f;
    #endregion
    public const int DefaultExpansionId = 1;    //默认扩展包id
    public const int GradeAuto = 1;             //评级自动点亮
    #region Achievement
    /// <summary>
    /// Unlike its neighbours this is a static field, not a const, so code can change it at run
    /// time.
    /// </summary>
    public static int DefaultSummonerFigureId = 10001;
    #endregion
    #region 重置成就ID
    public const int ReUid = 9999;
    #endregion
    #region 每周获得值
    public const int WeeklyValue = 10000;
    public const int WeeklyGroudID = 9998;  //每周礼包分组0ID
    #endregion
    #region VipLast
    public const int VipLastId=40000;
    #endregion
    #region 幸运转盘ID
    public const int LuckDrawId = 1050;
    #endregion
    #region 爬塔立得
    public const int FirstWinStar = 157;
    public const int FirstWinGold = 158;
    #endregion
    #region 排位赛礼包
    public const int RankTriggleId = 301;
    #endregion
    #region 排位赛翻倍礼包
    public const int RankTriggleMultipleId = 302;
    #endregion
    #region 月卡高光
    public const int ActivityOpenId = 121;
    #endregion
    #region 试炼累计最高积分
    public const int TrialScoreId = 1003002;
    #endregion
    #region 卡组系统
    public const int CardGroupSystemId = 10000;
    #endregion
    #region 切换场景
    public const float LoadSceneWaitTime = 5f;
    #endregion

}
