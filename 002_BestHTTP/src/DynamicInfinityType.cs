/// <summary>
/// Layout axis for dynamic infinity lists: Vertical is 0 and Horizontal is 1.
/// </summary>
public enum DynamicInfinityType
{
    Vertical,
    Horizontal,
}
