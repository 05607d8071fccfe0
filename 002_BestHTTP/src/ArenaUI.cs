/*
 * Hosts the arena screen and shows one sub-panel at a time, chosen by the arena state from
 * ProxyArena. State 0 shows entry, 2 shows waiting for a match and 5 shows card change, with
 * states 1 and 6 treated as 2. It forwards load, init and listener calls to every sub-panel,
 * switches panels whenever the state-change message arrives, and opens the match screen when
 * matching succeeds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArenaUI : BaseUI
{
    public ArenaOutPanel ArenaOutPanel;
    public ArenaWaitMatchPanel ArenaWaitMatchPanel;
    public ArenaChangeCardPanel ArenaChangeCardPanel;

    public Button CloseBtn;

    public GameObject FxClound;

    private Dictionary<int, UISinglePanel> _panels = new Dictionary<int, UISinglePanel>();

    /// <summary>
    /// Key of the open panel; -1 means none. Init resets it, so the first UpdateUI opens a panel
    /// without closing another.
    /// </summary>
    private int _curPanel = -1;

    public override void AddListener()
    {
        base.AddListener();

        // _panels is filled in OnLoad, so sub-panels get their listeners only if OnLoad has
        // already run.
        foreach (var item in _panels.Values)
        {
            item.AddListener();
        }
        Messenger.AddListener(MSG_ARENA.MSG_ARENA_STATE_CHANGE.ToString(), UpdateUI);
        //匹配成功
        Messenger.AddListener(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString(), OnStartMatchSuccess);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        foreach (var item in _panels.Values)
        {
            item.ReleaseListener();
        }
        Messenger.RemoveListener(MSG_ARENA.MSG_ARENA_STATE_CHANGE.ToString(), UpdateUI);
        Messenger.RemoveListener(MSG_UI.MSG_UI_START_MATCH_SUCCESS.ToString(), OnStartMatchSuccess);
    }

    /// <summary>
    /// 每次打开ArenaUI的时候
    /// </summary>
    public override void Init()
    {
        base.Init();
        _curPanel = -1;
        foreach (var item in _panels.Values)
        {
            item.Init();
            item.ClosePanel();
        }
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _panels.Add(0, ArenaOutPanel);
        _panels.Add(2, ArenaWaitMatchPanel);
        _panels.Add(5, ArenaChangeCardPanel);
        

        foreach (var item in _panels.Values)
        {
            item.OnLoad();
        }
        CloseBtn.onClick.AddListener(Invoke_Close);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        FxClound.gameObject.SetActive(false);

        int state = Singleton<ProxyArena>.Instance.GetCurState();
        if (state == 6 || state == 1)
        {
            state = 2;
        }

        Debug.LogError("curState: " + state + " _curPanel: " + _curPanel);
        if(_curPanel != state)
        {
            // Leaving the card-change panel with at least one slot filled shows the success tip.
            if (_curPanel==5 &&ArenaChangeCardPanel.IsChoiceCard())
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip,TextUtil.Arena_Change_Card_Sucess, null);
            }
            // Going from entry to waiting plays the cloud effect and delays the switch by one
            // second. ShowCurrentPanel then reads the state again, makes the switch and hides the
            // cloud two seconds later.
            if (state == 2 && _curPanel == 0)
            {
                FxClound.gameObject.SetActive(true);
                Invoke("ShowCurrentPanel", 1.0f);
                return;

            }
            // The old panel is closed only when the new state also has a panel, so a state with no
            // panel leaves the current panel open and still updating.
            if(_panels.ContainsKey(_curPanel) && _panels.ContainsKey(state))
            {
                _panels[_curPanel].ClosePanel();
            }
            if(_panels.ContainsKey(state))
            {
                _curPanel = state;
                _panels[_curPanel].OpenPanel();
            }
        }
        if (_panels.ContainsKey(_curPanel))
        {
            _panels[_curPanel].UpdateUI();
        }
    }

    private void CloseFx()
    {
        FxClound.gameObject.SetActive(false);
    }

    private void ShowCurrentPanel()
    {
        int state = Singleton<ProxyArena>.Instance.GetCurState();
        if (state == 6 || state == 1)
        {
            state = 2;
        }
        if (_curPanel != state)
        {
            if (_panels.ContainsKey(_curPanel) && _panels.ContainsKey(state))
            {
                _panels[_curPanel].ClosePanel();
            }
            if (_panels.ContainsKey(state))
            {
                _curPanel = state;
                _panels[_curPanel].OpenPanel();
                FxClound.gameObject.SetActive(true);
            }
        }
        if (_panels.ContainsKey(_curPanel))
        {
            _panels[_curPanel].UpdateUI();
        }
        Invoke("CloseFx", 2f);
    }
    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        // Every sub-panel is closed before the base close, which also stops the entry panel's
        // countdown.
        foreach (UISinglePanel item in _panels.Values)
        {
            item.ClosePanel();
        }
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);
    }

    public void OnStartMatchSuccess()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.MatchUI);
        Messenger.Broadcast(Define.StartEnterMatch_Notify);
    }

    public void Invoke_Desc()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.ArenaAwardUI);
    }
}
