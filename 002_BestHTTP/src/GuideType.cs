/// <summary>
/// 引导类型
/// </summary>
public enum GuideType
{
    /// <summary>
    /// 系统引导
    /// </summary>
    SystemGuide = 1,

    /// <summary>
    /// 战斗引导
    /// </summary>
    BattleGuide = 2,

    /// <summary>
    /// UI引导
    /// </summary>
    UIGuide = 3
}
