public static class AvatarHelper
{
    /// <summary>
    /// The uploaded icon (id 0) first, then by show_order and id.
    /// </summary>
    public static int AvartarSort(AvatarConfig.avatar a, AvatarConfig.avatar b)
    {
        if (a.id == 0 || b.id == 0)
        {
            return (a.id == 0 ? 0 : 1) - (b.id == 0 ? 0 : 1);
        }
        int result = a.show_order.CompareTo(b.show_order);
        return result != 0 ? result : a.id.CompareTo(b.id);
    }
}
