/*
 * UISinglePanel whose page index only subclasses can set.
 */
using NorlaLix;

public class ShopPagePanel : UISinglePanel
{
    public int PageIndex { get; protected set; }
}
