/// <summary>
/// Socket 帧头：4 字节总长（含帧头）+ 4 字节协议号，其后为消息体。
/// </summary>
public static class Constants
{
    public const int HEAD_DATA_LEN = 4;
    public const int HEAD_TYPE_LEN = 4;
    public const int HEAD_LEN = HEAD_DATA_LEN + HEAD_TYPE_LEN;
}
