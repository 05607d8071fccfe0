/// <summary>
/// Internal chat channel toggle choices, with NONE at 0.
/// </summary>
internal enum ChannelToggleType
{
    NONE,
    FIRST,
    TEAM,
    GM,
}
