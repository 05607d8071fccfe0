/// <summary>
/// Energy item colours Blue, Green and Purple, numbered 0 to 2.
/// </summary>
public enum EnergyItemType
{
    Blue,
    Green,
    Purple,
}
