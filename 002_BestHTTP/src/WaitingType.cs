/// <summary>
/// WaitingUI levels: a payment wait (2) outranks the plain level-1 waits, so they cannot close it.
/// </summary>
public static class WaitingType
{
    public const int Pay = 2;
}
