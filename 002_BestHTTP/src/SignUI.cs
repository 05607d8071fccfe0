/*
 * Hosts the sign-in panels. InitSign stores the panel type, the activity and an optional callback,
 * initialises the no-repeat panel for either type, and then opens it. OpenPanel handles only
 * NO_REPEAT, so the REPEAT type opens nothing. Listener setup and release are forwarded to the
 * no-repeat panel, and closing the window invokes the callback.
 */
using System;

public class SignUI : BaseUI {

	public enum SignType {
		NO_REPEAT,
		REPEAT
	}

	public SignNoRepeatPanel noRepeatPanel;

	private SignType _curPanel;
	private MSG.msg_ActivityData _activitydata;
	private Action _onComplete;

	public override void AddListener() {
		base.AddListener();
		noRepeatPanel.AddListener();
	}

	public override void ReleaseListner() {
		base.ReleaseListner();
		noRepeatPanel.ReleaseListener();
	}

	/// <summary>
	/// onComplete runs every time Invoke_Close runs, after the base close.
	/// </summary>
	public void InitSign(SignType type, MSG.msg_ActivityData activitydata, Action onComplete = null) {

		_curPanel = type;
		_onComplete = onComplete;
		_activitydata = activitydata;
		noRepeatPanel.Init(_activitydata);
		OpenPanel();
	}

	public override void OnLoad() {
		base.OnLoad();
		noRepeatPanel.OnLoad();
	}

	public override void Init() {
		base.Init();
	}

	public void OpenPanel(bool forceInit = true) {
		switch (_curPanel) {
			case SignType.NO_REPEAT:
				noRepeatPanel.OpenPanel();
				break;
		}
	}

	public override void Invoke_Close() {
		base.Invoke_Close();
		if (_onComplete != null) {
			_onComplete();
		}
	}
}
