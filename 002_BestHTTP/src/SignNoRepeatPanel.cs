/*
 * Runs a one-pass sign-in activity. Init pops the panel in with a scale tween, registers the
 * refresh and activity-update listeners, fills the count and date texts, and resolves the
 * activity's param_list IDs into config rows. OpenPanel then picks a grid layout by row count and
 * clones one SignItem per row from the hidden template, passing the server's total_sign as the
 * signed count. Invoke_Sign sends the daily sign request, and the MSG_UI_REFRESH_SIGN broadcast
 * runs RefreshUI to tick the newest cell and lock the toggle. An activity update that drops this
 * activity from the proxy's pop list closes the sign UI.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SignNoRepeatPanel : UISinglePanel {

	public uint ActivityId {
		get {
			return _activitydata.activity_id;
		}
	}

	public Transform parent;
	public GridLayoutGroup Ggroup;
	public GameObject item;
	public Toggle SignButton;

	public GameObject man;
	public GameObject woman;
	public Text time;
	public Text desc;
	private List<DailySignConfig.dailysign> _noRepeatlist;
	private List<SignItem> _NoRepeathud;
	private MSG.msg_ActivityData _activitydata;

	public override void AddListener() {
		base.AddListener();
		Messenger.AddListener(MSG_UI.MSG_UI_REFRESH_SIGN.ToString(), RefreshUI);
        Messenger.AddListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), Overdue);
    }

    public override void ReleaseListener() {
		base.ReleaseListener();
		Messenger.RemoveListener(MSG_UI.MSG_UI_REFRESH_SIGN.ToString(), RefreshUI);
        Messenger.RemoveListener(MSG_TASK.MSG_ACTIVITY_TASK_UPDATE.ToString(), Overdue);
    }

	/// <summary>
	/// Removing the listeners here keeps the Messenger from calling into a destroyed panel.
	/// </summary>
	void OnDestroy() {
		ReleaseListener();
	}

	/// <summary>
	/// Call this before OpenPanel, which reads _activitydata and _noRepeatlist.
	/// </summary>
	public void Init(MSG.msg_ActivityData activitydata) {
		base.Init();
		// The panel starts at 0.3 scale and tweens to full size over 0.35 seconds with an
		// overshoot.
		transform.localScale = new Vector3(0.3f, 0.3f, 1f);
		transform.DOScale(Vector3.one, 0.35f).SetEase(Ease.OutBack);
		AddListener();
		item.gameObject.SetActive(false);
		man.SetActive(false);
		woman.SetActive(false);
		_noRepeatlist = new List<DailySignConfig.dailysign>();
		_NoRepeathud = new List<SignItem>();
		_activitydata = activitydata;
		Dictionary<int, DailySignConfig.dailysign> allList = DailySignConfig.GetDict();

		if (desc != null) {
			desc.text = string.Format(TextUtil.SignTimeTip, activitydata.param_list.Count);
		}

		//time
		if (time != null) {
			// An end_time of 0 or less hides the date range entirely.
			if (_activitydata.end_time <= 0) {
				time.gameObject.SetActive(false);
			} else {
				time.gameObject.SetActive(true);

				string startTime = ToolUtils.GetDataTime(_activitydata.start_time).ToString("yyyy.MM.dd");
				string endTime = _activitydata.end_time <= 0 ? string.Empty : ToolUtils.GetDataTime(_activitydata.end_time).ToString("yyyy.MM.dd");
				time.text = string.Format(TextUtil.ActvityTimeFormat, startTime, endTime);
			}

		}

		// IDs with no config row are logged and skipped, so the cell list can be shorter than
		// param_list. The desc text still uses the param_list count.
		for (int i = 0; i < activitydata.param_list.Count; i++) {
			DailySignConfig.dailysign daysign = DailySignConfig.FinddailysignById((int)activitydata.param_list[i]);
			if (daysign != null) {
				_noRepeatlist.Add(daysign);
			} else {
				RENMERIODebuger.LogError("找不到ID--：" + activitydata.param_list[i]);
			}

		}
	}

	public override void OpenPanel(bool forceInit = true) {
		base.OpenPanel(forceInit);
		gameObject.SetActive(true);
		// The toggle is on while signing is allowed. Otherwise it is switched off and disabled so
		// it cannot be pressed.
		if (!CheckIsSign()) {
			SignButton.isOn = false;
			SignButton.enabled = false;
		} else {
			SignButton.isOn = true;
		}
		MSG.msg_SignData daydata = Singleton<ProxyActivity>.Instance.GetSignDatabyId(_activitydata.activity_id);

		uint dacedaysignstate = (uint)(daydata == null ? 0 : daydata.total_sign);

		int itemnum = _noRepeatlist.Count;
		// With 14 or more rows the grid uses 7 columns and the male figure. With 10 or fewer it
		// uses 5 columns, 64 left padding and the female figure. Counts of 11 to 13 keep the
		// prefab's layout and show no figure.
		if (itemnum >= 14) {
			Ggroup.padding.left = 0;
			Ggroup.constraintCount = 7;
			Ggroup.cellSize = new Vector2(120f, 126f);
			Ggroup.spacing = new Vector2(10f, 10f);
			man.SetActive(true);

		} else if (itemnum <= 10) {
			Ggroup.padding.left = 64;
			Ggroup.constraintCount = 5;
			Ggroup.cellSize = new Vector2(120f, 126f);
			Ggroup.spacing = new Vector2(6f, 8f);
			woman.SetActive(true);

		}

		// If parent already holds as many SignItems as there are rows, the cells are taken as
		// built and none are created.
		int siginnumber = parent.GetComponentsInChildren<SignItem>().Length;

		if (_noRepeatlist.Count == siginnumber) {
			return;
		}

		for (int i = 0; i < _noRepeatlist.Count; i++) {
			GameObject go = UnityEngine.Object.Instantiate(item);
			go.transform.SetParentAndReset(parent);
			go.SetActive(true);
			SignItem sign = go.GetComponent<SignItem>();
			sign.Init(i, dacedaysignstate, daydata);
			sign.SetData(_noRepeatlist[i]);
			_NoRepeathud.Add(sign);
		}
	}

	/// <summary>
	/// Signing is allowed when there is no sign data, or when sign_state is 0 and total_sign is
	/// below the param_list count. With 7 days, total_sign 7 returns false.
	/// </summary>
	private bool CheckIsSign() {
		MSG.msg_SignData daydata = Singleton<ProxyActivity>.Instance.GetSignDatabyId(_activitydata.activity_id);
		uint max = (uint)(daydata == null ? 0 : daydata.total_sign);
		if (daydata != null) {
			if (daydata.sign_state == 0) {
				if (daydata.total_sign < _activitydata.param_list.Count) {
					return true;
				} else {
					return false;
				}
			} else {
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

    /// <summary>
    /// Runs only while the panel is active. It closes the sign UI once this activity object is no
    /// longer in the proxy's pop list.
    /// </summary>
    private void Overdue()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        List<MSG.msg_ActivityData> actlist = Singleton<ProxyActivity>.Instance.getMsgPoplist();
        if (!actlist.Contains(_activitydata))
        {
            Singleton<UIManager>.Instance.CloseUI(global::UIType.SignUI, false, false);
        }
    }

    //点击签到成功的回调
    private void RefreshUI() {
		if (!gameObject.activeSelf) {
			return;
		}
		MSG.msg_SignData daydata = Singleton<ProxyActivity>.Instance.GetSignDatabyId(_activitydata.activity_id);
		// total_sign counts signed days, so the newest cell sits at total_sign - 1. For example, 3
		// maps to cell 2. With null data or 0 the index is out of range and no cell is touched.
		int siginnumber = daydata == null ? 0 : (int)daydata.total_sign - 1;

		if (siginnumber >= 0 && siginnumber < _NoRepeathud.Count) {
			_NoRepeathud[siginnumber].RefreUI(daydata);
		}
		SignButton.isOn = false;
		SignButton.enabled = false;

	}


}
