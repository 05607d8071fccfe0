/// <summary>
/// Whether an explanation shows as a picture (0) or as text (1).
/// </summary>
public enum ExplainShowType
{
    PicType,
    TextType,
}
