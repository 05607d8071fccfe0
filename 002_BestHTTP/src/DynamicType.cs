/// <summary>
/// Feed categories in lowercase names, numbered 0 to 4 in declaration order.
/// </summary>
public enum DynamicType
{
    handpick,
    cattention,
    myself,
    otherplayer,
    aboutMe,
}
