/// <summary>
/// msg_TeamData.team_condition: 0 free to join, 1 closed, 2 by approval.
/// </summary>
public enum Team_Condition
{
    CONDITION_NO = 0,
}
