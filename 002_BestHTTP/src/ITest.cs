/// <summary>
/// Single Test entry point for test hooks.
/// </summary>
public interface ITest
{
    void Test();
}
