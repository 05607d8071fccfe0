/// <summary>
/// How a look was obtained, with None at 0 before the real sources.
/// </summary>
public enum GetLookType
{
    None,
    //初始获得
    InitGet,
    Achievement,
    Buy,
    CardDelivery,
}
