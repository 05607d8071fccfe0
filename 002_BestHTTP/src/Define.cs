using UnityEngine;

/// <summary>
/// Shared notification keys and game enums. Listeners match a key by its string value, so changing
/// a string breaks every sender or listener that uses the old text.
/// </summary>
public static class Define
{
    #region Notify定义
    /// <summary>
    /// 统一显示错误为 弹出冒泡 通知
    /// </summary>
    public static string ErrorMsg_Notify = "ERROR_MSG";
    //选择服务器
    public static string SelectServerUI_Notify = "SelectServerUI_Notify";
    //开始匹配
    public static string StartEnterMatch_Notify = "StartEnterMatch_Notify";
    //修改外观成功
    public static string SUCCESS_CHANGE_LOOK_Notify = "SUCCESS_CHANGE_LOOK_Notify";

    /// <summary>
    /// Purchase-success keys, one for each cosmetic kind.
    /// </summary>
    public static string SUCCESS_BUY_HEADFRAME_Notify = "SUCCESS_BUY_HEADFRAME_Notify";

    public static string SUCCESS_BUY_FIGURE_Notify = "SUCCESS_BUY_FIGURE_Notify";
    public static string SUCCESS_BUY_CARDBACK_Notify = "SUCCESS_BUY_CARDBACK_Notify";
    public static string SUCCESS_BUY_PEDESTAL_Notify = "SUCCESS_BUY_PEDESTAL_Notify";

    /// <summary>
    /// Equip-success keys. They are separate from the purchase keys, so a listener for one never
    /// fires for the other.
    /// </summary>
    public static string SUCCESS_CHANGE_HEADFRAME_Notify = "SUCCESS_CHANGE_HEADFRAME_Notify";

    public static string SUCCESS_CHANGE_FIGURE_Notify = "SUCCESS_CHANGE_FIGURE_Notify";
    public static string SUCCESS_CHANGE_CARDBACK_Notify = "SUCCESS_CHANGE_CARDBACK_Notify";
    public static string SUCCESS_CHANGE_PEDESTAL_Notify = "SUCCESS_CHANGE_PEDESTAL_Notify";
    public static string SUCCESS_CHANGE_MAGICCONTAINER_Notify = "SUCCESS_CHANGE_MAGICCONTAINER_Notify";

    //更新邮箱状态
    public static string Mail_State_Change_Notify = "Mail_State_Change_Notify";
    //选择邮件通知
    public static string Mail_Select_Notify = "Mail_Select_Notify";

    //选择支援角色形象板子刷新
    public static string Figure_Select_Notify = "Figure_Select_Notify";

    //选择支援角色台子刷新
    public static string Pedestal_Select_Notify = "Pedestal_Select_Notify";

    //选择卡背通知
    public static string Cardback_Select_Notify = "Cardback_Select_Notify";

    //选择头像框
    public static string HeadFrame_Select_Notif = "HeadFrame_Select_Notif";
    /// <summary>
    /// Selection-refresh keys for the appearance panels.
    /// </summary>
    public static string Head_Select_Notify = "Head_Select_Notify";
    public static string Role_Select_Notify = "Role_Select_Notify";
    public static string MagicContainer_Select_Notify = "MagicContainer_Select_Notify";
    
    /// <summary>
    /// Collection filter and version keys.
    /// </summary>
    public static string Collect_Version_Change_Notify = "Collect_Version_Change_Notify";
    public static string Collect_Theme_Change_Notify = "Collect_Theme_Change_Notify";
    public static string Collect_Card_Change_Notify = "Collect_Card_Change_Notify";
    public static string Collect_Version_Update_Notify = "Collect_Version_Update_Notify";
    #region Store

    /// <summary>
    /// Fired when a store entry expires.
    /// </summary>
    public static string Store_Expiry_Notify = "Store_Expiry_Notify";

    #endregion

    #region Rank
    /// <summary>
    /// Fired when ranking dates are synced.
    /// </summary>
    public static string Rank_Sync_Date_Notify = "Rank_Sync_Date_Notify";
    #endregion

    #region Fight

    //购买召唤师成功
    public static string Update_Buy_Figure_Notify = "Update_Buy_Figure_Notify";
    public static string Update_Eable_Buy_Notif = "Update_Eable_Buy_Notif";

    #endregion

    #endregion

    #region 枚举定义
    /// <summary>
    /// 召唤师技能枚举
    /// </summary>
    public enum Skill
    {
        /// <summary>
        /// Values are implicit, so AddSpeed is 0 and FireStrike is 1. Reordering the members
        /// changes them.
        /// </summary>
        AddSpeed,//加速
        FireStrike,//火焰强击
    }
    
    public enum BattleEndType
    {
        /// <summary>
        /// Explicit codes for the end reason. 0 is a normal finish.
        /// </summary>
        正常结束 = 0,
        投降 = 1,
        掉线 = 2,
    }

    public enum ItemGrade
    {
        /// <summary>
        /// Grades start at 1, so a default of 0 has no named member.
        /// </summary>
        Coppery = 1,//青铜
        Silver = 2,//白银
        Gold = 3,//黄金
    }

    public enum StageType
    {
        Normal = 0,//普通
        Study = 1,//学习
        Riddle = 2,//谜题
    }

    /// <summary>
    /// 物品类型值 只增不改，不能互换
    /// </summary>
    public enum ItemType
    {
        //道具
        Prop = 1,
        Money = 2,
        FixPackage = 3,
        RandomPackage = 4,
        CardPackage = 5,
        Card = 6,
        Voucher = 7,//券
        HeadFrame = 8,//头像框
        CardBack = 9,//卡背
        CardDeck = 10,//卡套
        SummonerFigure = 11,
        Pedestal =12,
        MagicContainer =13,//盛物器
        /// <summary>
        /// Values 14 to 19 have no member. Casting one of them yields an unnamed value whose name
        /// prints as the bare number.
        /// </summary>
        MonthCard = 20,
        CardSkin = 900,//卡牌皮肤
    }

    public enum CardType
    {
        hero=1, //英雄
        strategy=2,//策略
    }

    public enum MoneyType
    {
        /// <summary>
        /// Currency codes start at 1.
        /// </summary>
        MONEY_TYPE_GOLD = 1,
        MONEY_TYPE_DIAMOND = 2,
    }

    public enum PropType
    {
        /// <summary>
        /// Values 1 to 6 equal the matching entries in PropTypeChinese, so a cast between the two
        /// enums keeps the meaning.
        /// </summary>
        Gold = 1,//金币
        PlayerExp = 2,//玩家经验
        Diamond = 3,//钻石
        CardExp = 4,//卡牌经验
        Coupon = 5,//点卷
        Activity = 6,//活跃度

        /// <summary>
        /// Colored materials follow CardColor's order from 1000. For example, 1000 plus Blue (4) is
        /// 1004, which is MaterialBlue.
        /// </summary>
        MaterialCommon = 1000,//通用材料
        MaterialRed = 1001,//红色材料
        MaterialWhite = 1002,//白色材料
        MaterialGreen = 1003,//绿色材料
        MaterialBlue = 1004,//蓝色材料
        MaterialBlack = 1005,//黑色材料

        /// <summary>
        /// Same value as 双选入场券 in PropTypeChinese.
        /// </summary>
        NorMalTicket = 1001001,//普通入场券
    }

    public enum PropTypeChinese
    {
        /// <summary>
        /// Display names keyed by the same numbers as PropType. The materials 1000 to 1005 have no
        /// entry here, so they print as numbers.
        /// </summary>
        金币 = 1,//金币
        主角经验 = 2,//玩家经验
        钻石 = 3,//钻石
        卡牌经验 = 4,//卡牌经验
        点卷 = 5,//点卷
        活跃度 = 6,//活跃度

        双选入场券 = 1001001,
    }

    public enum SrcTypeChinese
    {
        /// <summary>
        /// Source codes for item changes. Max is one past the last real code and can serve as a
        /// count.
        /// </summary>
        其他 = 0,
        任务奖励 = 1,
        副本奖励 = 2,
        使用物品 = 3,
        商城购买 = 4,
        商城抽卡 = 5,
        卡牌升级 = 6,
        卡牌分解 = 7,
        卡牌出售 = 8,
        充值奖励 = 9,
        成就奖励 = 10,
        收集奖励 = 11,
        匹配赛奖励 = 12,
        竞技赛奖励 = 13,
        邮件奖励 = 14,
        初始数据 = 15,
        签到奖励 =16,
        礼物码兑换 = 17,
        活动任务 = 18,
        Max = 19,
    }

    public enum CardGradeType
    {
        /// <summary>
        /// All is 0, then Grade1 through Grade4 take 1 to 4 implicitly.
        /// </summary>
        All = 0,
        Grade1,
        Grade2,
        Grade3,
        Grade4,
    }

    /// <summary>
    /// 卡牌职业
    /// </summary>
    public enum CardJobType
    {
        /// <summary>
        /// All is 0 and Strategy is 4. Inserting a job shifts Strategy.
        /// </summary>
        All = 0,
        Job1,
        Job2,
        Job3,
        Strategy,
    }

    /// <summary>
    /// 卡牌颜色
    /// </summary>
    public enum CardColor
    {
        /// <summary>
        /// Red is 1 through Black at 5, the same numbers as CardColorChinese.
        /// </summary>
        All = 0,
        Red,
        White,
        Green,
        Blue,
        Black,
    }

    public enum CardColorChinese
    {
        红 = 1,//红色
        白 = 2,//白色
        绿 = 3,//绿色
        蓝 = 4,//蓝色
        黑 = 5,//黑色
    }

    /// <summary>
    /// 卡牌版本
    /// </summary>
    public enum CardVersionType
    {
        /// <summary>
        /// Version1 is 1. New versions appended here take the next number.
        /// </summary>
        All = 0,
        Version1,
    }

    /// <summary>
    /// 随机战斗次序掌控类型
    /// </summary>
    public enum LightsType
    {
        System = 1,//系统随机
        Draw = 2,//抽取次序
        CardUpgrade = 3,//卡牌升级逻辑次序
    }

    /// <summary>
    /// 战斗出手指令
    /// </summary>
    public enum CommandType
    {
        Stay = 0,//待命
        Attack = 1,//攻击
    }

    public enum UpgradeType
    {
        /// <summary>
        /// Upgrade kinds start at 1.
        /// </summary>
        SummerLv = 1,
        SummerHp = 2,
        CardNum = 3,
        CardLv = 4,
        CardGroupNum = 5,
    }

    public enum BattleCardAreaType
    {
        /// <summary>
        /// Areas start at 1. New is 5.
        /// </summary>
        HandArea = 1,//手牌
        CardHeap = 2,//牌堆
        MuChang = 3,//幕场

        BattleField = 4,//战场

        New = 5,
    }
    

    /// <summary>
    /// skill
    /// </summary>
    public enum CommandCrop
    {
        /// <summary>
        /// Each value equals the count its name spells, and All is 0.
        /// </summary>
        All = 0,
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
    }

    /// <summary>
    /// 设备屏幕类型
    /// </summary>
    public enum PhoneType
    {
        /// <summary>
        /// Values are implicit after Normal, so iPhoneX is 1 and iPad is 2.
        /// </summary>
        Normal = 0,
        iPhoneX = 1,
        iPad = 2,
    }
    #endregion


    #region Skill

    public enum PlatformType
    {
        /// <summary>
        /// Platform codes start at 1, so 0 is unnamed.
        /// </summary>
        Android = 1,//安卓
        iOS = 2,//苹果
    }

    public enum UICloseType
    {
        /// <summary>
        /// Hide is the default, 0.
        /// </summary>
        Hide = 0,
        Destroy
    }

    /// <summary>
    /// Value type, so assignment copies it. A default instance has id 0 and lv 0.
    /// </summary>
    public struct CardGroupIDAndLv
    {
        public int id;
        public int lv;
    }

    public enum UseSkillCostType
    {
        /// <summary>
        /// None is 0 and is the default for an unset field.
        /// </summary>
        None,
        CostAttack,
        CostMove,
        CostEnerge,
    }

    public enum SkillType
    {
        Buff = 0,
        Damage
    }

    /// <summary>
    /// 技能释放条件技能类型
    /// </summary>
    public enum SkillChooseConditionType
    {
        /// <summary>
        /// None is 0. The rest are implicit, so insert new members only at the end.
        /// </summary>
        None,   //无
        HurtHero,//受伤角色
        FullHealth,//满生命
        LessEnerge,//少于等于玩家
        MoreEnerge,//玩家以上
        LessAttackStrength,//少于玩家
        MoreAttackStrength,//攻击力大于等于
        AttackedHero,//遭受攻击英雄
        HighestHero,//血量最高英雄
        StunedHero//被麻痹的英雄
    }

    /// <summary>
    /// 技能通知类型
    /// </summary>
    public enum SkillNoticeType
    {
        /// <summary>
        /// Implicit values. Other is the catch-all and must stay last.
        /// </summary>
        None,//无
        TakeSkill,//召唤使用了技能
        WangYu,//旺羽
        JianTa,//箭塔
        JianShe,//箭射
        XiXue,//吸血
        Other//剩余所有

    }

    /// <summary>
    /// 技能触发条件类型 只增不改，会有新数据取值
    /// </summary>
    public enum SkillTriggerConditionType
    {
        /// <summary>
        /// 使用前
        /// </summary>
        BeforeUse = 1,
        /// <summary>
        /// 使用后
        /// </summary>
        AfterUse = 2,
        /// <summary>
        /// 召唤前 战吼
        /// </summary>
        BeforeSummon = 3,
        /// <summary>
        /// 召唤后 战吼
        /// </summary>
        AfterSummon = 4,
        /// <summary>
        /// 移动前
        /// </summary>
        BeforeHeroMove = 5,
        /// <summary>
        /// 移动后
        /// </summary>
        AfterHeroMove = 6,
        /// <summary>
        /// 攻击前
        /// </summary>
        BeforeAttack = 7,
        /// <summary>
        /// 攻击后
        /// </summary>
        AfterAttack = 8,
        /// <summary>
        /// 反击前
        /// </summary>
        BeforeFanJi = 9,
        /// <summary>
        /// 反击后
        /// </summary>
        AfterFanji = 10,

        /// <summary>
        /// 造成伤害后
        /// </summary>
        AfterDamage = 11,
        /// <summary>
        /// 自身受到伤害后
        /// </summary>
        AfterSelfDamage = 12,
        /// <summary>
        /// 自身死亡后
        /// </summary>
        AfterSelfDie =13,
        /// <summary>
        /// 己方回合开始后
        /// </summary>
        AfterSelfRoundBegin = 14,//myTurnBegin
        /// <summary>
        /// 己方回合结束后
        /// </summary>
        AfterSelfRoundEnd = 15,//myTurnEnd
        /// <summary>
        /// 使用英雄技能
        /// </summary>
        UseHeroSkill = 16,
        /// <summary>
        /// 自身被治疗
        /// </summary>
        SelfZhiLiao = 17,
        /// <summary>
        /// 任意治疗
        /// </summary>
        AnyZhiLiao = 18,
        /// <summary>
        /// 任意英雄死亡
        /// </summary>
        AnyDie = 19,
        /// <summary>
        /// 任意英雄受伤 
        /// </summary>
        AnyDamage = 20,
        /// <summary>
        /// 任意英雄入场
        /// </summary>
        EnterBattleField = 21,
        /// <summary>
        /// 对方回合 开始后
        /// </summary>
        AfterOtherRoundBegin = 22,
        /// <summary>
        /// Pairs with 敌方回合结束后 (23) in the Chinese enum.
        /// </summary>
        AfterOtherRoundEnd = 23,

        /// <summary>
        /// 任意回合 开始后
        /// </summary>
        AnyRoundBegin = 24,
        /// <summary>
        /// 任意回合 结束后
        /// </summary>
        AnyRoundEnd = 25,

        /// <summary>
        /// 乘胜战吼
        /// </summary>
        ChengShengZhanHou =26,
        /// <summary>
        /// 法力涌动
        /// </summary>
        SurgeOfMana = 27,

        /// <summary>
        /// Pairs with 任意使用 (28).
        /// </summary>
        AnyUse = 28,

        /// <summary>
        /// Value 29 has no entry in SkillTriggerConditionType_Chinese, so a cast there gives an
        /// unnamed value.
        /// </summary>
        YueQian = 29,
        /// <summary>
        /// 慈悲复生
        /// </summary>
        CiBeiFuSheng = 30,
        /// <summary>
        /// 濒死
        /// </summary>
        ImminentDeath = 31,
        /// <summary>
        /// 伏击
        /// </summary>
        Ambush = 32,
        /// <summary>
        /// 从手牌预召唤
        /// </summary>
        OnPreSpawnByHand = 33,
        /// <summary>
        /// 从墓地预召唤
        /// </summary>
        OnPreSpawnByGraveyard = 34,
        /// <summary>
        /// 下次攻击锁定目标
        /// </summary>
        NextAttackLockTarget = 35,
    }

    /// <summary>
    /// 技能触发条件类型【中文】
    /// </summary>
    public enum SkillTriggerConditionType_Chinese
    {
        /// <summary>
        /// Names share numbers with SkillTriggerConditionType, and conversion relies on that. Add
        /// members here when they are added there.
        /// </summary>
        使用前 = 1,
        使用后 = 2,
        战吼 = 3,
        召唤后战吼 = 4,
        移动前 = 5, 
        移动后 = 6, 
        攻击前 = 7,
        攻击后 = 8, 
        反击前 = 9,
        反击后 = 10,
        造成伤害后 = 11,  
        自身受到伤害后 = 12,
        自身死亡后 = 13,
        己方回合开始后 = 14,
        己方回合结束后  = 15,
        使用英雄技能 = 16,
        自身被治疗  = 17,  
        任意治疗 = 18,
        任意英雄死亡 = 19,
        任意英雄受伤 = 20, 
        英雄入场    = 21,     
        敌方回合开始后 = 22,   
        敌方回合结束后 = 23,

        任意回合开始后 = 24,
        任意回合结束后 = 25,

        乘胜战吼 = 26,
        /// <summary>
        /// 法力涌动
        /// </summary>
        法力涌动 = 27,

        /// <summary>
        /// 任意使用
        /// </summary>
        任意使用 = 28,
    }

    /// <summary>
    /// Flags start at 1.
    /// </summary>
    public enum SpecialTriggerSign
    {
        /// <summary>
        /// 触发技能卡牌被从手卡移开
        /// </summary>
        FollowUpHandCard = 1,
        /// <summary>
        /// 触发技能卡牌被从战场移开
        /// </summary>
        FollowUpBattleField = 2,
    }

    #endregion

    #region Language
    public enum LanguageType
    {
        /// <summary>
        /// EnumLabel supplies the shown name. CN is 0 and so is the default language.
        /// </summary>
        [EnumLabel("简体中文")]
        CN = 0,
        [EnumLabel("繁体中文")]
        TW = 1,
        [EnumLabel("英语")]
        ENG = 2,
    }

    public enum OperateChooseType
    {
        /// <summary>
        /// None is 0, and the members after it are implicit.
        /// </summary>
        None,
        /// <summary>
        /// 对方任意一个战士
        /// </summary>
        OneOppoHero,
        /// <summary>
        /// 自己任意一个战士
        /// </summary>
        OneSelfHero,
        /// <summary>
        /// 任意一个战士
        /// </summary>
        AnyHero,
        /// <summary>
        /// 战场任意一格
        /// </summary>
        OneGrid,
        /// <summary>
        /// Numbering continues from OneGrid (4), so this member is 5 and AnySummoner is 11. Add new
        /// members after AnySummoner.
        /// </summary>
        OneOppoHeroOrSummoner,
        OneSelfHeroOrSummoner,
        AnyHeroOrSummoner,
        OneOppoHeroOrAncient,
        OneDirHero,//朝向的单体 英雄
        OneDirOppoHero,//朝向的单体 对方英雄
        AnySummoner,
    }


    #endregion
}
