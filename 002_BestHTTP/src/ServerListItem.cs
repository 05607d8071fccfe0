/*
 * One row of the server list: it shows the server's name and a state icon loaded by state number,
 * and appends the player's name on that server when the login data holds a player for it. Clicking
 * the row stores the matching server as the selected one, broadcasts the selection notice and
 * closes the server list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ServerListItem : UIItemBase<Server>, IPointerClickHandler
{
    public Text serverName;
    public Image serverState;
    private List<DBPlayerData> playerDatas;

    protected override void AddListener()
    {
        base.AddListener();
    }

    protected override void ReleaseListener()
    {
        base.ReleaseListener();
    }

    protected override void Init()
    {
        base.Init();
        if (Singleton<ProxyLogin>.Instance.LoginMsg != null)
        {
            // The player list is read in Init, so SetData adds names only when login data existed
            // at that time.
            playerDatas = Singleton<ProxyLogin>.Instance.LoginMsg.player_data;
        }
    }

    protected override void OnLoad()
    {
        base.OnLoad();
    }

    public override void SetData(Server data)
    {
        base.SetData(data);
        serverName.text = data.name;
        serverState.sprite = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadSprite(string.Format("Picture/Server/icon_g_{0}", data.state));

        if (playerDatas != null)
        {
            foreach (var item in playerDatas)
            {
                if (item.server_id == data.server_id)
                {
                    serverName.text = data.name + "\r\n<color=#00FFFFFF>" + item.player_name + "</color>";
                    // Only the first player found for the server is shown.
                    break;
                }
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (_data != null)
        {
            Singleton<ProxyLogin>.Instance.selectServer = Singleton<ProxyLogin>.Instance.GetServerListByID(_data.server_id);
            Messenger.Broadcast(Define.SelectServerUI_Notify);
            Singleton<UIManager>.Instance.CloseUI(UIType.ServerListUI);
        }
    }
}
