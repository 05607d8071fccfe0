/*
 * Runs one guide step at a time for a GuideControl. Init loads the step's config row, and Start
 * subscribes to messages, marks the step in use and tries to trigger it. HandleTrigger checks the
 * controller, battle and auto-fight state, then PassTrigger. Trigger blocks battle input and
 * starts the controller's delay. DelayTrigger fires at once when TriggerDelayTime is zero, or
 * later from DelayTriggerLogic, and then lifts most input blocks. Finish records the step's id,
 * calls End to restore the battle UI and remove listeners, and tells the controller, which starts
 * the next step on its next Update.
 */
using MSG;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GuideBehaviourBase
{
	public GuideBehaviourType GuideBehaviourType;

	protected GuideControl _guideCtrl;

	protected GuideConfig.guide _guideData;

	private bool _using;

	private bool _addListener;

	protected bool _trigger;

	protected bool _readyTrigger;

	protected float _readyTriggerTiming;

	private int _timeExcute;

	private bool _delaying;

	private float _delayTiming;

	private bool _handleFixedCondition;

	public GuideConfig.guide GuideData => _guideData;

	public bool Using => _using;

	public virtual void Init(GuideControl guideCtrl, int guideId)
	{
		_guideCtrl = guideCtrl;
		// Later members read _guideData and _guideCtrl without null checks, so Init must run
		// before Start, with an id that exists in GuideConfig.
		_guideData = GuideConfig.FindguideById(guideId, invailNull: false);
		_trigger = false;
		_readyTrigger = false;
		_timeExcute = 0;
	}

	public virtual bool AddListener()
	{
		// The flag makes the call idempotent, so the messenger never holds two copies of these
		// handlers; false means nothing was added.
		if (_addListener)
		{
			return false;
		}
		_addListener = true;
		// The flag and UI-open messages both re-run HandleTrigger, so a step waiting for a flag or
		// a panel retries as soon as one appears.
		Messenger.AddListener<GuideFlag>(MsgGuide.MsgGuide_AddGuideFlag.ToString(), OnAddGuideFlag);
		Messenger.AddListener<UIType>(MsgGuide.MsgGuide_OpenUI.ToString(), OnAddGuideOpenUI);
		Messenger.AddListener<uint>(MSG_UI.MSG_UI_BATTLE_USER_OPERATE.ToString(), OnUserOperate);
		Messenger.AddListener(MSG_UI.TE_XIE_END.ToString(), OnTeXieStart);
		return true;
	}

	public virtual bool ReleaseListener()
	{
		// Mirrors AddListener: false means there was nothing to remove, so End can run on a step
		// that never started.
		if (!_addListener)
		{
			return false;
		}
		_addListener = false;
		Messenger.RemoveListener<GuideFlag>(MsgGuide.MsgGuide_AddGuideFlag.ToString(), OnAddGuideFlag);
		Messenger.RemoveListener<UIType>(MsgGuide.MsgGuide_OpenUI.ToString(), OnAddGuideOpenUI);
		Messenger.RemoveListener<uint>(MSG_UI.MSG_UI_BATTLE_USER_OPERATE.ToString(), OnUserOperate);
		Messenger.RemoveListener(MSG_UI.TE_XIE_END.ToString(), OnTeXieStart);
		return true;
	}

	public virtual void Start()
	{
		AddListener();
		// _using is set after subscribing but before HandleTrigger, because HandleTrigger refuses
		// to run while the step is not in use.
		_using = true;
		HandleTrigger();
	}

	public virtual void End()
	{
		// Passing true also clears BanOperateBattle, BanReqMove and BanReqAttack, undoing what
		// Trigger set.
		_setBattleUIEnable(true);
		ReleaseListener();
		_using = false;
		_trigger = false;
		_readyTrigger = false;
		// Zero means no timer handle is held; clearing it lets End run again without stopping the
		// same timer twice.
		if (_timeExcute != 0)
		{
			TimerManager.Instance.Stop(_timeExcute);
			_timeExcute = 0;
		}
		_guideCtrl.OnGuideBehaviourEnd();
		EndFx();
	}

	public virtual void HandleFinish()
	{
		if (HandleOverCondition())
		{
			Finish();
		}
	}

	public virtual bool HandleTrigger()
	{
		// Each early return leaves the step untouched so a later message can retry. Delaying is
		// true while any step sits between Trigger and DelayTrigger.
		if (_guideCtrl.Delaying)
		{
			return false;
		}
		if (Singleton<BattleManager>.Instance.Lock_TeXie1)
		{
			return false;
		}
		if (_guideCtrl.ReqingOverRoundBySelf)
		{
			return false;
		}
		if (!_using)
		{
			RENMERIODebuger.LogError("还没开始不能执行引导");
			return false;
		}
		// Auto fight blocks the trigger only once the battle-begin message and the player's data
		// are both present.
		if (Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg != null && Singleton<ProxyRoom>.Instance.GetMyPlayerData() != null && Singleton<ProxyRoom>.Instance.GetMyPlayerData().is_auto_fight)
		{
			return false;
		}
		if (!PassTrigger())
		{
			return false;
		}
		Trigger();
		return true;
	}

	public bool IsTrigger => _trigger;

	public virtual void Trigger()
	{
		// Only the first call in a cycle has effect; messages that arrive while waiting or after
		// firing change nothing.
		if (_readyTrigger || _trigger)
		{
			return;
		}
		_readyTrigger = true;
		_readyTriggerTiming = 0f;
		// Sets the controller's Delaying, which blocks HandleTrigger and holds back this step's
		// Update until DelayTrigger calls OnEndDelay.
		_guideCtrl.OnStartDelay();
		if (Singleton<BattleManager>.Instance.BattleMode != null)
		{
			Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle = true;
		}
		_setBattleUIEnable(false);
		// With the EventSystem off, no UI takes input during the delay.
		UnitySingleton<UIRoot>.Instance.EventSystem.enabled = false;
		Singleton<ProxyBattle>.Instance.BanReqAttack = true;
		Singleton<ProxyBattle>.Instance.BanReqMove = true;
		TDGAMission.OnBegin(_guideData.remark);
		// With a nonzero delay, such as 0.5, DelayTriggerLogic fires on the first frame after
		// about 0.5 s of summed frame time in which no panel effect is playing.
		if (_guideData.TriggerDelayTime == 0f)
		{
			PlayDelayTrigger();
			_readyTrigger = false;
			_readyTriggerTiming = 0f;
		}
	}

	private void PlayDelayTrigger()
	{
		DelayTrigger();
		ShowFx();
	}

	public virtual void DelayTrigger()
	{
		if (_trigger)
		{
			return;
		}
		// Ends the controller's delay, so HandleTrigger and the step's Update can run again.
		_guideCtrl.OnEndDelay();
		_trigger = true;
		_readyTrigger = false;
		if (Singleton<BattleManager>.Instance.BattleMode != null && Singleton<BattleManager>.Instance.BattleMode.BattleInputBases != null)
		{
			// Marks every registered battle input as in use.
			Dictionary<uint, BattleInputBase>.Enumerator enumerator = Singleton<BattleManager>.Instance.BattleMode.BattleInputBases.GetEnumerator();
			while (enumerator.MoveNext())
			{
				enumerator.Current.Value.Using = true;
			}
		}
		if (Singleton<BattleManager>.Instance.BattleMode != null)
		{
			Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle = false;
		}
		// Input comes back for UI outside BattleUI. BattleUI stays disabled by the call below, and
		// BanReqAttack and BanReqMove stay set until End.
		UnitySingleton<UIRoot>.Instance.EventSystem.enabled = true;
		Messenger.Broadcast(MSG_UI.MSG_UI_GUIDE_DELAY_TRIGGER.ToString());
		_setBattleUIEnable(false);
	}

	public virtual void Finish()
	{
		// End runs first: it clears _using so the step stops getting Update calls before the
		// controller is told of the finish.
		TDGAMission.OnCompleted(_guideData.remark);
		End();
		// The check keeps the finished-id list free of duplicates when a step finishes twice.
		if (!_guideCtrl.HasFinishGuideIds.Contains(_guideData.id))
		{
			_guideCtrl.HasFinishGuideIds.Add(_guideData.id);
		}
		_guideCtrl.OnGuideBehaviourFinish(this, null);
	}

	/// <summary>
	/// Every check must pass. A battle step waits for the player's own round and for no pending
	/// battle request. With an object flag set, a matching on-screen GuideFlag must exist; an empty
	/// flag list fails the check.
	/// </summary>
	public bool HandleFixedCondition()
	{
		_handleFixedCondition = true;
		if (_guideCtrl.GuideLstData.LevelId != 0 && Singleton<BattleManager>.Instance.BattleMode != null && !Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
		{
			_handleFixedCondition = false;
			return _handleFixedCondition;
		}
		if (Singleton<ProxyBattle>.Instance.Reqing)
		{
			_handleFixedCondition = false;
			return _handleFixedCondition;
		}
		// A prerequisite of zero or less means none; otherwise that guide id must already be in
		// the controller's finished list.
		if (_guideData.TriggerByGuideIdFinish > 0 && !_guideCtrl.HasFinishGuideIds.Contains(_guideData.TriggerByGuideIdFinish))
		{
			_handleFixedCondition = false;
			return _handleFixedCondition;
		}
		if (!string.IsNullOrEmpty(_guideData.TriggerByUIOpen) && Singleton<UIManager>.Instance.GetCurUI(StringUtil.GetEnumFromString(_guideData.TriggerByUIOpen, UIType.None)) == null)
		{
			_handleFixedCondition = false;
			return _handleFixedCondition;
		}
		if (_guideData.TriggerByObjFlag != 0)
		{
			_handleFixedCondition = false;
			for (int i = 0; i < Singleton<GuideManager>.Instance.GuideFlags.Count; i++)
			{
				if (Singleton<GuideManager>.Instance.GuideFlags[i].GuidFlagId == _guideData.TriggerByObjFlag)
				{
					_handleFixedCondition = true;
					break;
				}
				_handleFixedCondition = false;
			}
		}
		return _handleFixedCondition;
	}

	/// <summary>
	/// The base step has no extra condition; subclasses override this to add their own.
	/// </summary>
	public virtual bool HandleTriggerCondition()
	{
		return true;
	}

	/// <summary>
	/// The base step never reports itself over, so HandleFinish only finishes subclasses that
	/// override this.
	/// </summary>
	public virtual bool HandleOverCondition()
	{
		return false;
	}

	public virtual bool PassTrigger()
	{
		return HandleFixedCondition() && HandleTriggerCondition();
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Called every frame by GuideControl.Update while the step is in use, including during the
	/// delay it is meant to end.
	/// </summary>
	public virtual void DelayTriggerLogic()
	{
		if (_readyTrigger)
		{
			_readyTriggerTiming += Time.deltaTime;
			// Both the time and the absence of a panel effect are needed, so the actual wait can
			// run past TriggerDelayTime.
			if (_readyTriggerTiming >= _guideData.TriggerDelayTime && !Singleton<UIManager>.Instance.UI_PanelEffect)
			{
				PlayDelayTrigger();
				_readyTrigger = false;
				_readyTriggerTiming = 0f;
			}
		}
	}

	public virtual void OnDelayOneRound()
	{
	}

	public virtual void ShowFx()
	{
	}

	public virtual void EndFx()
	{
	}

	/// <summary>
	/// Does nothing if no BattleUI is open. Passing true restores colour, ungrays cards, turns
	/// raycasters on and lifts the battle bans. Passing false only disables items and raycasters
	/// and curls up the cards.
	/// </summary>
	protected virtual void _setBattleUIEnable(bool enable)
	{
		BattleUI battleUI = Singleton<UIManager>.Instance.GetCurUI(UIType.BattleUI) as BattleUI;
		if (!(battleUI != null))
		{
			return;
		}
		for (int i = 0; i < battleUI.BattleCardsPanel._allBattleCardItems.Count; i++)
		{
			battleUI.BattleCardsPanel._allBattleCardItems[i].enabled = enable;
		}
		// Inactive children are included, so raycasters on hidden objects stay off once they are
		// shown.
		GraphicRaycaster[] componentsInChildren = battleUI.GetComponentsInChildren<GraphicRaycaster>(includeInactive: true);
		if (componentsInChildren != null)
		{
			for (int j = 0; j < componentsInChildren.Length; j++)
			{
				componentsInChildren[j].enabled = enable;
			}
		}
		if (enable)
		{
			ToolUtils.SetColor(battleUI.OtherPanel.gameObject, new Color(1f, 1f, 1f));
			for (int k = 0; k < battleUI.BattleCardsPanel._allBattleCardItems.Count; k++)
			{
				battleUI.BattleCardsPanel._allBattleCardItems[k].OneCardItem.SetItemGray(isGray: false);
				// Each card's own raycaster is switched back on as well.
				GraphicRaycaster component = battleUI.BattleCardsPanel._allBattleCardItems[k].GetComponent<GraphicRaycaster>();
				if (component != null)
				{
					component.enabled = true;
				}
			}
			battleUI.BattleCardsPanel.BanClickItemToCurlUp = false;
			if (Singleton<BattleManager>.Instance.BattleMode != null)
			{
				Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle = false;
			}
			Singleton<ProxyBattle>.Instance.BanReqMove = false;
			Singleton<ProxyBattle>.Instance.BanReqAttack = false;
		}
		else
		{
			// Curling up the cards and setting them idle keeps a card from staying selected while
			// the guide holds input.
			battleUI.BattleCardsPanel.BanClickItemToCurlUp = true;
			battleUI.BattleCardsPanel.CurlUp = true;
			battleUI.BattleCardsPanel.ChangeAllToIdle();
		}
	}

	private void OnFinishGuideBehaviour(int guideBehaviorId)
	{
		HandleTrigger();
	}

	public virtual void OnAddGuideFlag(GuideFlag guideFlag)
	{
		HandleTrigger();
	}

	private void OnAddGuideOpenUI(UIType uiType)
	{
		HandleTrigger();
	}

	public virtual void OnUserOperate(uint playerId)
	{
	}

	public virtual void OnTeXieStart()
	{
	}
}
