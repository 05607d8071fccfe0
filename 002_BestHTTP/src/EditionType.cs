/// <summary>
/// Edition choices pinned to 1 through 3, so a default zero matches none of them.
/// </summary>
public enum EditionType
{
    EditionOne = 1,
    EditionTwo = 2,
    EditionThree = 3,
}
