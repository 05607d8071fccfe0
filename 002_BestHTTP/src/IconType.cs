/// <summary>
/// Internal icon kinds pinned to the explicit values 20 and 35.
/// </summary>
internal enum IconType
{
    RECHARGE = 20,
    CONSUME = 35,
}
