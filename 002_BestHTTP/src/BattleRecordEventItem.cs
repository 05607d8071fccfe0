/*
 * Builds one block of the battle record by turning a single protobuf battle message into trigger
 * rows. Each row is created through BattleRecordUtil.CreateItem from the owning panel's
 * TriggerItemPool and stacked downward under TriggerRoot. SetData stores the message, and
 * UpdateItem picks a Handle method by the message's runtime type; that method fills
 * BattleRecordTriggerInfo objects, with target infos as children, and passes them to Insert. Init
 * must run before any data, because it supplies the panel whose pool every row comes from. Each
 * frame, Recycleing returns all rows to the pool when the block's world y leaves the ±Juju band
 * and rebuilds them from the stored message when it comes back.
 */
using MSG;
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class BattleRecordEventItem : MonoBehaviour, IPoolObject
{
	public RectTransform TriggerRoot;

	public List<BattleRecordItem> _triggerItems = new List<BattleRecordItem>();

	public List<BattleRecordItem> _TargetItems = new List<BattleRecordItem>();

	/// <summary>
	/// Cached total of row heights and gaps; zero means it has not been computed yet.
	/// </summary>
	public float _height;

	/// <summary>
	/// Vertical gap between consecutive rows.
	/// </summary>
	public float JuLi = 2f;

	private bool _init;

	private BattleRecordPanel _managerPanel;

	private IExtensible _data;

	/// <summary>
	/// Cached half-height of the visibility band; zero means it has not been computed yet.
	/// </summary>
	private float _juju;

	public string name = "BattleRecordEventItem";

	/// <summary>
	/// Sums the row heights plus one JuLi gap between each pair, so rows of 40, 60 and 50 with JuLi
	/// 2 give 150 + 2*2 = 154. The first nonzero result is kept in _height and returned until Init
	/// sets it back to zero, so rows inserted later do not change the returned value.
	/// </summary>
	public float Height
	{
		get
		{
			if (this._height != 0f)
			{
				return this._height;
			}
			this._height = 0f;
			for (int i = 0; i < this._triggerItems.Count; i++)
			{
				this._height += this._triggerItems[i].Height;
			}
			if (this._triggerItems.Count > 0)
			{
				this._height += (float)(this._triggerItems.Count - 1) * this.JuLi;
			}
			return this._height;
		}
	}

	/// <summary>
	/// Returns any rows left from an earlier use to the panel's pool and resets the caches and the
	/// visibility flag, so a pooled instance starts empty before SetData. It also stores the panel
	/// that Insert and Recycleing depend on.
	/// </summary>
	public void Init(BattleRecordPanel managerPanel)
	{
		this._managerPanel = managerPanel;
		for (int i = 0; i < this._triggerItems.Count; i++)
		{
			managerPanel.TriggerItemPool.UnSpawn(this._triggerItems[i]);
		}
		this._triggerItems.Clear();
		this._TargetItems.Clear();
		this._juju = 0f;
		this._height = 0f;
		this.Showing = true;
		this._init = true;
	}

	private void Update()
	{
		this.Recycleing();
	}

	public void SetData(IExtensible data)
	{
		this._data = data;
		this.UpdateItem();
	}

	/// <summary>
	/// Tries the message types in this order and runs only the first handler that matches; null or
	/// an unknown type adds nothing. Move messages produce rows only when running in the Unity
	/// editor. Recycleing calls this again to rebuild rows after they were pooled.
	/// </summary>
	public void UpdateItem()
	{
		IExtensible data = this._data;
		ActionMoveResMsg actionMoveResMsg;
		if ((actionMoveResMsg = (data as ActionMoveResMsg)) != null)
		{
			if (Application.isEditor)
			{
				this.HandleMove(actionMoveResMsg);
			}
			return;
		}
		ActionAttackResMsg actionAttackResMsg;
		if ((actionAttackResMsg = (data as ActionAttackResMsg)) != null)
		{
			this.HandleAttack(actionAttackResMsg);
			return;
		}
		ActionUseResMsg actionUseResMsg;
		if ((actionUseResMsg = (this._data as ActionUseResMsg)) != null)
		{
			this.HandleUseCard(actionUseResMsg);
			return;
		}
		ActionCallResMsg actionCallResMsg;
		if ((actionCallResMsg = (this._data as ActionCallResMsg)) != null)
		{
			this.HandleSummonHero(actionCallResMsg);
			return;
		}
		ResChangeHandCardMsg resChangeHandCardMsg;
		if ((resChangeHandCardMsg = (this._data as ResChangeHandCardMsg)) != null)
		{
			this.HandleChangeCard(resChangeHandCardMsg);
			return;
		}
		EffectResultsData effectResultsData;
		if ((effectResultsData = (this._data as EffectResultsData)) != null)
		{
			this.HandlePiLao(effectResultsData);
		}
	}

	public void HandleAttack(ActionAttackResMsg msg)
	{
		this._insertResults(msg.results, msg.player_id);
	}

	/// <summary>
	/// Converts the server's column and row into local grid indices through BattleUtil, adds one
	/// Move row, then adds the rows for the move's skill results.
	/// </summary>
	public void HandleMove(ActionMoveResMsg msg)
	{
		BattleRecordTriggerInfo battleRecordTriggerInfo = new BattleRecordTriggerInfo();
		battleRecordTriggerInfo.CardId = msg.from_hero_id;
		battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.Move;
		battleRecordTriggerInfo.Pos0 = BattleUtil.GetLocalGridIndex(new Vector2Int((int)msg.from.column, (int)msg.from.row));
		battleRecordTriggerInfo.Pos1 = BattleUtil.GetLocalGridIndex(new Vector2Int((int)msg.to.column, (int)msg.to.row));
		battleRecordTriggerInfo.PlayerId = msg.player_id;
		this.Insert(battleRecordTriggerInfo, null);
		this._insertResults(msg.results, msg.player_id);
	}

	public void HandleUseCard(ActionUseResMsg msg)
	{
		BattleRecordTriggerInfo battleRecordTriggerInfo = new BattleRecordTriggerInfo();
		battleRecordTriggerInfo.CardId = (int)msg.cardid;
		battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.UseMagicCard;
		battleRecordTriggerInfo.PlayerId = msg.player_id;
		// Every effect of every result becomes a child target of the single UseMagicCard row,
		// instead of getting a row of its own.
		List<BattleRecordInfo> list = new List<BattleRecordInfo>();
		if (msg.results != null)
		{
			for (int i = 0; i < msg.results.Count; i++)
			{
				for (int j = 0; j < msg.results[i].result.Count; j++)
				{
					BattleRecordTargetInfo battleRecordTargetInfo = new BattleRecordTargetInfo();
					battleRecordTargetInfo.ResultData = msg.results[i].result[j];
					list.Add(battleRecordTargetInfo);
				}
			}
		}
		this.Insert(battleRecordTriggerInfo, list);
	}

	public void HandleSummonHero(ActionCallResMsg msg)
	{
		BattleRecordTriggerInfo battleRecordTriggerInfo = new BattleRecordTriggerInfo();
		battleRecordTriggerInfo.CardId = (int)msg.card_id;
		battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.UseHeroCard;
		battleRecordTriggerInfo.PlayerId = msg.player_id;
		battleRecordTriggerInfo.Pos0 = BattleUtil.GetLocalGridIndex(new Vector2Int((int)msg.callpos.column, (int)msg.callpos.row));
		this.Insert(battleRecordTriggerInfo, null);
		// _insertResults reads results.Count directly, so a null list is skipped here.
		if (msg.results != null)
		{
			this._insertResults(msg.results, msg.player_id);
		}
	}

	public void HandleChangeCard(ResChangeHandCardMsg msg)
	{
		BattleRecordTriggerInfo battleRecordTriggerInfo = new BattleRecordTriggerInfo();
		// The row stores only how many hand cards the message carries, in Param0.
		battleRecordTriggerInfo.Param0 = msg.handCards.Count;
		battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.SwapCard;
		battleRecordTriggerInfo.PlayerId = msg.player_id;
		this.Insert(battleRecordTriggerInfo, null);
	}

	/// <summary>
	/// Adds a PiLao row only for effects whose e_type is 1 and whose ext_list has a second entry
	/// equal to 1. A list shorter than two entries does not match, and all other effects are
	/// ignored.
	/// </summary>
	public void HandlePiLao(EffectResultsData data)
	{
		for (int i = 0; i < data.Results.Count; i++)
		{
			msg_EffectResultData effectResult = data.Results[i];
			if (effectResult.e_type == 1U)
			{
				bool isPiLao;
				if (effectResult.ext_list.Count >= 2 && effectResult.ext_list[1] == 1)
				{
					isPiLao = true;
				}
				else
				{
					isPiLao = false;
				}
				if (isPiLao)
				{
					BattleRecordTriggerInfo battleRecordTriggerInfo = new BattleRecordTriggerInfo();
					battleRecordTriggerInfo.ExternResult = effectResult;
					battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.PiLao;
					battleRecordTriggerInfo.PlayerId = (uint)effectResult.player_id;
					this.Insert(battleRecordTriggerInfo, null);
				}
			}
		}
	}

	/// <summary>
	/// Orders skill results in three passes. First come results whose configured skill trigger is 7
	/// or 9. Next, each adjacent pair where a take-attack skill is directly followed by a
	/// counter-attack skill is merged into one JiaoZhan row. Last, every result not yet handled is
	/// added in its original order. For example, [A take-attack, B counter, C other] yields the
	/// JiaoZhan row for A and B, then a row for C. Results whose skill id has no config are left
	/// out of the first pass.
	/// </summary>
	private void _insertResults(List<msg_TriggerSkillResult> results, uint playerId)
	{
		// Works on a shallow copy of the message's list.
		List<msg_TriggerSkillResult> list = new List<msg_TriggerSkillResult>();
		for (int i = 0; i < results.Count; i++)
		{
			list.Add(results[i]);
		}
		List<msg_TriggerSkillResult> handled = new List<msg_TriggerSkillResult>();
		if (list != null && list.Count > 0)
		{
			for (int k = 0; k < list.Count; k++)
			{
				SkillConfig.skill skill = SkillConfig.FindskillById((int)list[k].skill_id, false);
				if (skill != null)
				{
					if (skill.trigger == 7 || skill.trigger == 9)
					{
						handled.Add(list[k]);
					}
				}
			}
		}
		for (int l = 0; l < handled.Count; l++)
		{
			this._insertResult(handled[l]);
		}
		if (list != null && list.Count > 0)
		{
			for (int m = 0; m < list.Count; m++)
			{
				if (m < list.Count - 1 && BattleUtil.GetTakeAttackSkillIds().Contains((int)list[m].skill_id) && BattleUtil.GetCounterAttackSkillIds().Contains((int)list[m + 1].skill_id))
				{
					this._jiaozhan(list[m], list[m + 1]);
					handled.Add(list[m]);
					handled.Add(list[m + 1]);
				}
			}
		}
		if (list != null && list.Count > 0)
		{
			for (int n = 0; n < list.Count; n++)
			{
				if (!handled.Contains(list[n]))
				{
					this._insertResult(list[n]);
				}
			}
		}
	}

	/// <summary>
	/// Builds one combined row in which attack0 is the attack and its first effect is the only
	/// target. The first effect of attack1 becomes ExternResult, and Die is set when that effect
	/// leaves cur_hp at 0. If attack1 has no effects, no row is added, although the caller still
	/// marks both results as handled.
	/// </summary>
	private void _jiaozhan(msg_TriggerSkillResult attack0, msg_TriggerSkillResult attack1)
	{
		BattleRecordTriggerInfo battleRecordTriggerInfo = new BattleRecordTriggerInfo();
		battleRecordTriggerInfo.BattleRecordItemType = BattleRecordItemType.Trigger;
		battleRecordTriggerInfo.PlayerId = (uint)attack0.player_id;
		battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.JiaoZhan;
		battleRecordTriggerInfo.SkillResult = attack0;
		if (attack1.result == null || attack1.result.Count <= 0)
		{
			return;
		}
		battleRecordTriggerInfo.ExternResult = attack1.result[0];
		battleRecordTriggerInfo.Die = (attack1.result[0].cur_hp == 0);
		List<BattleRecordInfo> list = new List<BattleRecordInfo>();
		BattleRecordTargetInfo battleRecordTargetInfo = new BattleRecordTargetInfo();
		battleRecordTargetInfo.ResultData = attack0.result[0];
		list.Add(battleRecordTargetInfo);
		this.Insert(battleRecordTriggerInfo, list);
	}

	/// <summary>
	/// Classifies one result as Attack when its skill id is in the take-attack set,
	/// First_CountAttack when it is in the counter-attack set, and Skill otherwise, including when
	/// no config is found. Each of its effects is listed as a child target.
	/// </summary>
	private void _insertResult(msg_TriggerSkillResult skillResult)
	{
		BattleRecordTriggerInfo battleRecordTriggerInfo = new BattleRecordTriggerInfo();
		List<BattleRecordInfo> list = new List<BattleRecordInfo>();
		battleRecordTriggerInfo.BattleRecordItemType = BattleRecordItemType.Trigger;
		battleRecordTriggerInfo.PlayerId = (uint)skillResult.player_id;
		SkillConfig.skill skill = SkillConfig.FindskillById((int)skillResult.skill_id, false);
		if (skill != null && (BattleUtil.GetTakeAttackSkillIds().Contains(skill.id) || BattleUtil.GetCounterAttackSkillIds().Contains(skill.id)))
		{
			if (BattleUtil.GetTakeAttackSkillIds().Contains(skill.id))
			{
				battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.Attack;
			}
			else if (BattleUtil.GetCounterAttackSkillIds().Contains(skill.id))
			{
				battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.First_CountAttack;
			}
			else
			{
				battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.Skill;
			}
		}
		else
		{
			battleRecordTriggerInfo.TriggerType = BattleRecordTriggerType.Skill;
		}
		battleRecordTriggerInfo.SkillResult = skillResult;
		if (skillResult.result != null)
		{
			for (int i = 0; i < skillResult.result.Count; i++)
			{
				BattleRecordTargetInfo battleRecordTargetInfo = new BattleRecordTargetInfo();
				battleRecordTargetInfo.ResultData = skillResult.result[i];
				list.Add(battleRecordTargetInfo);
			}
		}
		this.Insert(battleRecordTriggerInfo, list);
	}

	/// <summary>
	/// Creates the row from the panel's trigger pool under TriggerRoot and places it below every
	/// existing row at y = -(sum of their heights + count*JuLi). For example, rows of 40 and 60
	/// with JuLi 2 put the new row at -104. Needs _managerPanel from Init.
	/// </summary>
	public void Insert(BattleRecordInfo info, List<BattleRecordInfo> childInfos)
	{
		BattleRecordItem battleRecordItem = BattleRecordUtil.CreateItem(this._managerPanel, this._managerPanel.TriggerItemPool, info, childInfos, this.TriggerRoot);
		float num = 0f;
		if (this._triggerItems.Count > 0)
		{
			for (int i = 0; i < this._triggerItems.Count; i++)
			{
				num += this._triggerItems[i].Height;
			}
			num += (float)this._triggerItems.Count * this.JuLi;
		}
		num = -Mathf.Abs(num);
		(battleRecordItem.transform as RectTransform).anchoredPosition3D = new Vector3(0f, num, 0f);
		this._triggerItems.Add(battleRecordItem);
	}

	public POOLOBJ_TYPE PoolType { get; set; }

	public void OnSpawn()
	{
		base.gameObject.SetActive(true);
	}

	/// <summary>
	/// Releasing the block also returns its rows to the panel's trigger pool so they can be reused.
	/// </summary>
	public void OnUnSpawn()
	{
		base.gameObject.SetActive(false);
		for (int i = 0; i < this._triggerItems.Count; i++)
		{
			this._managerPanel.TriggerItemPool.UnSpawn(this._triggerItems[i]);
		}
		this._triggerItems.Clear();
	}

	public void OnClear()
	{
	}

	public bool OnClick(bool reallyClick = true, uint playerId = 0U)
	{
		return false;
	}

	public void OnTouch(uint playerId)
	{
	}

	public void OnClick(uint playerId)
	{
	}

	public void OnHold(uint playerId)
	{
	}

	/// <summary>
	/// Half-height of the visible band in world y, equal to 500 plus half the block's Height; a
	/// Height of 154 gives 577. It is cached after the first read until Init resets it.
	/// </summary>
	private float Juju
	{
		get
		{
			if (this._juju != 0f)
			{
				return this._juju;
			}
			this._juju = 500f + this.Height / 2f;
			return this._juju;
		}
	}

	/// <summary>
	/// While hidden, coming back inside the open range (-Juju, Juju) rebuilds the rows from _data.
	/// While showing, reaching or passing either bound returns every row to the pool. The check
	/// uses transform.position, so the band is in world units.
	/// </summary>
	public void Recycleing()
	{
		if (!this.Showing)
		{
			if (base.transform.position.y < this.Juju && base.transform.position.y > -this.Juju)
			{
				this.Showing = true;
				this.UpdateItem();
				return;
			}
		}
		else if (this.Showing && (base.transform.position.y >= this.Juju || base.transform.position.y <= -this.Juju))
		{
			this.Showing = false;
			for (int i = 0; i < this._triggerItems.Count; i++)
			{
				this._managerPanel.TriggerItemPool.UnSpawn(this._triggerItems[i]);
			}
			this._triggerItems.Clear();
		}
	}

	/// <summary>
	/// The pool's name for this object reads and writes the GameObject name.
	/// </summary>
	string IPoolObject.name {
		get
		{
			return base.name;
		}
		set
		{
			base.name = value;
		}
	}

	/// <summary>
	/// True while rows exist for this block; Init sets it back to true.
	/// </summary>
	private bool Showing = true;
}
