/*
 * Shows a reconnecting indicator between the start and end reconnect messages. On a hand-reconnect
 * request it opens a single Retry/Exit dialog. Retry shows the waiting UI and runs the stored
 * callback. Exit removes the battle when one is entered, and otherwise quits the application.
 */
using UnityEngine;
using System;

public class ReconnectPanel : UISinglePanel {
    public GameObject ReconnectingObj;
    private bool _tip;
    private Action _okCallback;

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void Init()
    {
        base.Init();
        ReconnectingObj.gameObject.SetActive(false);
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.START_RECONNECT_SOCKET.ToString(), OnStartReconnectSocket);
        Messenger.AddListener(MSG_UI.END_RECONNECT_SOCKET.ToString(), OnEndReconnectSocket);
        Messenger.AddListener<Action>(MSG_UI.HAND_RECONNECT.ToString(), OnHandReconnect);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.START_RECONNECT_SOCKET.ToString(), OnStartReconnectSocket);
        Messenger.RemoveListener(MSG_UI.END_RECONNECT_SOCKET.ToString(), OnEndReconnectSocket);
        Messenger.RemoveListener<Action>(MSG_UI.HAND_RECONNECT.ToString(), OnHandReconnect);
    }

    private void OnStartReconnectSocket () {
        ReconnectingObj.gameObject.SetActive(true);
    }

    private void OnEndReconnectSocket () {
        ReconnectingObj.gameObject.SetActive(false);
        WaitingUI.Instance.CloseWaitingUI(50);
	}

    private void OnHandReconnect(Action okCallback) {
        // _tip stops a second request from opening another dialog while one is open. The first
        // request's callback is kept, and later ones are dropped until a button clears the flag.
        if(!_tip) {
            _okCallback = okCallback;
            WaitingUI.Instance.CloseWaitingUI(50);
            TooltipUI.Instance.OpenOKCancelTooltip(
	            TextUtil.SocketError ,
                TextUtil.Retry,
                TextUtil.Exit,
                OKCallback,
                cancleCallback, 100, false);
            _tip = true;
        }
    }

    private void OKCallback() {
        _tip = false;
        // With no stored callback, Retry only clears the flag and opens nothing.
        if(_okCallback != null) {
            WaitingUI.Instance.OpenWaitingUI(null, 10f, 93f, 50);
            _okCallback();
        }
    }

    private void cancleCallback() {
        _tip = false;
        if(Singleton<BattleManager>.Instance.IsEnterBattle) {
            Singleton<BattleManager>.Instance.RemoveBattle();
        } else {
            Application.Quit();
        }
    }
}
