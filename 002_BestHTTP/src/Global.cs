/// <summary>
/// 活动定义: values of msg_ActivityData.itype, window_temp and is_open.
/// </summary>
public static class Global
{
    /// <summary>
    /// itype; ActivityItem shows 1 with the sign dot, 2 the task dot, 7 the online dot.
    /// </summary>
    public enum Act_Type
    {
        Activity_Type_Sign = 1,
        Activity_Type_Task = 2,
        Activity_Type_Online = 7,
        Activity_Type_PurchaseGift = 8,
    }

    /// <summary>
    /// window_temp of the login pop-ups: 3 the sign window, 4 the picture (ad) window; the same
    /// numbers ActivityPanel opens its sign and picture templates for.
    /// </summary>
    public enum Act_window_temp
    {
        Activity_addin = 3,
        Activity_aded = 4,
    }

    /// <summary>
    /// is_open: 1 open; an event done with is set to Act_finish in place.
    /// </summary>
    public enum Act_Is_open
    {
        Act_finish = 2,
    }
}
