/*
 * Side panel whose toggles choose which feed type the child panel shows. Each toggle handler
 * stores its type in _curType and calls RefreshToggle. RefreshToggle does nothing when the type
 * matches _oldType; otherwise it clears the dynamic list, resets the child panel for that type and
 * locks the toggles for 0.2 seconds. Messenger events can also drive the panel: one jumps to the
 * player's own posts, one reloads after an error, and one selects the last toggle. AddListener and
 * ReleaseListener register and remove the same handlers as pairs and forward the calls to the
 * child panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DynamicLeftPanel : UISinglePanel
{
	public Toggle[] Toggles;
	
	public DynamicattentionChildPanel catttenChild;
	private UISinglePanel _curPanel;

	private int _curType = -1;
	private int _oldType = -1;

    public override void Init()
    {
        base.Init();
		
		gameObject.SetActive(false);
		catttenChild.gameObject.SetActive(false);
    }

    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
		// Uses the first toggle when no type has been chosen yet (_curType is -1) or when the
		// stored index is out of range.
		Toggle curToggle = _curType >= 0 && _curType < Toggles.Length ? Toggles[_curType] : Toggles[0];
		if (curToggle != null)
		{
			curToggle.isOn = true;
			// Setting isOn to the value it already has fires no event, so the handler is invoked
			// directly to make sure the selected type is applied.
			curToggle.onValueChanged.Invoke(curToggle.isOn);
		}
		catttenChild.OpenPanel();
    }
	
    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
		catttenChild.ClosePanel();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_UI.MSG_UI_RELEASE_DYNAMIC_ITEM.ToString(), Tips);
        Messenger.AddListener(MSG_UI.MSG_UI_ERRORMSG.ToString(), ResetUI); 
        Messenger.AddListener(MSG_UI.MSG_UI_LOOK_RED_TIPS.ToString(), Click_Aboutme);
		catttenChild.AddListener();
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_UI.MSG_UI_ERRORMSG.ToString(), ResetUI);
        Messenger.RemoveListener(MSG_UI.MSG_UI_RELEASE_DYNAMIC_ITEM.ToString(), Tips);
        Messenger.RemoveListener(MSG_UI.MSG_UI_LOOK_RED_TIPS.ToString(), Click_Aboutme);
		catttenChild.ReleaseListener();
    }

    /// <summary>
    /// Jumps to the player's own posts. Setting the type before the last toggle turns on makes that
    /// toggle's handler see DynamicType.myself as unchanged, so the list loads once.
    /// </summary>
    private void Tips()
    {
        Singleton<ProxyDynamic>.Instance.Cleardynamiclist();
		catttenChild.RestUI(DynamicType.myself);

		_curType = _oldType = (int)DynamicType.myself;
		Toggles[Toggles.Length - 1].isOn = true;
    }

    private void ResetUI()
    {
        Singleton<ProxyDynamic>.Instance.Cleardynamiclist();
		
		var comentUI = Singleton<UIManager>.Instance.GetCurUI(UIType.CommentUI) as CommentUI;
		if (comentUI != null)
		{
			comentUI.Invoke_Close();
		}
		
		catttenChild.RestUI((DynamicType)_curType);
    }

    /// <summary>
    /// Cancelling the pending OnTick first means quick repeated switches restart the 0.2 second
    /// lock instead of re-enabling the toggles early.
    /// </summary>
    private void StartTick()
    {
		SetToggleState(false);
        CancelInvoke("OnTick");
        Invoke("OnTick", 0.2f);
    }

    private void OnTick()
    {
		SetToggleState(true);
    }

    private void SetToggleState(bool state)
    {
    	for (int i = 0; i < Toggles.Length; i++)
		{
			Toggles[i].interactable = state;
		}
	}

    public void Invoke_cattention(bool isOn)
    {
		if (isOn)
		{
			_curType = (int)DynamicType.cattention;
			RefreshToggle();
		}
    }

    public void Invoke_handpick(bool isOn)
    {
		if (isOn)
		{
			_curType = (int)DynamicType.handpick;
			RefreshToggle();
		}
    }
    
    public void Invoke_myself(bool isOn)
    {
		if (isOn)
		{
			_curType = (int)DynamicType.myself;
			RefreshToggle();
		}
    }

    private void Click_Aboutme()
    {
        var curToggle = Toggles[Toggles.Length - 1];
	    if (curToggle != null)
	    {
		    curToggle.isOn = true;
		    curToggle.onValueChanged.Invoke(curToggle.isOn);
	    }
	}
    public void Invoke_aboutme(bool isOn)
    {
		if (isOn)
		{
			_curType = (int)DynamicType.aboutMe;
			RefreshToggle();
		}
    }

	/// <summary>
	/// _oldType holds the last type that was loaded, so turning on the same toggle again does not
	/// reload the list.
	/// </summary>
	private void RefreshToggle()
	{
		if (_oldType == _curType)
		{
			return;
		}
		_oldType = _curType;

		ResetUI();
		StartTick();
	}
	
    public void Invoke_sendDynamic()
    {
		var UI = Singleton<UIManager>.Instance.OpenUI(UIType.ShareCardsUI) as ShareCardsUI;
		if (UI != null)
		{
			UI.InitType();
		}
	}
}
