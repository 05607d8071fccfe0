/// <summary>
/// 举报数据
/// </summary>
public class WebMsgBase
{
    /// <summary>
    /// Stays 0 unless a value is written into it.
    /// </summary>
    public int return_code = 0;
}
