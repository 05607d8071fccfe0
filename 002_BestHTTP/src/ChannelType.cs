/// <summary>
/// Distribution channels pinned to values 1 through 6, each with a display label.
/// </summary>
public enum ChannelType
{
    [EnumLabel("AppStore")]
    AppStore = 1,
    [EnumLabel("Android")]
    Android = 2,
    [EnumLabel("iOS")]
    iOS = 3,
    [EnumLabel("小米")]
    MI = 4,
    [EnumLabel("九游UC")]
    UC = 5,
    [EnumLabel("GooglePlay")]
    GooglePlay = 6,
}
