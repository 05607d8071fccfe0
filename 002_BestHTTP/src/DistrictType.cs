/// <summary>
/// Regions pinned to values 1 to 3, so a default zero matches none of them.
/// </summary>
public enum DistrictType
{
    ChineseMainland = 1,
    Tailand = 2,
    HongKong = 3,
}
