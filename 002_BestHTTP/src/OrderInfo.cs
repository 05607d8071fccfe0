/// <summary>
/// JSON envelope whose data holds the server-issued order id and product id.
/// </summary>
public class WebOrderInfoBase : WebMsgBase
{
    public WebOrderInfo data;
}

public class WebOrderInfo
{
    public string orderid;
    public string product_id;
}
