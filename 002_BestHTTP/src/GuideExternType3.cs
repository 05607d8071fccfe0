/// <summary>
/// GuideFlag.GuideExternId marks for guide steps (GuideParam6 in the guide table).
/// </summary>
public enum GuideExternType3
{
    CardColorCard = 1,
}
