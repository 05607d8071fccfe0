/*
 * Runs one big guide as an ordered list of steps. Init builds one step for each GuideConfig row
 * whose BigId matches, and Start subscribes to round messages and starts the first step. A
 * finished step only sets a flag; Update then starts the next step, or calls End and Finish once
 * the list runs out. Update also drives the current step's delay timing, and runs its own Update
 * only when no delay is active. Round-start and auto-fight messages retry the current step's
 * trigger.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
public class GuideControl
{
	private GuideLstConfig.guidelst _guideLstData;

	private bool _addListener;

	private bool _using;

	private GuideBehaviourBase _curGuideBehaviour;

	/// <summary>
	/// Starts at -1 so the first _playNextGuide increment selects index 0.
	/// </summary>
	private int _curGuideBheaviourIndex = -1;

	private List<GuideBehaviourBase> _guideBehaviours = new List<GuideBehaviourBase>();

	/// <summary>
	/// The pending-finish state below is set by OnGuideBehaviourFinish and used up by
	/// _handleGuideBehaviourFinish.
	/// </summary>
	private bool _guideBehaviourFinishFlag;

	private GuideBehaviourBase _guideBehaviour;

	private Action _guideBehaviourFinishCallback;

	/// <summary>
	/// Ids of finished steps; steps read this to check their TriggerByGuideIdFinish prerequisite.
	/// </summary>
	private List<int> _hasFinishGuideIds = new List<int>();

	private bool _delaying;

	/// <summary>
	/// Set when the player clicks to end the round, and cleared on the player's next round start;
	/// while set, HandleTrigger refuses.
	/// </summary>
	public bool ReqingOverRoundBySelf;

	public GuideLstConfig.guidelst GuideLstData => _guideLstData;

	public List<int> HasFinishGuideIds => _hasFinishGuideIds;

	public virtual void Init(int bigGuideId)
	{
		_guideBehaviourFinishFlag = false;
		_delaying = false;
		// The lists are cleared so a second Init does not keep steps or finished ids from an
		// earlier guide.
		_guideBehaviours.Clear();
		_hasFinishGuideIds.Clear();
		_guideLstData = GuideLstConfig.FindguidelstById(bigGuideId, invailNull: false);
		Dictionary<int, GuideConfig.guide> dict = GuideConfig.GetDict();
		// Steps are added in the dictionary's enumeration order, and that order is the order they
		// run in.
		using (Dictionary<int, GuideConfig.guide>.Enumerator enumerator = dict.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, GuideConfig.guide> current = enumerator.Current;
				if (current.Value.BigId == bigGuideId)
				{
					GuideBehaviourBase guideBehaviourBase = GuideUtil.CreateGuideBehaviour((GuideBehaviourType)current.Value.GuidBehaviourType);
					guideBehaviourBase.Init(this, current.Value.id);
					_guideBehaviours.Add(guideBehaviourBase);
				}
			}
		}
	}

	public virtual void AddListener()
	{
		if (!_addListener)
		{
			Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
			Messenger.AddListener(MSG_UI.MSG_UI_ON_CLICK_OVER_ROUND.ToString(), OnClickOverRound);
			Messenger.AddListener(MSG_BATTLE.UPDATE_AUTO_FIGHT_FLAG.ToString(), OnUpdateAutoFightFlag);
			_addListener = true;
		}
	}

	public virtual void ReleaseListener()
	{
		if (_addListener)
		{
			Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
			Messenger.RemoveListener(MSG_UI.MSG_UI_ON_CLICK_OVER_ROUND.ToString(), OnClickOverRound);
			Messenger.RemoveListener(MSG_BATTLE.UPDATE_AUTO_FIGHT_FLAG.ToString(), OnUpdateAutoFightFlag);
			_addListener = false;
		}
	}

	public bool Using => _using;

	public virtual void Start()
	{
		_using = true;
		AddListener();
		_playNextGuide();
	}

	public virtual void End()
	{
		// Input is turned back on in case the guide ends during a step's trigger delay, when the
		// EventSystem is off.
		UnitySingleton<UIRoot>.Instance.EventSystem.enabled = true;
		_using = false;
		// Resetting the index lets a later Start replay from the first step.
		_curGuideBheaviourIndex = -1;
		ReleaseListener();
		if (_curGuideBehaviour != null)
		{
			_curGuideBehaviour.End();
		}
		_curGuideBehaviour = null;
		if (Singleton<BattleManager>.Instance != null && Singleton<BattleManager>.Instance.IsEnterBattle)
		{
			Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnGuideEnd();
		}
	}

	public GuideBehaviourBase CurGuideBehaviour => _curGuideBehaviour;

	private bool _playNextGuide()
	{
		_curGuideBheaviourIndex++;
		// With three steps, the call after the third step finishes raises the index to 3; 3 <= 3,
		// so the guide ends and false is returned.
		if (_guideBehaviours.Count <= _curGuideBheaviourIndex)
		{
			_curGuideBehaviour = null;
			End();
			return false;
		}
		_curGuideBehaviour = _guideBehaviours[_curGuideBheaviourIndex];
		_curGuideBehaviour.Start();
		return true;
	}

	public void OnGuideBehaviourEnd()
	{
	}

	/// <summary>
	/// Only records the finish. The next step starts on the following Update in
	/// _handleGuideBehaviourFinish, outside the finishing step's own call stack.
	/// </summary>
	public void OnGuideBehaviourFinish(GuideBehaviourBase guideBehaviour, Action callback)
	{
		Messenger.Broadcast(MsgGuide.MsgGuide_FinishGuideBehaviour.ToString(), guideBehaviour);
		_guideBehaviour = guideBehaviour;
		_guideBehaviourFinishFlag = true;
		_guideBehaviourFinishCallback = callback;
	}

	private void _handleGuideBehaviourFinish()
	{
		if (_guideBehaviourFinishFlag)
		{
			// While Lock_TeXie1 is set the flag stays up, so each Update retries until the lock
			// clears.
			if (Singleton<BattleManager>.Instance.Lock_TeXie1)
			{
				return;
			}
			// The flag is cleared before the next step starts, so a finish recorded during that
			// Start is not lost.
			_guideBehaviourFinishFlag = false;
			if (!_playNextGuide())
			{
				// Finish makes GuideManager save progress where configured and drop this
				// controller.
				Finish();
			}
			if (_guideBehaviourFinishCallback != null)
			{
				_guideBehaviourFinishCallback();
				_guideBehaviourFinishCallback = null;
			}
		}
	}

	public void Finish()
	{
		Singleton<GuideManager>.Instance.OnGuideFinish(this);
	}

	public void Update()
	{
		if (_using)
		{
			_handleGuideBehaviourFinish();
			if (_curGuideBehaviour != null && _curGuideBehaviour.Using)
			{
				_curGuideBehaviour.DelayTriggerLogic();
			}
			if (!Delaying && _curGuideBehaviour != null && _curGuideBehaviour.Using)
			{
				_curGuideBehaviour.Update();
			}
		}
	}

	public bool Delaying => _delaying;

	public void OnStartDelay()
	{
		_delaying = true;
	}

	public void OnEndDelay()
	{
		_delaying = false;
	}

	private void OnRoundBegin(bool self)
	{
		if (self)
		{
			// A new round of the player's own clears the end-round block and gives the step a
			// chance to trigger.
			ReqingOverRoundBySelf = false;
			if (_curGuideBehaviour != null)
			{
				_curGuideBehaviour.HandleTrigger();
			}
		}
	}

	private void OnClickOverRound()
	{
		ReqingOverRoundBySelf = true;
	}

	private void OnUpdateAutoFightFlag()
	{
		if (_curGuideBehaviour != null)
		{
			_curGuideBehaviour.HandleTrigger();
		}
	}
}
