/// <summary>
/// 引导路线类型
/// </summary>
public enum GuideBehaviourType
{
    /// <summary>
    /// 属性
    /// </summary>
    None = 0,

    /// <summary>
    /// 点击按钮
    /// </summary>
    ClickBtn = 1,

    /// <summary>
    /// 使用战斗卡片
    /// </summary>
    UseBattleCard = 2,

    /// <summary>
    /// 移动英雄
    /// </summary>
    MoveHero = 3,

    /// <summary>
    /// 攻击英雄
    /// </summary>
    AttackHero = 4,

    /// <summary>
    /// 播放图片
    /// </summary>
    PlayPicture = 5,

    /// <summary>
    /// 战斗描述
    /// </summary>
    BattleDesc = 6,

    /// <summary>
    /// 选中目标
    /// </summary>
    SelectGrid = 7,

    /// <summary>
    /// 剧情
    /// </summary>
    Polt = 8,

    /// <summary>
    /// 关闭界面
    /// </summary>
    CloseUI = 9,
}
