/// <summary>
/// 引导步骤保存时机类型
/// </summary>
public enum GuideSaveTimeType
{
    /// <summary>
    /// 开始时保存
    /// </summary>
    SaveInStart = 0,

    /// <summary>
    /// 结束时保存
    /// </summary>
    SaveInEnd
}
