/// <summary>
/// ParameterConfig ids: the system store refresh cost in tickets (base + add per refresh, at most
/// max), beside the store's 707.
/// </summary>
public static class ParameterEnum
{
    public const int SystemStoreRefetTickBase = 708;
    public const int SystemStoreRefetTickAdd = 709;
    public const int SystemStoreRefetTickMax = 710;
}
