/// <summary>
/// Card filter limits: costs of COST_MAX and above count as one group (as CardFilter uses 8).
/// </summary>
public enum ECardConfig
{
    COST_MAX = 8,
}
