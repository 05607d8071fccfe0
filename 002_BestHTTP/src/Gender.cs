/// <summary>
/// Player gender, with UNKNOW at 0 as the default value.
/// </summary>
public enum Gender
{
    UNKNOW,
    MALE,
    FEMALE,
}
