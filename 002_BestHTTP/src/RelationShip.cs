namespace MSG
{
    /// <summary>
    /// msg_FriendData.relation as the server sends it, seen from the local player.
    /// </summary>
    public enum RelationShip
    {
        RS_None = 0,
        /// <summary>
        /// The player follows them (one way).
        /// </summary>
        RS_Fellow = 1,
        /// <summary>
        /// They follow the player (one way).
        /// </summary>
        RS_Fans = 2,
        /// <summary>
        /// Mutual follow.
        /// </summary>
        RS_Friend = 3,
    }
}
