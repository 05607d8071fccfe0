/*
 * Runs target selection for skills and for summoning cards that carry a pre-spawn skill. Trigger
 * or UseSkill asks BattleUtil.HandleTargetBySkill for candidates and marks them on characters and
 * grids. It stores a callback and switches the scene operate state. The player's pick later
 * arrives through the SELECT_CAN_BE_ATTACKED_BY_HERO_CARD message. OnBeforeSummon chains into
 * UseSkill with OnSkillSelectObjToSummon, which sends the summon request using the state saved
 * before selection. AddListener and ReleaseListener must be called in pairs with the same keys.
 */
using System;
using System.Collections.Generic;
using static Define;
using UnityEngine;

public class SkillOperateControl
{
	public SkillOperateControl()
	{

	}

	SkillConfig.skill _skillData;
	/// <summary>
	/// Callback awaiting the player's pick; it is consumed once by OnSelectCanBeAttackedByHeroCard.
	/// </summary>
	Action<bool, IPoolObject> _selectCallback;
	public void AddListener()
	{
		Messenger.AddListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), OnBattleRoundEnd);
		Messenger.AddListener<IPoolObject>(MSG_UI.SELECT_CAN_BE_ATTACKED_BY_HERO_CARD.ToString(), OnSelectCanBeAttackedByHeroCard);
	}

	public void ReleaseListener()
	{
		Messenger.RemoveListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), OnBattleRoundEnd);
		Messenger.RemoveListener<IPoolObject>(MSG_UI.SELECT_CAN_BE_ATTACKED_BY_HERO_CARD.ToString(), OnSelectCanBeAttackedByHeroCard);
	}

	public List<IPoolObject> Trigger(int cardId, SkillConfig.skill skillData, int skillLv, Action<bool, IPoolObject> selectCallback, out bool noNeedChoose, bool takeSkill = false)
	{

		this._skillData = skillData;
		this._selectCallback = selectCallback;
		List<IPoolObject> targets = CanSelectState(this._skillData, skillLv,out noNeedChoose, takeSkill);
		// Highlighting and the operate state change happen only when the player must choose. The
		// state depends on whether this is a take-skill selection.
		if (!noNeedChoose)
		{
			BattleUtil.ChangeSceneColorStart();
			if (takeSkill)
			{
				Ins.BattleManager.SceneOperateControl.ChangeMySceneOperateState(SceneOperateStateType.UseTakeSkill);
				Messenger.Broadcast(MSG_UI.MSG_TAKE_SKILL_SELECT_TARGET.ToString(), cardId, (int)skillData.id,skillLv);
			}
			else
			{
				Ins.BattleManager.SceneOperateControl.ChangeMySceneOperateState(SceneOperateStateType.UseAttack);
			}
		}
		return targets;
	}

    /// <summary>
    /// Marks each candidate: characters get a targetable operate state and their grid is
    /// highlighted, while plain grids become CanUse. The returned list holds all candidates,
    /// including characters skipped by the OnlySelectCardId filter.
    /// </summary>
    private List<IPoolObject> CanSelectState(SkillConfig.skill skillData,int skillLv,out bool noNeedChoose, bool takeSkill = false)
	{
		noNeedChoose = false;
		List<IPoolObject> leftAndRight = BattleUtil.HandleTargetBySkill(skillData, skillLv,ref noNeedChoose);

#region 技能使用的选中者的表现
		for (int i = 0; i < leftAndRight.Count; i++)
		{
			CharacterBase cb = leftAndRight[i] as CharacterBase;
			if (cb != null)
			{
				// A card id of 0 on either side means no restriction; otherwise only characters
				// whose CardId equals OnlySelectCardId are marked.
				if (cb.CharacterUtilData.CardId != 0 && 
					OnlySelectCardId != 0 &&
					cb.CharacterUtilData.CardId != OnlySelectCardId)
				{
					continue;
				}
				if (!takeSkill)
				{
					cb.ChangeOperateStateType(CharacterOperateStateType.CanBeNormalAttackedOrMagicAttacked);
				}
				else
				{
					cb.ChangeOperateStateType(CharacterOperateStateType.CanBeTakeSkilled);
				}
				SceneGrid sg = Ins.BattleManager.SceneControl.MapControl.GetSceneGrid(cb.CharacterMoveBase.CurIndex);
				sg.ChangeGridState(GridStateType.CanBeAttackChar, Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
			}
			else
			{
				SceneGrid sce = leftAndRight[i] as SceneGrid;
				if (sce != null)
				{
					sce.ChangeGridState(GridStateType.CanUse, Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
				}
			}
		}
		#endregion

		return leftAndRight;
	}



	void OnSelectCanBeAttackedByHeroCard(IPoolObject obj)
	{
		if (this._selectCallback != null)
		{
			// Success is true only for a non-null pick. The callback is nulled before the scene is
			// reset, so it fires at most once per selection.
			this._selectCallback(obj == null ? false : true, obj);
			this._selectCallback = null;
		}
		Ins.BattleManager.SceneOperateControl.ResetAll();
	}



	//cast need (cost)
	public bool OnBeforeSummon(
		Card card,
		uint cardIndex,
		IPoolObject select
		)
	{
		// Checks cost first; if the player cannot afford the card, they get feedback and nothing
		// is stored or sent.
		if (Singleton<ProxyBattle>.Instance.BattleUIDatas[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].CurCost < card.GetReallyCost())
		{
			Messenger.Broadcast(MSG_UI.MSG_UI_NO_ENOUGH_COST.ToString());
			Ins.AudioManager.PlaySound(AudioManager.MixerGroupType.Vox, "Voice_falibuzu");

			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.NoCommand);
			return false;
		}
		_summonCard = card;
		_summonSelectSceneGrid = select as SceneGrid;
		_summonCardIndex = cardIndex;
		// Cleared so a pre-spawn skill from an earlier summon cannot carry into this one.
		_summonAfterSkill = null;
		if (_summonSelectSceneGrid == null)
		{
			RENMERIODebuger.LogError("无召唤点 返回");
			return false;
		}

		var skillIds = CardUtil.GetSkillIds(card.card, card.Lv);
		for (int i = 0; i < skillIds.Count; i++)
		{
			var skillData = SkillConfig.FindskillById(skillIds[i], false);
			if (skillData == null)
			{
				continue;
			}
			if (skillData.trigger == (uint)Define.SkillTriggerConditionType.OnPreSpawnByHand ||
			    skillData.trigger == (uint)Define.SkillTriggerConditionType.OnPreSpawnByGraveyard)
			{
				// Because && binds tighter than ||, the skill qualifies when special_trigger_sign
				// is not 1, or when it is 1 and the opponent's summoner was hurt during this
				// round.
				if (skillData.special_trigger_sign != 1 ||
                skillData.special_trigger_sign == 1 &&
				    Ins.BattleManager.BattleMode.OppoSummonerHurtInMyRound == true)
				{
					//在这个class里面特殊处理一下
					_summonAfterSkill = skillData;


					bool noNeedChoose = false;
					//HandleTarget的选中
					List<IPoolObject> leftAndRight = BattleUtil.HandleTargetBySkill(skillData, card.Lv, ref noNeedChoose);
					if (!noNeedChoose)
					{
						if (leftAndRight.Count > 0)
						{
							//显示战斗描述
							BattleDescInfo info = new BattleDescInfo();
							info.BattleDescType = BattleDescType.TakeSkillSelectTarget;
							info.PlayerId = Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id;
							info.CardId = card.card.id;
							info.CardLv = card.Lv;
							info.SkillId = skillData.id;
							info.LiveTime = -1;

							Messenger.Broadcast<BattleDescInfo>(MSG_UI.SHOW_BATTLE_CARD_TO_SKILL.ToString(), info);
						}
					}
					// Only the first qualifying skill is used; its selection result is passed on
					// through OnSkillSelectObjToSummon.
					return UseSkill(card.card.id, this._summonAfterSkill.id, card.Lv, OnSkillSelectObjToSummon, true, false);
				}
			}
		}
		// With no pre-spawn skill, the summon request is sent immediately with no target.
		if (_summonAfterSkill == null)
		{
			//没有拿走技能的
			OnSkillSelectObjToSummon(true, null);
		}
		return true;
	}
	/// <summary>
	/// The success flag is not read, so the request is sent with obj null even when no target was
	/// chosen.
	/// </summary>
	void OnSkillSelectObjToSummon(bool success, IPoolObject obj)
	{
		//技能目标确认完成
		Singleton<ProxyBattle>.Instance.MSG_ACTION_CALL_REQ(_summonCard.GetReallyCost(), _summonCardIndex, _summonSelectSceneGrid.GridIndex, obj, true, _summonAfterSkill);
	}
	SceneGrid _summonSelectSceneGrid;
	Card _summonCard;
	SkillConfig.skill _summonAfterSkill;
	uint _summonCardIndex;

	//技能在召唤之后的Trigger
	//takeSkill 表示是否需要拿技能条件的卡 专用

    Action<bool, IPoolObject> _useSkillSelectCallback;
    /// <summary>
    /// Returns false when the skill is unknown, or when there are no targets and canCallIfNoSelect
    /// is false. When no choice is needed, the callback runs immediately with (true, null). When
    /// there are no targets and canCallIfNoSelect is true, it runs with (false, null).
    /// </summary>
    public bool UseSkill(int cardId, int skillId, int skillLv, Action<bool, IPoolObject> callback, bool canCallIfNoSelect = false, bool takeSkill = false)
	{
		this._useSkillSelectCallback = callback;

		var skillData = SkillConfig.FindskillById(skillId, false);
		if (skillData == null)
		{
			return false;
		}
		bool noNeedChoose = false;
		List<IPoolObject> leftAndRight = BattleUtil.HandleTargetBySkill(skillData, skillLv, ref noNeedChoose);
		if (noNeedChoose)
		{
            _useSkillSelectCallback.Invoke(true, null);
			return true;
		}
		if (leftAndRight.Count == 0 && canCallIfNoSelect)
		{
            _useSkillSelectCallback.Invoke(false, null);
			return true;
		}
		else if (leftAndRight.Count == 0 && !canCallIfNoSelect && !noNeedChoose)
		{
			Ins.BattleManager.SceneOperateControl.ResetAll();
			TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.NoTarget);
			Messenger.Broadcast(MSG_UI.MSG_UI_BATTLE_SELECT_NO_TARGET.ToString());
			return false;
		}
		//处理技能的选中状态
		Ins.BattleManager.SceneOperateControl.ResetBattleField();
		// 不能释放技能，清理掉tooltip
		TooltipUI.Instance.CloseLoopTooltip();
		#region ---技能的连锁 改变目标状态

		// Hands selection to the battle mode's SkillOperateControl, which stores the callback and
		// marks the targets.
		Ins.BattleManager.BattleMode.SkillOperateControl.Trigger(cardId, skillData, skillLv, _useSkillSelectCallback,out noNeedChoose, takeSkill);
		#endregion
		if (skillData.choose == 4)
		{
			Ins.BattleManager.SceneOperateControl.SetCurSelectObj(Ins.ProxyRoom.GetMyPlayerData().player_id, null);
			if (Ins.BattleManager.SceneOperateControl.GetCurSelectObj(Ins.ProxyRoom.GetMyPlayerData().player_id) is CharacterBase)
			{
				Ins.BattleManager.SceneOperateControl.SetCurSelectObj(Ins.ProxyRoom.GetMyPlayerData().player_id, null);
			}
		}
		return true;
	}


	/// <summary>
	/// Only the local player's round end resets selection visuals.
	/// </summary>
	void OnBattleRoundEnd(uint playerId)
	{
		if (playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
		{
			Ins.BattleManager.SceneOperateControl.ResetBattleField();
			TooltipUI.Instance.CloseLoopTooltip();
			Messenger.Broadcast(MSG_UI.SKILL_OPERATE_RESET.ToString(), true);
		}
	}



	int _onlySelectCardId;
	/// <summary>
	/// 0 means no restriction on which characters CanSelectState marks.
	/// </summary>
	public int OnlySelectCardId
	{
		get { return _onlySelectCardId; }
		set { this._onlySelectCardId = value; }
	}

	void _initOnlySelectCardId()
	{
		_onlySelectCardId = 0;
	}
	public void SetOnlySelectCardId(int cardId)
	{
		OnlySelectCardId = cardId;
	}
	public void CancleOnlySelectCardId()
	{
		_onlySelectCardId = 0;
	}
}
