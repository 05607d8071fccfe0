/*
 * Shows a repeating sign-in cycle over a fixed set of prebuilt SignItem cells in Sevenhud. Init
 * resolves param_list into config rows, registers the refresh listener and opens the panel.
 * OpenPanel converts total_sign into a position within the cycle and initialises every cell with
 * it. sign_state 1 means already signed today, which blocks Invoke_Sign. The sign broadcast then
 * ticks the cell at the new cycle position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignRepeatPanel : UISinglePanel {

	public List<SignItem> Sevenhud;
	public Toggle SignButton;
	private List<DailySignConfig.dailysign> _repeatlist;
	private MSG.msg_ActivityData _activitydata;

	public override void AddListener() {
		base.AddListener();
		Messenger.AddListener(MSG_UI.MSG_UI_REFRESH_SIGN.ToString(), RefreshUI);
	}

	public override void ReleaseListener() {
		base.ReleaseListener();
		Messenger.RemoveListener(MSG_UI.MSG_UI_REFRESH_SIGN.ToString(), RefreshUI);
	}

	void OnDestroy() {
		ReleaseListener();
	}

	/// <summary>
	/// The panel stays hidden after loading until Init calls OpenPanel.
	/// </summary>
	public override void OnLoad() {
		base.OnLoad();
		gameObject.SetActive(false);
	}


	public void Init(MSG.msg_ActivityData activitydata) {

		base.Init();
		AddListener();
		_activitydata = activitydata;
		_repeatlist = new List<DailySignConfig.dailysign>();
		Dictionary<int, DailySignConfig.dailysign> allList = DailySignConfig.GetDict();

		for (int i = 0; i < activitydata.param_list.Count; i++) {
			DailySignConfig.dailysign daysign = DailySignConfig.FinddailysignById((int)activitydata.param_list[i]);
			if (daysign != null) {
				_repeatlist.Add(daysign);
			} else {
				RENMERIODebuger.LogError("找不到ID--：" + activitydata.param_list[i]);
			}
		}
		OpenPanel();
	}

	public override void OpenPanel(bool forceInit = true) {
		base.OpenPanel(forceInit);
		gameObject.SetActive(true);
		if (!CheckIsSign()) {
			SignButton.isOn = false;
			SignButton.enabled = false;
		} else {
			SignButton.isOn = true;
		}

		MSG.msg_SignData daydata = Singleton<ProxyActivity>.Instance.GetSignDatabyId(_activitydata.activity_id);

		uint signdata = (uint)(daydata == null ? 0 : daydata.total_sign);

		// The position within the current cycle; with 7 days, total_sign 9 gives 2 and 14 gives 7,
		// and a finished cycle not signed today shows as a fresh one.
		long curdataindex = signdata == 0 ? 0 : ((long)daydata.total_sign % _repeatlist.Count == 0 ? _repeatlist.Count : ((long)daydata.total_sign % _repeatlist.Count));
		signdata = (uint)curdataindex;
		if (daydata != null) {
			if (daydata.sign_state == 0 && signdata == _repeatlist.Count) {
				signdata = 0;
			}
		}

		// Sevenhud needs at least as many cells as there are resolved rows. Cell i always shows
		// row i.
		for (int i = 0; i < _repeatlist.Count; i++) {
			SignItem curitem = Sevenhud[i];

			curitem.Init(i, signdata, daydata);
			curitem.SetData(_repeatlist[i]);

		}
	}

	private void RefreshUI() {
		if (!gameObject.activeSelf) {
			return;
		}
		MSG.msg_SignData daydata = Singleton<ProxyActivity>.Instance.GetSignDatabyId(_activitydata.activity_id);

		if (daydata == null) {
			return;
		}
		// As in the opening view, a multiple of the cycle maps to the cycle length so the last
		// cell is ticked; with 7 days, total_sign 14 ticks Index 6.
		long curdataindex = daydata.total_sign == 0 ? 0 : ((long)daydata.total_sign % _repeatlist.Count == 0 ? _repeatlist.Count : ((long)daydata.total_sign % _repeatlist.Count));
		for (int i = 0; i < _repeatlist.Count; i++) {

			// curdataindex ranges from 0 to the cycle length, so only cell curdataindex - 1 is
			// ticked. A value of 0 ticks nothing.
			if (i == curdataindex - 1) {

				Sevenhud[i].RefreUI(daydata);
			}
		}
		SignButton.isOn = false;
		SignButton.enabled = false;
	}

	//检查是否已签到
	private bool CheckIsSign() {
		// With no sign data, signing is allowed. Only sign_state 1 blocks it.
		MSG.msg_SignData daydata = Singleton<ProxyActivity>.Instance.GetSignDatabyId(_activitydata.activity_id);
		if (daydata != null) {
			uint sinstate = daydata.sign_state;

			if (sinstate == 1) {
				return false;
			}
		}
		return true;
	}

	//点击签到
	public void Invoke_Sign() {
		if (!CheckIsSign()) {
			return;
		}
		MSG.msg_IntValue data = new MSG.msg_IntValue();
		data._value = _activitydata == null ? 0 : (int)_activitydata.activity_id;
		Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_DAILY_SIGN_REQ, data, GameSocketType.GameServer);
	}


	public override void ClosePanel(bool forceInit = true) {
		base.ClosePanel(forceInit);
	}
}
