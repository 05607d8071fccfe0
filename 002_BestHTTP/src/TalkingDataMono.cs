/*
 * Wraps the TalkingDataGA analytics calls. The SDK starts on the first Update with the configured
 * key and the bootstrap channel type, and it ends when the object is destroyed. The static
 * Instance, set in Awake, gives other code access to SetAccount and OnEvent.
 */
using System.Collections.Generic;
using UnityEngine;
using static Define;

public class TalkingDataMono : MonoBehaviour
{
    public static TDGAAccount Account;
    public static TalkingDataMono Instance;

    private bool _start;
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {
        // _start limits the SDK start to the first frame in which this component updates.
        if (!_start)
        {
            Debug.Log("Unity SDK  init begin " + LanteBex_Bootstrap.Instance.ChannelType);

            TalkingDataGA.OnStart(GameConfig.Instance.TalkingDATA.Key, LanteBex_Bootstrap.Instance.ChannelType.ToString());

            Debug.Log("Unity SDK  init completed ");
            _start = true;
        }
    }

    public void SetAccount()
    {
        // Without player data no account is set; otherwise the id, name, type and server name are
        // taken from the login data.
        if (ProxyLogin.Instance.GetDbPlayerData() == null)
        {
            return;
        }
        Account = TDGAAccount.SetAccount(ProxyLogin.Instance.GetDbPlayerData().player_id);
        Account.SetAccountName(ProxyLogin.Instance.GetDbPlayerData().player_name);
        Account.SetAccountType(AccountType.TYPE10);
        Account.SetGameServer(ProxyLogin.Instance.GetServerListByID(ProxyLogin.Instance.GetDbPlayerData().server_id).name);
    }

    private void OnDestroy()
    {
        TalkingDataGA.OnEnd();
    }

    public void OnEvent(string actionId, Dictionary<string, object> parameters = null)
    {
        if (parameters == null)
        {
            // A null parameter set becomes an empty dictionary, so neither the loop nor the SDK
            // call ever gets null.
            parameters = new Dictionary<string, object>();
        }
        RENMERIODebuger.LogError("OnEvent : " + actionId);
        foreach (var item in parameters)
        {
            RENMERIODebuger.LogError("key : " + item.Key + "\t\tvalue" + item.Value);
        }

        TalkingDataGA.OnEvent(actionId, parameters);
    }
}
