/// <summary>
/// Season history views Normal, Max and Imprint, numbered 0 to 2.
/// </summary>
public enum HistorySeasonType
{
    Normal,
    Max,
    Imprint,
}
