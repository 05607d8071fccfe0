/*
 * Singleton that holds at most one GuideControl and the list of enabled GuideFlags. StartGuide
 * refuses while a controller exists, and Update forwards each frame to it. OnGuideFinish saves
 * progress through ProxyGuide and drops the controller. Entering or leaving a battle ends the
 * controller without saving. HandleGuide picks a guide list that fits the current UI outside
 * battle, and then closes activity and award panels.
 */
using System.Collections.Generic;
using UnityEngine;
public class GuideManager : Singleton<GuideManager>
{
	private GuideControl _guideControl;

	private List<GuideFlag> _guideFlags = new List<GuideFlag>();

	public void OnEnterBattle()
	{
		// Ends through End and not OnGuideFinish, so no progress is saved here.
		if (GuideCtrl != null)
		{
			GuideCtrl.End();
		}
		else
		{
			Singleton<UIManager>.Instance.CloseUI(UIType.GuideUI);
		}
		GuideCtrl = null;
	}

	public void OnRemoveBattle()
	{
		if (GuideCtrl != null)
		{
			GuideCtrl.End();
		}
		else
		{
			Singleton<UIManager>.Instance.CloseUI(UIType.GuideUI);
		}
		GuideCtrl = null;
	}

	public List<GuideFlag> GuideFlags
	{
		get
		{
			return _guideFlags;
		}
		set
		{
			_guideFlags = value;
		}
	}

	public void AddGuideFlag(GuideFlag guideFlag)
	{
		// Duplicates are skipped but the broadcast always goes out, so re-enabling a listed flag
		// still makes steps retry.
		if (!_guideFlags.Contains(guideFlag))
		{
			_guideFlags.Add(guideFlag);
		}
		Messenger.Broadcast(MsgGuide.MsgGuide_AddGuideFlag.ToString(), guideFlag);
	}

	public void RemoveGuideFlag(GuideFlag guideFlag)
	{
		if (_guideFlags.Contains(guideFlag))
		{
			_guideFlags.Remove(guideFlag);
		}
	}

	public override void Init()
	{
		base.Init();
	}

	public override void Update()
	{
		base.Update();
		if (GuideCtrl != null)
		{
			GuideCtrl.Update();
		}
	}

	public void OnGuideFinish(GuideControl guideCtrl)
	{
		// Saves on finish only when guide_type is not 2 and save_time is 1; StartGuideByNoBattle
		// saves at start when save_time is 0.
		if (guideCtrl.GuideLstData != null && guideCtrl.GuideLstData.guide_type != 2 && guideCtrl.GuideLstData.save_time == 1)
		{
			SaveGuide(guideCtrl.GuideLstData.id);
		}
		// Clearing the controller lets the next StartGuide go ahead.
		GuideCtrl = null;
	}

	public void SaveGuide(int guideBigId)
	{
		Singleton<ProxyGuide>.Instance.MSG_UPDATE_GUIDE_REQ(guideBigId);
	}

	public GuideControl GuideCtrl
	{
		get
		{
			return _guideControl;
		}
		set
		{
			_guideControl = value;
		}
	}

	public bool IsGuiding => _guideControl != null;

	public void StartGuideByStage(int stateId)
	{
		if (!GameConfig.Instance.GuideStaticData.GuideEnable)
		{
			return;
		}
		Dictionary<int, GuideLstConfig.guidelst> dict = GuideLstConfig.GetDict();
		using (Dictionary<int, GuideLstConfig.guidelst>.Enumerator enumerator = dict.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, GuideLstConfig.guidelst> current = enumerator.Current;
				if (current.Value.LevelId == stateId)
				{
					StartGuide(current.Value.id);
					// Every matching list reaches this call, but only the first StartGuide
					// succeeds while a controller exists.
					if (Singleton<BattleManager>.Instance != null && Singleton<BattleManager>.Instance.IsEnterBattle)
					{
						Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnGuideBegin();
					}
				}
			}
		}
	}

	public bool StartGuideByNoBattle(int guideLstId)
	{
		if (!GameConfig.Instance.GuideStaticData.NoBattleGuideEnable)
		{
			return false;
		}
		if (StartGuide(guideLstId))
		{
			GuideLstConfig.guidelst guidelst = GuideLstConfig.FindguidelstById(guideLstId, invailNull: false);
			if (guidelst != null && guidelst.guide_type != 2 && guidelst.save_time == 0)
			{
				SaveGuide(guideLstId);
			}
			return true;
		}
		return false;
	}

	public bool StartGuide(int guideLstId)
	{
		if (IsGuiding)
		{
			Debug.LogError("错误,已经在引导了");
			return false;
		}
		// A new controller is made for each guide, so no step state carries over.
		GuideCtrl = new GuideControl();
		GuideCtrl.Init(guideLstId);
		GuideCtrl.Start();
		return true;
	}

	public void HandleGuide()
	{
		if (Singleton<BattleManager>.Instance.IsEnterBattle)
		{
			return;
		}
		if (IsGuiding)
		{
			RENMERIODebuger.LogWarning(GetType() + "/HandleGuide()/引导中");
			return;
		}
		if (Singleton<UIManager>.Instance.GetCurUI(UIType.SystemUnlockUI) != null)
		{
			RENMERIODebuger.LogWarning(GetType() + "/HandleGuide()/解锁系统中");
			return;
		}
		GuideLstConfig.guidelst guidelst = null;
		if (GameConfig.Instance.GuideStaticData.TestGuide > 0)
		{
			guidelst = GuideLstConfig.FindguidelstById(GameConfig.Instance.GuideStaticData.TestGuide, invailNull: false);
			if (guidelst != null && !string.IsNullOrEmpty(guidelst.NeedOpenUI))
			{
				UIType curUIType = Singleton<UIManager>.Instance.GetCurUIType();
				// The test guide is used only when its NeedOpenUI equals the current UI type's
				// enum name.
				if (guidelst.NeedOpenUI != curUIType.ToString())
				{
					guidelst = null;
				}
			}
		}
		if (guidelst == null)
		{
			UIType curUIType2 = Singleton<UIManager>.Instance.GetCurUIType();
			List<int> executableGuideLstConfigByUI = GuideUtil.GetExecutableGuideLstConfigByUI(curUIType2);
			if (executableGuideLstConfigByUI != null)
			{
				// The first id with an existing config row is used.
				foreach (int item in executableGuideLstConfigByUI)
				{
					guidelst = GuideLstConfig.FindguidelstById(item, invailNull: false);
					if (guidelst != null)
					{
						break;
					}
				}
			}
		}
		// Starting through StartGuideByNoBattle means NoBattleGuideEnable also has to be on.
		if (guidelst != null && Singleton<GuideManager>.Instance.StartGuideByNoBattle(guidelst.id))
		{
			PrepareForGuide();
		}
	}

	public void PrepareForGuide()
	{
		Singleton<ProxyActivity>.Instance.CloseAllActivity();
		Singleton<UIManager>.Instance.CloseUI(UIType.AwardTipUI);
		Singleton<UIManager>.Instance.CloseUI(UIType.OpenCardAwardUI);
	}
}
