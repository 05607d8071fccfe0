/// <summary>
/// Where FriendInfoUI was opened from; 7 is a rank list, as GloryGridItem passes.
/// </summary>
public enum SocialFriendsState
{
    Rank = 7,
}
