/*
 * Blocking wait overlay with priority levels and a timeout. Instance returns the current
 * WaitingUI, opening it through UIManager when absent. OpenWaitingUI shows the panel, tints the
 * mask and starts a timer that Update advances; when the timer runs out, the overlay closes and
 * the timeout callback runs once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using NorlaLix;

public class WaitingUI : BaseUI
{
	public  static WaitingUI Instance
    {
        get
        {
            WaitingUI ui = Singleton<UIManager>.Instance.GetCurUI(UIType.WaitingUI) as WaitingUI;
            if (ui == null)
            {
                Singleton<UIManager>.Instance.OpenUI(UIType.WaitingUI);
            }
            ui = Singleton<UIManager>.Instance.GetCurUI(UIType.WaitingUI) as WaitingUI;
            if (ui == null)
            {
                RENMERIODebuger.LogError("代码错误，界面没有正常打开");
            }
            return ui;
        }
    }

    public Image Mask;

    public GameObject Panel;

    private bool _open;
    private float _timeOut;
    private float _openTiming;

    private Action _timeOutCallback;

    private int _curLevel;

    public void OpenWaitingUI(Action timeOutCallback = null, float timeOut = 5f, float alpha = 93, int level = 1)
    {
        // A request is ignored while a higher level is showing. An equal or higher level replaces
        // the callback, timeout and tint. A _curLevel of 0 means nothing is showing.
        if (_curLevel != 0 && level < _curLevel)
        {
            return;
        }
        _curLevel = level;
        _timeOutCallback = timeOutCallback;
        Panel.gameObject.SetActive(true);
        _open = true;
        _timeOut = timeOut;
        _openTiming = 0f;
        // alpha is on a 0-255 scale: the default of 93 gives 93/255, about 0.36.
        Mask.color = new Color(Mask.color.r, Mask.color.g, Mask.color.b, alpha / 255f);
    }

    public void CloseWaitingUI(int level = 1)
    {
        // Only a request at the current level or higher can close it; Update's timeout closes with
        // the current level, so it closes whatever level is showing.
        if (level < _curLevel)
        {
            return;
        }
        Panel.gameObject.SetActive(false);
        _open = false;
        _curLevel = 0;
    }

	public override void AddListener()
	{
		base.AddListener();
	}

	public override void ReleaseListner()
	{
		base.ReleaseListner();
	}

	public override void Init()
	{
		base.Init();
        // This closes with level 1, so it hides the panel only when nothing above level 1 is open.
        CloseWaitingUI();
	}

	public override void OnLoad()
	{
		base.OnLoad();
	}

	public override void UpdateUI()
	{
		base.UpdateUI();
	}

	public override void Update()
	{
		base.Update();
        // A timeout of -1 disables the automatic close.
        if (_timeOut == -1f)
        {
            return;
        }
        if (_open)
        {
            _openTiming += Time.deltaTime;
            if (_openTiming >= _timeOut)
            {
                CloseWaitingUI(_curLevel);
                if (_timeOutCallback != null)
                {
                    _timeOutCallback();
                    // The callback is cleared after running, so it fires once per open.
                    _timeOutCallback = null;
                }
            }
        }
    }
}
