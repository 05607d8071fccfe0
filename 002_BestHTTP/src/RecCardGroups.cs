/// <summary>
/// 推荐卡组: one row of RecommendCardGroup.
/// </summary>
public class RecCardGroups
{
    public RecommendCardGroup.recommendcardgroup Config { get; private set; }

    public RecCardGroups(int id)
    {
        Config = RecommendCardGroup.FindrecommendcardgroupById(id, false);
    }
}
