/***
*类型：
*/
public enum MSG_LOGIN
{
    /// <summary>
    /// Only this first member is given a value, and the next three count on as 1, 2 and 3.
    /// GET_ANNOUCEMENT_SUCCESS is therefore 3, and a member inserted above it would renumber it.
    /// </summary>
    MSG_LOGIN_HTTP_LOGIN_SUCCESS = 0,

    GET_SERVER_LST_SUCCESS,

    //自动登录失败
    MSG_LOGIN_OFFICIAL_AUTO_LOGIN_FAILED,

    GET_ANNOUCEMENT_SUCCESS,
}

public enum MSG_SDK
{
    /// <summary>
    /// Init results take 0 and 1 and login results take 2 and 3. A member added between them
    /// renumbers every member after it.
    /// </summary>
    SDK_INIT_SUCCESS = 0,

    SDK_INIT_FAILED,

    SDK_LOGIN_SUCCESS,

    SDK_LOGIN_FAILED,
}

public enum MSG_SYNCRANK
{
    //更新排名
    MSG_SYNCRANK_UPDATE = 0,
}


public enum MSG_POLT
{
    //i剧情对白更新
    MSG_POLT_UPDATE = 0,
    //剧情一段完成
    MSG_POLT_STEP_COMPLETE,
    //下一段剧情对白
    MSG_POLT_NEXT,
    //停止剧情
    MSG_POLT_STOP,
    //停止剧情全部
    MSG_POLT_STOP_TOTAL,
}



public enum MSG_MYCARD
{
    /// <summary>
    /// Both values are explicit, so these two stay 0 and 1 even if the members are reordered.
    /// </summary>
    ADD_CARD = 0,
    BREAK_CARD = 1,
}

public enum MSG_PROMOTION
{
	/// <summary>
	/// This enum has a single member, 0, which is also default(MSG_PROMOTION); the next two enums
	/// have the same single-member shape.
	/// </summary>
	UPDATE_PROMOTION = 0,
}

public enum MSG_OPENCARDBAG
{
	GONO_OPEN_CARDBAG =0,
}

public enum MSG_RESULTUI
{
	MSG_JIEMIAN_CLOSE  = 0,
}

public enum MSG_SHOP
{
    //购买成功
    MSG_SHOP_BUY_SUCESS = 0,
    //更新限购记录
    MSG_UPDATE_LIMITRECORD ,
}

public enum MSG_LUCKDRAW
{
    GOTOCOUPON = 0,
    MSG_LUCK_LOTTERY,
    MSG_LUCK_AWARD,
}

public enum MSG_PAY
{
	SUCCESS_PAY = 0,
}

public enum MSG_RANK
{
    NORANKTIP =0,
    RANK_UP,
    GET_RANK_MSG
}

public enum MSG_SYNCCHARMSG
{
    //外貌改变
    MSG_SYNCCHAR_CHANGE = 0,
}

public enum MSG_STAGE
{
    //选择关卡
    MSG_STAGE_SELECT_LEVEL = 0,
    //新奖励开启
    MSG_STAGE_REWARD,
}

public enum MSG_STORE
{
    /// <summary>
    /// Only the first member has an explicit value and the rest count on from it. For example,
    /// CREATE_STORE is 6 and UPDATE_SYSTEM_STORE is 9.
    /// </summary>
    SEARCH_THE_STORE = 0,
    STORE_LIST,
    STORE_SYNC_CARD ,
    //自己的店铺类型改变
    SELF_STORE_CHANGE ,
    //开启其他商店成功
    OTHER_STORE_OPEN_SUCCESS ,
    //开启其他商店失败
    OTHER_STORE_OPEN_FAIL ,
    //创建商店信息
    CREATE_STORE ,
    //购买卡牌
    BUY_STORE_CARD ,
    //更新快捷卡牌
    UPDTATE_STORE_CARDS,
    //更新个人店铺
    UPDATE_SYSTEM_STORE,
}

public enum MSG_SYSTEM
{
    MSG_SYSTEM_SYSTEM_UNLOCK = 0,
    MSG_SYSTEM_UPDATE,
}

public enum MSG_TASK
{
    /// <summary>
    /// The task members take 0 and 1 and the activity-task members take 2 to 4, all in one
    /// sequence. Adding a task member here would move the activity values.
    /// </summary>
    MSG_TASK_UPDATE = 0,
    MSG_TASK_GOTO ,

    //活动任务
    MSG_ACTIVITY_TASK_UPDATE,
    MSG_ACTIVITY_TASK_REWARD,
    MSG_UI_ACTIVITY_TASK_UPDATE,
}

/// <summary>
/// Nine members, numbered 0 to 8 in declaration order from SELECT_LOGO to CHANGE_MEMBER.
/// </summary>
public enum MSG_TEAM
{
    //选择队徽
    SELECT_LOGO  = 0,
    //选择战队
    SELECT_TEAM,
    //创建战队
    CREATE_TEAM,
    //展示成员列表
    SHOW_MEMBER_LIST,
    //展示战队列表
    SHOW_TEAM_LIST,
    //展示申请列表
    SHOW_APPLY_LIST,
    //更改战队
    CHANGE_TEAM,
    //选择成员
    SELECT_MEMBER,
    //成员改变
    CHANGE_MEMBER,
}

/// <summary>
/// Ten members, valued 0 to 9. C# allows the semicolon after the closing brace, and it has no
/// effect.
/// </summary>
public enum MSG_TEST
{
    //调试登录界面打开
    MSG_TEST_ON_OPEN_LOGIN_PANEL = 0,
    //调试登录界面 登录成功，可以进入step和mainmenu
    MST_TEST_LOGIN_TO_MAINMENU,
    //调试选择卡牌界面 可以选择两张卡牌
    MSG_TEST_ON_CAN_CHANGE_CARD,
    //调试更换当前手牌
    MSG_TEST_ON_CHANGE_HAND_CARD,
    //第一回合开始，特殊处理
    MSG_TEST_FIRST_ROUND_BEGIN,
    //打开战斗结算界面
    MSG_TEST_OPEN_BATTLE_RESULT_UI,
    //打开结算界面
    MSG_TEST_OPEN_RESULT_UI,
    //打开奖励界面
    MSG_TEST_OPEN_AWARD_UI,
    //打开成就界面
    MST_TEST_BATTLE_TO,
    //打开成就达成界面
    MSG_TEST_OPEN_ACHIEVE_FINISH_UI,
};

/// <summary>
/// Only START_RECONNECT_SOCKET is set explicitly, and every later member is the one before it plus
/// 1, so END_RECONNECT_SOCKET is 1 and ON_PRELOAD_OVER is 3. A member inserted anywhere, even
/// beside related members for grouping, renumbers everything after it; appending at the end keeps
/// the existing values.
/// </summary>
public enum MSG_UI
{
	START_RECONNECT_SOCKET = 0,
	END_RECONNECT_SOCKET,
	HAND_RECONNECT,
	ON_PRELOAD_OVER,
	SAVE_QUALITY_SETTING,
    ON_CHARACTER_SUMMON,
    ON_CHARACTER_DIE,
    TE_XIE_END,
    TE_XIE_START,
    MSG_UI_UPDATE_GOLD,
    ENTER_WORLD,
    MSG_UI_START_LOAD_BATTLE_RES,
    MSG_UI_ON_OPEN,
    MSG_UI_CLOSE,
    MSG_UI_START_MATCH_SUCCESS,
    MSG_UI_CANCLE_MATCH_SUCCESS,
    MSG_UI_ON_HUIHE_START_UI_SHOW,
    MSG_UI_ON_HUIHE_START,
    MSG_UI_ON_HUIHE_END,
    MSG_UI_ON_BATTLE_BEGIN,
    MSG_UI_ON_ROUND_BEGIN,
    MSG_UI_ON_ROUND_BEGIN_PRE_BTN,
    MSG_UI_ON_ROUND_BEGIN_BEFORE,
    MSG_UI_REMOVE_BATTLE_CARDS,
    MSG_UI_CHARACTER_APPEAR_FINISH,
    MSG_UI_ON_CHARACTER_PROPERTY_UPDATE,
    MSG_UI_ON_CHARACTER_START_MOVE,
    MSG_UI_ON_CHARACTER_MOVE_END,
    MSG_UI_ON_EFFECT_RESULT_DRAG_CARD,
    MSG_UI_UPDATE_COST,
    MSG_UI_UPDATE_COST_DISPLAY,
    MSG_UI_BATTLE_UPDATE_ALL_E_INFO,
    MSG_UI_BATTLE_UPDATE_COST_INFO,
    MSG_UI_NO_ENOUGH_COST,
    MSG_UI_FLYTEXT,
    MSG_UI_SKILLSHOW,
	MSG_UI_ON_USE_CARD,
	MSG_UI_CREATE_ROLE_SUCCESS,
	MSG_UI_ON_POINTER_DOWN_CARD,
    ON_SYNC_CHAR,
    ON_UPGRADE_LV,
    MSG_UI_OPEN_TOOLTIP,
    MSG_UI_CLOSE_TOOLTIP,
    MSG_UI_OPEN_TOTAL,
    MSG_UI_CLOSE_TOTAL,
    ON_SYNC_EMAIL,
    ON_END_BATTLE_REWARD,
    ON_SYNC_ITEM,
    ON_SYNC_LOOK,
    ON_BUY_CHAR_LOOK,
    ON_DRAW_CARD_EMPTY,

    //当在我回合对方英雄受击掉血
    OPPO_SUMMONER_HURT_IN_MY_ROUND,

    //战斗操作重置
    SKILL_OPERATE_RESET,

    //控制显示战斗触发卡牌到预战斗伤害详情界面上
    SHOW_BATTLE_CARD_TO_PREBATTLE,

    //控制显示战斗触发卡牌到技能界面上
    SHOW_BATTLE_CARD_TO_SKILL,

    //战斗卡牌触发失败
    BATTLE_CARD_BATTLE_FAILED,

    //展示上层UI层级名字
    SHOW_SECOND_UI_NAME,

    //更新登录界面的版本号信息
    MSG_UI_UPDATE_VERSION_INFO,

    //关闭界面去打开新的界面
    MSG_UI_CLOSE_UI_TO_OPEN_UI,

    //属性地图按钮显示
    MSG_UI_PROP_GRID_ITEM,

    //属性地图按钮被选中
    MSG_UI_PROP_SELECT_CHANGE,

    SELECT_CAN_BE_ATTACKED_BY_HERO_CARD,

    //刷新疲劳值
    MSG_UI_UPDATE_FEI_DISPLAY,


    //刚放下地图 主英雄抽牌
    NOTIFY_CARD_HERP_DRAW_CARD,

    MSG_UI_ON_CURL_UP_CARDS,
    ON_TOUCH_IN_FIELD,
    ON_START_DRAG_CARD,
    NOTIFY_CANCLE_CURL_UP,

    //为了刷新费用，需要显示的需要消费几个费用
    NOTIF_NEED_COST_ENERGE_COUNT,
    //瘴灵打脸手牌;
    ON_ZHANGLING_FEI_BY_MOVE,
    ON_ZHANGLING_CARD_BY_MOVE,

    //使用战技
    MSG_UI_ON_USE_TAKE_SKILL,

    //显示战技卡牌源头
    PLAY_USE_CARD_ANIM,

    UPDATE_SERVER_TIME,
    //实时刷新费用显示
    UPDATE_CARD_COST_DISPLAY,
    //实时刷新卡牌描述显示
    UPDATE_CARD_DESC_DISPLAY,

    //战斗卡牌增加Buff脚本里接收消息
    BATTLE_CARD_ADD_BUFF,
    //战斗卡牌移除Buff脚本里接收消息
    BATTLE_CARD_REMOVE_BUFF,
    NOTIFY_YUEQIAN,

    //战斗中试图选取地图上不存在的卡牌
    MSG_UI_BATTLE_SELECT_NO_TARGET,

    //抽卡到手牌
    MSG_UI_ON_DRAW_CARD_TO_HAND,

    //增加卡牌变化记录
    MSG_UI_BATTLE_ADD_CARD_FROM_TO_INFOS,

    //战斗卡牌待机动作完成
    BATTLE_CARD_IDLE_COMPLETE,


    //记录战斗数据
    MSG_UI_RECORD_MOVE,
    /// <summary>
    /// Together with MSG_UI_RECORD_MOVE above, these six record members are repeated in the same
    /// order by the _FIRST members below. Each _FIRST value is therefore its counterpart plus 6, so
    /// MSG_UI_RECORD_ATTACK_FIRST is MSG_UI_RECORD_ATTACK + 6. That offset holds only while both
    /// groups keep the same order and length.
    /// </summary>
    MSG_UI_RECORD_ATTACK,
    MSG_UI_RECORD_USE_CARD,
    MSG_UI_RECORD_SUMMON_HERO,
    MSG_UI_RECORD_CHANGE_CARD,
    MSG_UI_RECORD_ROUND_BEGIN,
    //第一回合时记录
    MSG_UI_RECORD_MOVE_FIRST,
    MSG_UI_RECORD_ATTACK_FIRST,
    MSG_UI_RECORD_USE_CARD_FIRST,
    MSG_UI_RECORD_SUMMON_HERO_FIRST,
    MSG_UI_RECORD_CHANGE_CARD_FIRST,
    MSG_UI_RECORD_ROUND_BEGIN_FIRST,
    /// <summary>
    /// These two first-round variants sit at no fixed distance from MSG_UI_ON_HUIHE_START and
    /// MSG_UI_ON_HUIHE_END, which are declared much earlier. Their values cannot be found by adding
    /// an offset.
    /// </summary>
    MSG_UI_ON_HUIHE_START_FIRST,
    MSG_UI_ON_HUIHE_END_FIRST,

    MSG_UI_RES_SYNC_CHAT,
    MSG_UI_RES_ONE_CHAT,
    MSG_UI_RES_EMOJI_CHAT,

    MSG_UI_BATTLE_USER_OPERATE,//当有用户操作事件时，显示用户头像流光特效

    //刷新阅读信息，包括阅读小红点和小红点数字
    MSG_UI_UPDATE_READ_INFO,

    //点击了空白格子
    CLICK_SCENE_GRID,
    //点击了人物
    CLICK_SCENE_CHARACTER,
    CLICK_SCENE_BATTLECARD,

    CLOSE_BATTLE_FACE,

    MSG_UI_BATTLE_END,

    //正在播放卡牌动画时，选中了场景中自己发牌的格子
    MSG_UI_ON_PLAY_USE_CARD_ANIM_SELF,

    //一次行为导致的引导界面开始的标志
    MSG_UI_GUIDE_GUIDE_START_FLAG,
    //一次行为导致的引导界面开始的标志结束
    MSG_UI_GUIDE_GUIDE_END_FLAG,
    MSG_UI_GUIDE_GUIDE_DESC,
    //引导结束了
    MSG_UI_GUIDE_GUIDE_END_DESC,

    //正在新手引导时，延迟一个回合再开始
    MSG_UI_GUIDE_ON_DELAY_ONE_ROUND,

    MSG_UI_GUIDE_BAN_ALL_CLICK,
    MSG_UI_GUIDE_CANCLE_BAN_ALL_CLICK,

    MSG_UI_PLAY_PICTURE_UI,
    MSG_UI_ON_PLAY_PICTURE_UI,

    //切换操作模式到战场观察
    MSG_UI_CHANGE_TO_WATCH,
    MSG_UI_BATTLE_CARD_DRAG_ENTER,
    MSG_UI_BATTLE_CARD_DRAG_EXIT,
    //播放出生界面
    MSG_UI_PLAY_BORN_UI,

    MSG_UI_PLAY_BORN_UI_OVER,

    //召唤英雄的动作
    MSG_UI_SUMMON_HERO,

    //设置潮流话题的点赞数量
    MSG_UI_SET_DYNAMIC_LIKENUM,
    //潮流话题指定删除对应的子节点
    MSG_UI_DELETE_DYNAMIC_ITEM,
    MSG_UI_RELEASE_DYNAMIC_ITEM,

    MSG_UI_COMMENT_LIKE_ITEM,
    MSG_UI_COMMENT_COMMENT_ITEM,

    //显示评论界面的小红点
    MSG_UI_RED_COMMENT_HUD,

    MSG_UI_ERRORMSG,

    //去查看，关闭当前界面的关于小红点的提示
    MSG_UI_LOOK_RED_TIPS,

    MSG_UI_REFRESH_SIGN,
    MSG_UI_REFRESH_ACTIVITY,
    MSG_UI_REFRESH_TIME_BOX,

    //设置卡牌可以被攻击的提示
    MSG_UI_CAN_BE_ATTACKED,
    MSG_UI_HIDE_CAN_BE_ATTACKED,


    //VS动画
    MSG_UI_PLAY_BATTLE_VS_FX,
    MSG_UI_PLAY_BATTLE_VS_FX_OVER,

    //下载玩家录像成功后通知
    MSG_UI_DOWNLOAD_BATTLE_RECORD,
    MSG_UI_DOWNLOAD_BATTLE_RECORD_SUCCESS,


    CLICK_GUIDE_DESC_PANEL,

    MSG_UI_GUIDE_DELAY_TRIGGER,


    //处理引导界面没有的Ability
    HANDLE_GUIDE_USER_ABILITY,

    MSG_UI_UPDATE_STAGE_DATA,

    ON_UPDATE_LV,

    MSG_UI_ON_CLICK_OVER_ROUND,//点击结束回合发送
    MSG_TAKE_SKILL_SELECT_TARGET,//战技现实

    MSG_UI_REFRESH_TRIAL,//刷新实立挑战关卡
    MSG_UI_REFRESH_TRIAL_REWARD,//刷新实立挑战奖励

    MSG_UI_RECHANGE_DATA_SYNC, //活动充值成功 同步充值数据

    MSG_UI_WRITE_DLL,//写入临时DLL

    MSG_UI_EXCHANGE,//交易所请求回调
    MSG_UI_EXCHANGE_REWARD,//交易所奖励更换

    /// <summary>
    /// This is the last member. The trailing comma is allowed, and adding after it is the only
    /// place where a new member leaves all existing values untouched.
    /// </summary>
    MSG_UI_ONLINE,//更新国服手机在线小红包

};

public enum MsgGuide{
    /// <summary>
    /// The first member is explicitly 0, and the other two follow as 1 and 2.
    /// </summary>
    MsgGuide_FinishGuideBehaviour = 0,
    MsgGuide_OpenUI,
    MsgGuide_AddGuideFlag,
}
/// <summary>
/// Implicit values 0 to 4 follow the declaration order from GettingOrderId to Completed. Any
/// numeric comparison between two states therefore compares their positions in this list.
/// </summary>
public enum ProductState
{
    GettingOrderId,
    Paying,
    ReqingConsume,
    ReqingRecharge,
    Completed
}

public enum eGameLogicEventType
{
    NoticeInfo,//消息提示,
    LongPress,//长按事件,
    //删除卡组
    DelCardGroup,//删除卡牌集
}

/// <summary>
/// Only the first member is explicit; the seven members run 0 to 6, with USER_CANCLE last at 6.
/// </summary>
public enum MSG_FROM_SERVER
{
    YOUR_TALENT_PLACE=0,
    YOUR_TALENT_PLACE_WAIT_ME,
    I_GETED_PICE,              //交换回应，自己拿到碎片
    ONE_PLAYER_GETED_PICE,     //有对手得到碎片
    OPPONENT_GET,           //交换回应，对方拿到碎片
    EETURN_CARDS,             //把换过碎片的卡牌还想自己
    USER_CANCLE,           //有人取消匹配
};

//消息列表
public enum SOCKET_CHINESE_EXCEPTION
{
    /// <summary>
    /// Members 0 to 8 line up value for value with SOCKET_EXCEPTION below: both start at zero and
    /// follow the same order, so 3 here matches CONNECT_TIMEOUT there. C# accepts the Chinese
    /// identifiers as ordinary letters, so ToString returns that text.
    /// </summary>
    None = 0,
    接收消息时出现异常,
    请求连接失败,
    请求连接超时,
    请求连接成功但创建线程时出现异常,
    socket为null,
    socket连接状态为false,
    心跳异常,
    连接状态为false
}

//消息列表
public enum SOCKET_EXCEPTION
{
    NONE = 0,
    RECEIVE_MSG,//消息接受时异常
    CONNECT_FAILED,//连接失败
    CONNECT_TIMEOUT,//连接超时
    CONNECT_SUCCESS_BUT_CREATE_THREAD,//连接成功但创建线程时异常
    SOCKET_NULL,
    SOCKET_CONNECT_STATE_FALSE,//socket连接状态为false
    BEAT_HEART,//心跳异常
    CONNECT_STATE_FALSE,//连接状态为false
    /// <summary>
    /// SEND_MSG_ERROR takes 9, a value with no member in SOCKET_CHINESE_EXCEPTION, which stops at
    /// 8.
    /// </summary>
    SEND_MSG_ERROR,//发送消息出错
};

//socket数据
[System.Serializable]
public struct sSocketData
{
    //数据
    public byte[] _data;
    //协议类型
    public MSG.MSG_TYPE _protocallType;
    //数据总长
    public int _buffLength;
    //当前缓存的长度
    public int _dataLength;
}
/// <summary>
/// Pairs a message type from MSG.MSG_TYPE with its payload bytes and a GameSocketType. As a struct
/// it is copied on assignment, but the byte array is a reference, so the copies share one payload
/// array.
/// </summary>
public struct sEvent_NetMessageData
{
    public GameSocketType GameSocketType;
    public MSG.MSG_TYPE _eventType;
    public byte[] _eventData;
}
/// <summary>
/// 邮件内容类型
/// </summary>
public enum MailContentType
{
    /// <summary>
    /// Numbering starts at 1, so an uninitialized field of this type holds 0, which matches no
    /// member.
    /// </summary>
    Item = 1,
    Card = 2,
    Activity = 3,
}

//邮件的状态
public enum MailStatus
{
    /// <summary>
    /// None gets 0 implicitly as the first member, and the rest are explicitly 1 to 3. The same
    /// numbers mean different states in TaskStatus, where 2 is Doing rather than Read and 3 is
    /// Over.
    /// </summary>
    None,
    //获得奖励
    Reward = 1,
    //已读
    Read = 2,
    //正在做
    Doing = 3,
}

/// <summary>
/// 战斗中使用的特效类型
/// </summary>
public enum ModelType
{
    /// <summary>
    /// There are only three values, with wide gaps: 0, 1000 and 5000. A cast from any other integer
    /// still compiles and yields an unnamed value.
    /// </summary>
    None = 0,
    /// <summary>
    /// 角色;
    /// </summary>
    Character = 1000,
    /// <summary>
    /// 场景
    /// </summary>
    Scene = 5000,

}

/// <summary>
/// 移动方式类型;
/// </summary>
public enum MoveBehaviorType
{
    /// <summary>
    /// EnumLabel attaches the given string to each member. Values start at 1, so 0 is not a named
    /// member.
    /// </summary>
    [EnumLabel("直线")]
    MoveStraight = 1,
    [EnumLabel("贝塞尔")]
    MoveBezier = 2,
}

public enum POOLOBJ_TYPE
{
    /// <summary>
    /// NONE is 0 and the rest count on from it. NOTHING sits between SCENE_GRID and BATTLE_CARD, so
    /// it takes 3 and BATTLE_CARD takes 4.
    /// </summary>
    NONE = 0,
    CHARACTER,
    SCENE_GRID,
    NOTHING,
    BATTLE_CARD,
};

/// <summary>
/// 场景操作状态
/// </summary>
public enum SceneOperateStateType
{
    None = 0,
    WatchBattleCard,
    DragBattleCard,
    UseAttack,
    UseTakeSkill,
}

/// <summary>
/// 包类型
/// </summary>
public enum PackageType
{
    /// <summary>
    /// Each member's identifier and its EnumLabel string are the same text. Values run explicitly
    /// from 1 to 7, so reordering the members leaves them unchanged and 0 matches no member.
    /// </summary>
    [EnumLabel("外网测试")]
    外网测试 = 1,
    [EnumLabel("港澳台ios_ucloud服务器")]
    港澳台ios_ucloud服务器 = 2,
    [EnumLabel("港澳台Test_ios_ucloud")]
    港澳台Test_ios_ucloud = 3,
    [EnumLabel("商务包")]
    商务包 = 4,
    [EnumLabel("内网包")]
    内网包 = 5,
    [EnumLabel("渠道First包")]
    渠道First包 = 6,
    [EnumLabel("固平包")]
    固平包 = 7,

}

/// <summary>
/// 类型
/// </summary>
public enum PersonDataType
{
    ViewOwnInformation = 0,    // 查看自己的个人信息
    ViewOtherPlayerInformation = 1,  // 查看玩家信息
}


/// <summary>
/// 卡牌上架状态
/// </summary>
public enum ShopState
{
    /// <summary>
    /// After None at 0, discount and grounding each have a Before, a current and an After member:
    /// discount takes 1 to 3 and grounding takes 4 to 6.
    /// </summary>
    None = 0,
    DiscountBefore,
    Discounting,
    DiscountAfter,
    GroundingBefore,
    Grounding,
    GroudingAfter,
}

//关卡状态
public enum StageStatus
{
    UnOpened = 0,
    Open = 1,
    Pass = 2,
}

//店铺类型
public enum StoreType
{
    //小匠铺
    ChamberStoresPanel = 1,
    //店铺消息
    MyStoreMessagePanel = 2,
    //系统商店
    SystemStorePanel = 3,
}
// 维度的Type
public enum SystemType
{
    /// <summary>
    /// 抽卡
    /// </summary>
    [EnumLabel("抽卡")]
    ChouKa = 31,

    /// <summary>
    /// 卡牌升级
    /// </summary>
    [EnumLabel("卡牌升级")]
    CardUpgrade = 41,

    /// <summary>
    /// 排位赛
    /// </summary>
    [EnumLabel("排位赛")]
    RankMatch = 51,
    /// <summary>
    /// 双选赛
    /// </summary>
    [EnumLabel("双选赛")]
    DoubleSelectMatch = 61,

    /// <summary>
    /// 冒险
    /// </summary>
    [EnumLabel("冒险")]
    MaoXian = 71,

    /// <summary>
    /// 卡组
    /// </summary>
    [EnumLabel("卡组")]
    CardGroup = 81,

    /// <summary>
    /// 道具
    /// </summary>
    [EnumLabel("道具")]
    Prop = 91,

    /// <summary>
    /// 签到
    /// </summary>
    [EnumLabel("签到")]
    Sign = 101,

    /// <summary>
    /// 首冲
    /// </summary>
    [EnumLabel("首冲")]
    FirstChange = 111,

    /// <summary>
    /// 活动
    /// </summary>
    [EnumLabel("活动")]
    Activity = 121,

    /// <summary>
    /// 战队
    /// </summary>
    [EnumLabel("战队")]
    Team = 131,

    /// <summary>
    /// 交易所;
    /// </summary>
    [EnumLabel("交易所")]
    ExchangeUI = 141,

    /// <summary>
    /// 任务;
    /// </summary>
    [EnumLabel("任务")]
    TaskUI = 151,

    /// <summary>
    /// 试炼挑战;
    /// </summary>
    [EnumLabel("实临挑战")]
    TrialUI = 161,

    /// <summary>
    /// 试炼之间;
    /// </summary>
    [EnumLabel("试炼之间")]
    ExpeditionUI = 171,
}
/// <summary>
/// Values are explicit and contiguous from None at 0 to SystemMailConfig at 39, so the next unused
/// number is 40.
/// </summary>
public enum TableType
{
    None = 0,
    CardConfig = 1,
    CardSkinConfig = 2,
    BattleExpansionConfig = 3,
    topupConfig = 4,
    CupConfig = 5,
    PedestalConfig = 6,
    CardBackConfig = 7,
    CardCollectConfig = 8,
    AvatarConfig = 9,
    AvatarBorderConfig = 10,
    SummonerFigureConfig = 11,
    ShopPageConfig = 12,
    PackageConfig = 13,
    CardDeckConfig = 14,
    GloryTitleConfig = 15,
    ItemConfig = 16,
    ArenaConfig = 17,
    CardCollectEditionConfig = 18,
    RandomNameCNConfig = 19,
    BuffDisplayConfig = 20,
    BattleStageConfig = 21,
    BattleConfig = 22,
    BattleDataConfig = 23,
    TournamentConfig = 24,
    TournamentSeasonConfig = 25,
    TaskConfig = 26,
    DialogConfig = 27,
    SkillConfig = 28,
    ActivityConfig = 29,
    GuideConfig = 30,
    ActivityTaskConfig = 31,
    DailySignConfig = 32,
    SystemConfig = 33,
    MagicContainerConfig = 34,
    LoadTextConfig = 35,
    LightsConfig = 36,
    DailySignConfig_102001 = 37,
    TimeTreasureConfig = 38,
    SystemMailConfig = 39,
}

public enum ResourceType
{
    None = 0,
    UI = 1,
    Model = 2,
    Texture = 3,
    Scene = 4,
    Shaders = 5,
    Materials = 6,
}

/// <summary>
/// 删除主题
/// </summary>
public enum ThemeType
{
    /// <summary>
    /// None is 2 here, not 0, so the zero default of this type is Havnot rather than None.
    /// </summary>
    Havnot = 0,
    Already = 1,
    None = 2,
    Can = 3,
}

/// <summary>
/// Achievement状态
/// </summary>
public enum TaskStatus
{
    /// <summary>
    /// This enum has the same names and numbers as TrialStatus below, but it is a distinct type, so
    /// converting between them needs an explicit cast.
    /// </summary>
    None = 0,
    Reward = 1,
    Doing = 2,
    Over = 3,
}

/// <summary>
/// 任务类型
/// </summary>
public enum TaskType
{
    /// <summary>
    /// 主线任务
    /// </summary>
    Main = 1,
    /// <summary>
    /// 固定日常
    /// </summary>
    FixedNormal = 2,
    /// <summary>
    /// 随机日常
    /// </summary>
    RandomNormal = 3,
    /// <summary>
    /// 赛季
    /// </summary>
    Reward = 4,
    /// <summary>
    /// 活动
    /// </summary>
    Activity = 5,

}

/// <summary>
/// 排行任务状态
/// </summary>
public enum TrialStatus
{
    None = 0,
    Reward = 1,
    Doing = 2,
    Over = 3,
}

/// <summary>
/// SDK类型
/// </summary>
public enum SDKType
{
    /// <summary>
    /// Implicit values run from None at 0 to GooglePlayGame at 5.
    /// </summary>
    None,
    Official, //官方
    Facebook,
    GameCenter,
    ZaldeVex,
    GooglePlayGame,
}

public enum ServerType
{
    ownServer = 0,
    reServer,
    allServer,
}
public enum TooltipType
{
    OkCancle,
    Ok,
    SmallTip,
    SmallTip_2,
    SmallTipLoop,
    FightChange,
}

//文本转预设的字体类型
public enum TextProFontType
{
    Button = 0,
    Text = 1,
}

public enum UILayoutType
{
    Vertical = 0,
    Horizontal,
}

/// <summary>
/// 面板类型
/// </summary>
public enum UIType
{
    /// <summary>
    /// Apart from None at 0, the members are implicit and in mostly alphabetical order, so
    /// AchievementAwardUI is 1 and AchievementDetailUI is 2. A new panel placed in its alphabetical
    /// position renumbers every member after it.
    /// </summary>
    None = 0,

    AchievementAwardUI,
    AchievementDetailUI,
    AchievementFinishUI,
    AchievementUI,
    ActivityUI,
    AnnouncementUI,
    ArenaAwardUI,
    ArenaChoiceCardsUI,
    ArenaUI,
    AwardDetailUI,
    AwardTipUI,
    AwardUI,
    BattleResultUI,
    BattleUI,
    BuyGoodUI,
    CameraTestUI,
    CardChoiceUI,
    CardDetailUI,
    CardEntranceUI,
    CardExplainUI,
    CardGroundingUI,
    CardGroupGetUI,
    CardGroupInitUI,
    CardGroupModule,
    CardGroupSelectUI,
    CardModelDisplayUI,
    CardPackResultUI,
    CardPriceUI,
    CardReplaceUI,
    CardsShowUI,
    CardThemeUI,
    CardTopicUI,
    CardUpgradeUI,
    ChatUI,
    ChoicesNumberUI,
    ColorPointDescUI,
    ColorPointEditUI,
    ColorPointRuleUI,
    ColorPointTipUI,
    CommentUI,
    CompareNotesUI,
    CompareTipUI,
    CorrelationUI,
    CounterpartResultUI,
    CouponUI,
    CreatePersonShopUI,
    DeckUI,
    DisassembleDetailsUI,
    DisassembleUI,
    EditCardUI,
    EmailUI,
    ExChangeNumberUI,
    ExpeditionUI,
    FeedbackUI,
    FigureBuyFilterUI,
    FigureChangUI,
    FigureInfoUI,
    FirstChangeUI,
    FriendInfoUI,
    FriendsListUI,
    GradeInheritanceUI,
    GuideUI,
    HistoryPreviewUI,
    HistorySeasonUI,
    ItemComeUI,
    ItemInfoUI,
    LimitedNumberUI,
    LiveUI,
    LoadingUI,
    LoginUI,
    LookCardUI,
    LookEditCardUI,
    LookFilterUI,
    LuckDrawUI,
    MainUI,
    MatchUI,
    ModifyNameUI,
    NoTeamUI,
    OfficialShopUI,
    OpenCardAwardUI,
    OpenCardBagUI,
    OtherStoresUI,
    PersonalStoreUI,
    PersonnalDataUI,
    PictorialUI,
    PictureUI,
    PoltUI,
    PropNumberUI,
    PropUI,
    RankPreviewUI,
    RankRecordUI,
    RankRulesUI,
    RankUI,
    RechristenUI,
    RecommondPlayerUI,
    RecommondUI,
    ReconnectBattleUI,
    RegisterUI,
    RelatedUI,
    ReplaceCardUI,
    ResolveUI,
    ResultUI,
    ReviseHeadUI,
    RewardDetailUI,
    RiddleUI,
    RoleChoicesUI,
    SearchFriendUI,
    SecondUIPanel,
    ServerListUI,
    SetUI,
    ShareCardsUI,
    ShopInUI,
    ShopUI,
    SignUI,
    SkillInfoUI,
    StageChapterUI2,
    StageLoadingUI,
    StageStudyUI,
    StageUI,
    StageUI2,
    StageUnlockUI,
    StartUI,
    StoreRenewUI,
    SummerExpUpgradeUI,
    SystemCardModelUI,
    SystemUnlockUI,
    TaskUI,
    TeamDynamicUI,
    TeamInviteUI,
    TeamLogoUI,
    TeamReqUI,
    TeamUI,
    TextDetailUI,
    TooltipUI,//详细信息界面
    TopicUnlockUI,//话题UI
    TournamentUI,//比赛界面
    TrialAwardUI,//实力挑战结算
    TrialBookUI,//实力挑战书
    TrialResultUI,//试炼结算
    TrialUI,//试炼成就界面
    UpgradeUI,//升级界面
    VSUI,//战斗开始
    WaitingUI,//战斗等待界面
    WinConditionsUI //胜场条件
}

//声音等级
public enum VolumeLevel
{
    /// <summary>
    /// Values rise from Mute at 0 to Max at 3, so a numeric comparison of two levels follows the
    /// declared order.
    /// </summary>
    Mute = 0,// 静音
    Low,// 低
    Medium,// 中
    Max, // 高
}

#region 战报相关
/// <summary>
/// Internal, so it can be used only within its own assembly; Time is 0 and Rank is 1.
/// </summary>
internal enum ScrollViewType
{
    //战报界面
    Time,
    Rank,
}
#endregion
#region 活动相关
public enum ShopLabel
{
    /// <summary>
    /// All comes first with 0, so the default value of a ShopLabel is All.
    /// </summary>
    All,//全部    
    SaleTreasureCard,//出售珍宝
    SaleCivilianCard,//出售平民
    FlashCard,//闪购
}
public enum ReadStateType
{
    /// <summary>
    /// None is explicitly 0 and the rest count on from it; DynamicComment, the last member, is 10.
    /// </summary>
    None = 0,
    EachFriend,//大师信息
    GuanZhu,      //关注
    MoShengRen,     //陌生人
    QianDao,        //签到活动
    Task,           //任务活动
    HUD,//内置红点
    ONLINE,//手机在线
    JINCAI,//进菜点击
    AllActivity,//活动界面

    DynamicComment//潮流评论信息
}
#endregion
