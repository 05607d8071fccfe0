/*
 * Manages the end-round buttons for the own and the opponent's round, each with a truncated
 * seconds label and a fill bar updated every frame. OnRoundBegin re-enables manual round ending,
 * reselects the shown side from the player in round, and resets the countdown sound and effects.
 * Invoke_OverRound sends the end-action request and then locks itself until the next round begin.
 * The panel owns CountDownDisplayPanel, forwarding setup to it and exposing the button shake it
 * drives.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class MyRoundOperatePanel : UISinglePanel {

	private bool _self;
	public GameObject OverRoundFx;
	public CountDownDisplayPanel CountDownDisplayPanel;
	public GameObject HuiHeBtnSelf;
	public GameObject HuiHeBtnSelf_Root;
	public GameObject HuiHeBtnOppo;
	public TextMeshProUGUI DaoJiShiTxtSelf;
	public TextMeshProUGUI DaoJiShiTxtOppo;
	public ImageFillItem DaoJiShiFillSelf;
	public ImageFillItem DaoJiShiFillOppo;

	private Tweener tw;

	private bool _overRoundEnable = true;


	private float _audioTime = 5f;

	public override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), OnRoundBegin);

	    Messenger.AddListener<uint>(MSG_UI.MSG_UI_BATTLE_USER_OPERATE.ToString(), OnBattleUserOperate);
	    // Both the user-operate message and the total move-end message go to the same handler, so
	    // the over-round effect refreshes after either one.
	    Messenger.AddListener<uint>(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL2.ToString(), OnBattleUserOperate);

        CountDownDisplayPanel.AddListener();
	}

	public override void ReleaseListener()
	{
		base.ReleaseListener();
		Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_ROUND_BEGIN.ToString(), OnRoundBegin);

	    Messenger.RemoveListener<uint>(MSG_UI.MSG_UI_BATTLE_USER_OPERATE.ToString(), OnBattleUserOperate);
	    Messenger.RemoveListener<uint>(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL2.ToString(), OnBattleUserOperate);
	    CountDownDisplayPanel.ReleaseListener();
	}

	public override void Init () {


		base.Init();
		// Init runs before SetData, and SetData must come before the child's Update uses its
		// manager.
		CountDownDisplayPanel.Init();
		CountDownDisplayPanel.SetData(this);

		OverRoundFx.gameObject.SetActive(false);
	}

	public override void UpdateUI ()
	{
		base.UpdateUI();
		CountDownDisplayPanel.UpdateUI();
		UpdateHuiHeBtnDisplay(
			Singleton<BattleManager>.Instance.BattleMode.PlayerIdInRound.Equals(
				Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id));
	}

	/// <summary>
	/// 手动结束回合
	/// </summary>
	public void Invoke_OverRound()
	{
		// The request is ignored in auto fight, after a successful end this round, or while a
		// request is in flight. Only a request that was actually sent (returning true) hides the
		// button and sets the lock.
		if (Singleton<ProxyRoom>.Instance.GetMyPlayerData() != null && Singleton<ProxyRoom>.Instance.GetMyPlayerData().is_auto_fight)
		{
			return;
		}

		if (!_overRoundEnable) {
			return;
		}

		if (Singleton<ProxyBattle>.Instance.Bool_Reqing) {
			return;
		}

		if (ProxyBattle.Instance.MSG_ACTION_END_REQ()) {
			UpdateHuiHeBtnDisplay(false);
			_overRoundEnable = false;

			Messenger.Broadcast(MSG_UI.MSG_UI_ON_CLICK_OVER_ROUND.ToString());
		}
	}

	private void OnRoundBegin(bool reConnect) {
		_overRoundEnable = true;
		UpdateUI();
		_audioTime = 5f;
		OverRoundFx.gameObject.SetActive(false);
		CountDownDisplayPanel.EndDisplay();
	}

	private void OnBattleUserOperate(uint playerId){
		if(playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id){
			UpdateOverRoundFxDisplay();
		}
	}

	public void UpdateHuiHeBtnDisplay(bool self) {
		if (self) {
			_self = true;

			HuiHeBtnSelf.gameObject.SetActive(true);
			HuiHeBtnOppo.gameObject.SetActive(false);
			DaoJiShiFillSelf.Init(string.Empty, ProxyBattle.Instance.HuiHeDaoJiShiTiming, 0,
                Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg != null ? ProxyBattle.Instance.HuiHeDaoJiShiTiming : 0);

		} else {
			_self = false;

			HuiHeBtnSelf.gameObject.SetActive(false);
			HuiHeBtnOppo.gameObject.SetActive(true);
			DaoJiShiFillOppo.Init(string.Empty, ProxyBattle.Instance.HuiHeDaoJiShiTiming, 0,
				Singleton<ProxyBattle>.Instance.NotifyRoundBeginMsg != null ? ProxyBattle.Instance.HuiHeDaoJiShiTiming : 0);
		}
	}

	public override void Update() {
		base.Update();
		if (_self) {
			DaoJiShiTxtSelf.text = ((int)ProxyBattle.Instance.HuiHeDaoJiShiTiming).ToString();
			DaoJiShiFillSelf.UpdateData(ProxyBattle.Instance.HuiHeDaoJiShiTiming);
		} else {
			DaoJiShiTxtOppo.text = ((int)ProxyBattle.Instance.HuiHeDaoJiShiTiming).ToString();
			DaoJiShiFillOppo.UpdateData(ProxyBattle.Instance.HuiHeDaoJiShiTiming);
		}

		// Reads ChangeCardTiming. Each time it drops below the threshold, one tick plays and the
		// threshold falls by a second. For example, 4.9 plays and sets 4, then 3.95 plays and sets
		// 3, with at most one tick per frame.
		if (ProxyBattle.Instance.ChangeCardTiming < _audioTime) {
			Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_huihedaojishi",1);
			_audioTime = _audioTime - 1f;
		}
	}

	public void UpdateOverRoundFxDisplay() {
		OverRoundFx.gameObject.SetActive(!BattleUtil.CanOperateInBattle());
	}

	public void SelfBtnShake(float strength, int vibrato) {
		// A new request is dropped while the current 3-second shake plays, so updated strength and
		// vibrato apply only from the next shake. The root is recentred first so that shakes do
		// not build on an offset.
		if (tw != null && tw.IsPlaying()) {
			return;
		}

		HuiHeBtnSelf_Root.transform.localPosition = Vector3.zero;
		tw = HuiHeBtnSelf_Root.transform.DOShakePosition(3f, strength, vibrato, 180f, false, false);
	}

	public void StopSelfBtnShake() {
		HuiHeBtnSelf_Root.transform.DOKill();
		HuiHeBtnSelf_Root.transform.localPosition = Vector3.zero;
	}
}
