/// <summary>
/// A UI panel with two handlers that open the personal or official store; the personal one first
/// requests the player's card shop list.
/// </summary>
public class ShopInUI : BaseUI {

    public ShopInUI() { }

    public override void Init() {
        base.Init();
    }
    //点击个人神经商城
    public void Invoke_PersonalStore() {
        DBPlayerData playerData = Singleton<ProxyLogin>.Instance.GetDbPlayerData();
        // int.Parse throws if player_id is not a whole number, so the store UI would not open.
        Singleton<ProxyStore>.Instance.MSG_CARD_SHOP_LIST_REQ(int.Parse(playerData.player_id));
        Singleton<UIManager>.Instance.OpenUI(UIType.PersonalStoreUI);
    }

    public void Invoke_OpenSystemStore() {
        Singleton<UIManager>.Instance.OpenUI(UIType.OfficialShopUI);
    }
}
