/// <summary>
/// Online state of a friend (msg_FriendData.is_online), the numbers TextUtil.GetStateTxt shows.
/// </summary>
public enum FRIEND_STATE
{
    OFFLINE = 0,
    ONLINE = 1,
    MUL_GROUP_MATCH = 2,
    FIGHTING = 3,
    TOURNAMENT = 4,
    COUNTPKING = 5,
    LEAGUE_FIGHT_STATE = 6,
}
