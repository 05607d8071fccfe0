/*
 * Works out and displays a single on-screen hint for the local player's next battle action: a card
 * to play, a hero to select, an enemy to attack or a grid to move to. Battle events either hide
 * every hint or call HandleTrigger, which only raises a pending flag. Update, which runs only when
 * something calls it, waits until the battle is idle and it is the player's own round. It then
 * reads the current selection and routes to OnSelectBattleField or OnUnselectHero. Those pick the
 * target and call one Show method, which hides the competing hint effects first, so at most one
 * field hint is visible.
 */
using UnityEngine;
using System.Collections.Generic;
using static Define;


public class RecommendedOperateHelper
{
	/// <summary>
	/// Owner id used by _handleTarget; it stays 0 until Init runs, and while it is 0 no attack
	/// targets are found.
	/// </summary>
	private uint _playerId;
	CharacterBase _selectCharacter;

	FxBase _fxMove;
	FxBase _fxAttack;
	FxBase _fxSelect;
	FxBase _fxIcon;


	/// <summary>
	/// Pending re-evaluation request. Set by HandleTrigger and cleared by Update only after a hint
	/// has actually been computed.
	/// </summary>
	private bool _handleTriggerrrrrr;
	public RecommendedOperateHelper()
	{

	}

	/// <summary>
	/// 为了支持镜像对战模式方案 玩家自动推荐，使用该方式初始化playerid
	/// </summary>
	/// <param name="playerId"></param>
	public void Init(uint playerId)
	{
		_playerId = playerId;
	}

	public void End()
	{
		HideAllFx();
	}

	/// <summary>
	/// Runs when no own hero is selected. A card recommendation takes precedence over a hero
	/// recommendation; when neither exists, all hints are cleared.
	/// </summary>
	public void OnUnselectHero()
	{
		if (!Ins.BattleManager.BattleMode.IsSelfRound)
		{
			HideAllFx();
			return;
		}

		BattleCard bc = null;
		CharacterBase character = null;
		GetRecommendObj(ref bc, ref character);

		if (bc == null && character == null)
		{
			UnityEngine.Debug.LogError("提示点击回合结束");
			HideAllFx();
		}
	}

	/// <summary>
	/// Returns through the ref parameters: bc is set when a playable card exists, otherwise chara
	/// may be set. At most one of the two is non-null.
	/// </summary>
	public void GetRecommendObj(ref BattleCard bc, ref CharacterBase chara)
	{
		bc = RecommendedCard();
		if (bc != null)
		{
			return;
		}
		// Gathers own characters that can attack at least one character, according to
		// JudgeCanAttack, or that can move. A character that qualifies both ways is added twice.
		List<CharacterBase> characters = new List<CharacterBase>();
		for (int i = 0; i < Ins.BattleManager.SceneCharacterControl.AllCharacters.Count; i++)
		{
			CharacterBase character = Ins.BattleManager.SceneCharacterControl.AllCharacters[i];
			// Ownership here is checked against the room's player id, not _playerId.
			if (character.CharacterUtilData.PlayerId != Ins.ProxyRoom.GetMyPlayerData().player_id)
			{
				continue;
			}
			if (!character.CharacterUtilData.CharacterEffState.CanNormalAttack && !character.CharacterUtilData.CharacterEffState.CanMove)
			{
				continue;
			}
			if (character.CharacterUtilData.CharacterEffState.CanNormalAttack)
			{
				for (int j = 0; j < Ins.BattleManager.SceneCharacterControl.AllCharacters.Count; j++)
				{
					if (BattleUtil.JudgeCanAttack(character, Ins.BattleManager.SceneCharacterControl.AllCharacters[j]))
					{
						characters.Add(character);
						break;
					}
				}
			}
			if (character.CharacterUtilData.CharacterEffState.CanMove)
			{
				characters.Add(character);
			}
		}
		CharacterBase temp = null;
		// The loop stops at once on its first pass, so temp becomes the last entry, that is, the
		// last qualifying character in AllCharacters order, or null if the list is empty.
		for (int i = characters.Count - 1; i >= 0; i--)
		{
			temp = characters[i];
			break;
		}
		chara = temp;
		if (chara != null)
		{
			UnityEngine.Debug.LogError("提示选中 : " + chara.CardData.name);
			ShowSelectHeroFx(chara);
		}
	}

	/// <summary>
	/// Picks the usable hand card with the highest GetReallyCost. A tie keeps the earlier card: for
	/// costs 2, 5, 5 the first 5 wins. Showing the card hint clears the field hints.
	/// </summary>
	public BattleCard RecommendedCard()
	{
		uint curCost = Singleton<ProxyBattle>.Instance.BattleUIDatas[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].CurCost;

		BattleUI curUI = Ins.UIManager.GetCurUI(UIType.BattleUI) as BattleUI;
		List<BattleCard> battleCards = new List<BattleCard>();
		if (curUI != null)
		{
			// Hand cards come from the open BattleUI; with no such UI the list stays empty and
			// null is returned.
			foreach (BattleCardItem cardItem in curUI.BattleCardsPanel._allBattleCardItems)
			{
				battleCards.Add(cardItem.BattleCard);
			}
		}
		List<BattleCard> battleCards1 = new List<BattleCard>();
		for (int i = 0; i < battleCards.Count; i++)
		{
			if (BattleUtil.CanUseBattleCard(battleCards[i]))
			{
				battleCards1.Add(battleCards[i]);
			}
		}
		BattleCard battleCard = null;
		for (int i = 0; i < battleCards1.Count; i++)
		{
			if (battleCard == null)
			{
				battleCard = battleCards1[i];
			}
			else
			{
				if (battleCard.Card.GetReallyCost() < battleCards1[i].Card.GetReallyCost())
				{
					battleCard = battleCards1[i];
				}
			}
		}
		if (battleCard != null)
		{
			UnityEngine.Debug.LogError("推荐这张卡 : " + battleCard.Card.card.name);
			ShowTuiJianCardFx(battleCard);
			return battleCard;
		}
		return null;
	}

	/// <summary>
	/// Recommends an attack if the selected own character has targets, else a move. If neither is
	/// found it falls back to OnUnselectHero.
	/// </summary>
	public void OnSelectBattleField(CharacterBase character)
	{
		_selectCharacter = character;
		if (_selectCharacter == null)
		{
			return;
		}
		if (_selectCharacter.CharacterUtilData.PlayerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
		{
			return;
		}
		Dictionary<CharacterBase, List<CharacterBase>> htargets = _handleTarget();
		CharacterBase attackChar = null;
		SceneGrid moveGrid = null;
		// _handleTarget only ever keys the selected character, so this checks whether it has any
		// attackable opponent.
		if (htargets.ContainsKey(_selectCharacter) && htargets[_selectCharacter].Count > 0)
		{
			// Priority depends on the selected character's kind. A Job3 attacker ranks Job2 > Job1
			// > Job3; any other kind ranks Job3 > Job2 > Job1. Every target's kind must be one of
			// these three or the dictionary lookup throws.
			if (_selectCharacter.CardData.kind == (uint)CardJobType.Job3)
			{
				Dictionary<CardJobType, int> sort = new Dictionary<CardJobType, int>() { { CardJobType.Job2, 3 }, { CardJobType.Job1, 2 }, { CardJobType.Job3, 1 } };
				for (int i = 0; i < htargets[_selectCharacter].Count; i++)
				{
					CharacterBase temp = null;
					for (int j = i; j < htargets[_selectCharacter].Count; j++)
					{
						// Swaps i and j when the target at i is Ancient or Animal, or ranks lower
						// than the one at j. This pushes higher-priority targets toward index 0.
						if (htargets[_selectCharacter][i].CharacterUtilData.CharacterType == CharacterType.Ancient || htargets[_selectCharacter][i].CharacterUtilData.CharacterType == CharacterType.Animal || sort[(CardJobType)htargets[_selectCharacter][i].CardData.kind] < sort[(CardJobType)htargets[_selectCharacter][j].CardData.kind])
						{
							temp = htargets[_selectCharacter][i];
							htargets[_selectCharacter][i] = htargets[_selectCharacter][j];
							htargets[_selectCharacter][j] = temp;
						}
					}
				}
			}
			else
			{
				Dictionary<CardJobType, int> sort = new Dictionary<CardJobType, int>() { { CardJobType.Job3, 3 }, { CardJobType.Job2, 2 }, { CardJobType.Job1, 1 } };
				for (int i = 0; i < htargets[_selectCharacter].Count; i++)
				{
					CharacterBase temp = null;
					for (int j = i; j < htargets[_selectCharacter].Count; j++)
					{
						if (htargets[_selectCharacter][i].CharacterUtilData.CharacterType == CharacterType.Ancient || htargets[_selectCharacter][i].CharacterUtilData.CharacterType == CharacterType.Animal || sort[(CardJobType)htargets[_selectCharacter][i].CardData.kind] < sort[(CardJobType)htargets[_selectCharacter][j].CardData.kind])
						{
							temp = htargets[_selectCharacter][i];
							htargets[_selectCharacter][i] = htargets[_selectCharacter][j];
							htargets[_selectCharacter][j] = temp;
						}
					}
				}
			}
			//按照目标优先级排序
			attackChar = htargets[_selectCharacter][0];
		}
		if (attackChar != null)
		{
			//1.AI 能够攻击就攻击
			UnityEngine.Debug.LogError("提示攻击 : " + attackChar.CharacterMoveBase.CurIndex);
			ShowHeroAttackFx(attackChar);
		}
		else
		{
			List<SceneGrid> alls = new List<SceneGrid>();
			List<SceneGrid> canMoveGrids = new List<SceneGrid>();
			//2. 优先考虑移动--优先向左边移动
			for (int i = Ins.BattleManager.SceneControl.MapControl.AllGrids.Count - 1; i >= 0; i--)
			{
				alls.Add(Ins.BattleManager.SceneControl.MapControl.AllGrids[i]);
			}
			for (int i = 0; i < alls.Count; i++)
			{
				if (BattleUtil.JudgeCanMove(_selectCharacter, alls[i]) != BattleMoveState.Prohibit)
				{
					canMoveGrids.Add(alls[i]);
				}
			}
			for (int i = 0; i < canMoveGrids.Count; i++)
			{
				//优先考虑左边的可移动格子
				if (canMoveGrids[i].GridIndex.x >= _selectCharacter.CharacterMoveBase.CurIndex.x)
				{
					moveGrid = canMoveGrids[i];
					break;
				}
			}
			if (moveGrid != null)
			{
				UnityEngine.Debug.LogError("提示移动到 : " + moveGrid.GridIndex);
				ShowHeroMoveFx(moveGrid);
			}
		}
		if (attackChar == null && moveGrid == null)
		{
			OnUnselectHero();
		}
	}

	/// <summary>
	/// Maps the selected character to the opposing characters it can attack. The map stays empty
	/// when the selection is missing, _playerId is 0 or does not own it, or it is Ancient or
	/// Animal. Characters with the same PlayerId are never targets.
	/// </summary>
	private Dictionary<CharacterBase, List<CharacterBase>> _handleTarget()
	{
		Dictionary<CharacterBase, List<CharacterBase>> htargets
			= new Dictionary<CharacterBase, List<CharacterBase>>();

		if (_selectCharacter == null)
		{
			return htargets;
		}
		for (int i = 0; i < Ins.BattleManager.SceneCharacterControl.AllCharacters.Count; i++)
		{
			var character = Ins.BattleManager.SceneCharacterControl.AllCharacters[i];
			if (this._selectCharacter != character)
			{
				continue;
			}
			if (_playerId == 0)
			{
				continue;
			}
			if (character == null || character.CharacterUtilData == null
				|| character.CharacterUtilData.PlayerId != _playerId)
			{
				continue;
			}
			if (character.CharacterUtilData.CharacterType == CharacterType.Ancient
				|| character.CharacterUtilData.CharacterType == CharacterType.Animal)
			{
				continue;
			}
			for (int j = 0; j < Ins.BattleManager.SceneCharacterControl.AllCharacters.Count; j++)
			{
				var opp = Ins.BattleManager.SceneCharacterControl.AllCharacters[j];
				if (opp == null || opp.CharacterUtilData == null
					|| opp.CharacterUtilData.PlayerId == character.CharacterUtilData.PlayerId)
				{
					continue;
				}

				if (BattleUtil.JudgeCanAttack(character, opp))
				{
					if (!htargets.ContainsKey(character))
					{
						htargets.Add(character, new List<CharacterBase>());
					}
					htargets[character].Add(opp);
				}
			}
		}
		return htargets;
	}

	/// <summary>
	/// The effect is created lazily on first use and then only moved. Each Show method hides the
	/// other hint kinds first.
	/// </summary>
	public void ShowHeroMoveFx(SceneGrid grid)
	{
		HideHeroAttackFx();
		HideSelectHeroFx();
		HideTuiJianCardFx();
		if (_fxMove == null)
		{
			_fxMove = Ins.BattleManager.SceneFxControl.CreateFx(FxUtil.fx_com_TuiJian_move, new FxUtilData()) as FxBase;
		}
		_fxMove.transform.position = grid.transform.position;
	}
	public void HideHeroMoveFx()
	{
		// Returns the effect to its pool and clears the field, so the next Show creates a fresh
		// one.
		if (_fxMove != null)
		{
			_fxMove.Pool.UnSpawn(_fxMove);
			_fxMove = null;
		}
	}

	public void ShowHeroAttackFx(CharacterBase character)
	{
		HideHeroMoveFx();
		HideSelectHeroFx();
		HideTuiJianCardFx();
		if (_fxAttack == null)
		{
			_fxAttack = Ins.BattleManager.SceneFxControl.CreateFx(FxUtil.fx_com_TuiJian_attack, new FxUtilData()) as FxBase;
		}
		_fxAttack.transform.position = character.transform.position;
	}
	public void HideHeroAttackFx()
	{
		if (_fxAttack != null)
		{
			_fxAttack.Pool.UnSpawn(_fxAttack);
			_fxAttack = null;
		}
	}

	public void ShowSelectHeroFx(CharacterBase character)
	{
		HideHeroAttackFx();
		HideHeroMoveFx();
		HideTuiJianCardFx();
		if (_fxSelect == null)
		{
			_fxSelect = Ins.BattleManager.SceneFxControl.CreateFx(FxUtil.fx_com_TuiJian_selected, new FxUtilData()) as FxBase;
		}
		_fxSelect.transform.position = character.transform.position;
	}
	public void HideSelectHeroFx()
	{
		if (_fxSelect != null)
		{
			_fxSelect.Pool.UnSpawn(_fxSelect);
			_fxSelect = null;
		}
	}

	/// <summary>
	/// Hides only the field hints, then attaches the icon to the hand card item matching both card
	/// id and hand index. If none matches, the icon is not reparented.
	/// </summary>
	public void ShowTuiJianCardFx(BattleCard bc)
	{
		HideBattleFieldFx();
		if (_fxIcon == null)
		{
			_fxIcon = Ins.BattleManager.SceneFxControl.CreateFx(FxUtil.fx_UI_icon_TuiJian, new FxUtilData()) as FxBase;
		}
		BattleUI curUI = Ins.UIManager.GetCurUI(UIType.BattleUI) as BattleUI;
		if (curUI != null)
		{
			for (int i = 0; i < curUI.BattleCardsPanel._allBattleCardItems.Count; i++)
			{
				BattleCardItem cardItem = curUI.BattleCardsPanel._allBattleCardItems[i];
				if (cardItem.BattleCard.Card.card.id == bc.Card.card.id
					&& cardItem.BattleCard.HandCardIndex == bc.HandCardIndex)
				{
					_fxIcon.transform.SetParent(cardItem.OneCardItem.transform);
					_fxIcon.transform.localPosition = Vector3.zero;
					_fxIcon.transform.localScale = Vector3.one;
					break;
				}
			}
		}

	}
	public void HideTuiJianCardFx()
	{
		if (_fxIcon != null)
		{
			_fxIcon.Pool.UnSpawn(_fxIcon);
			_fxIcon = null;
		}
	}

	public void HideBattleFieldFx()
	{
		HideHeroMoveFx();
		HideHeroAttackFx();
		HideSelectHeroFx();
	}
	public void HideAllFx()
	{
		HideBattleFieldFx();
		HideTuiJianCardFx();
	}
	#region 操作提示 . HandleTrigger

	/// <summary>
	/// Start-of-action events hide hints; end-of-action events request a recomputation through
	/// HandleTrigger.
	/// </summary>
	public void OnMoveBegin()
	{
		HideAllFx();
	}
	public void OnMoveEnd()
	{
		HandleTrigger();
	}
	public void OnRoundEnd()
	{
		HideAllFx();
	}
	public void OnRoundBegin()
	{
		HandleTrigger();
	}
	public void OnGuideBegin()
	{
		HideAllFx();
	}
	public void OnGuideEnd()
	{
		HandleTrigger();
	}
	public void OnBattleEnd()
	{
		HideAllFx();
	}

	/// <summary>
	/// Another player's operation hides the hints; the local player's own operation requests a
	/// recomputation.
	/// </summary>
	public void OnBattleUserOperate(uint playerId)
	{
		if (playerId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
		{
			HideAllFx();
		}
		else
		{
			HandleTrigger();
		}
	}
	public void OnCardDragStart()
	{
		HideAllFx();
	}
	public void OnCardDragEnd()
	{
		HandleTrigger();
	}

	public void OnSkillStart()
	{
		HideAllFx();
	}

	public void OnSkillEnd()
	{
		HandleTrigger();
	}
	public void OnGetCard()
	{
		HandleTrigger();
	}

	public void OnSetFuZhu(bool open)
	{
		if (open)
		{
			HandleTrigger();
		}
		else
		{
			HideAllFx();
		}
	}

	public void HandleTrigger()
	{
		_handleTriggerrrrrr = true;
	}

	/// <summary>
	/// Each guard returns before the flag is cleared, so a pending request survives until all
	/// blocking conditions lift. Examples of blocking conditions are guide, card panel, locks,
	/// moving or skilling characters, the FuZhu setting off, the opponent's round, or a battle type
	/// that disallows recommendations.
	/// </summary>
	public void Update()
	{
		if (Ins.BattleManager == null)
		{
			return;
		}
		if(Ins.BattleManager.BattleMode == null)
		{
			return;
		}
		if (!Ins.BattleManager.IsEnterBattle)
		{
			return;
		}
		if (Ins.GuideManager.IsGuiding)
		{
			return;
		}
		if (Ins.ProxyBattle.OperatingCardsPanel)
		{
			return;
		}
		if (_handleTriggerrrrrr == false)
		{
			return;
		}
		if (Ins.BattleManager.HaveOtherLock())
		{
			return;
		}
		if (Ins.BattleManager.HaveCharacterMoving())
		{
			return;
		}
		if (Ins.BattleManager.HaveCharacterSkilling())
		{
			return;
		}

		if (Singleton<ProxyUser>.Instance.QualitySettingData.FuZhu == false)
		{
			return;
		}
		if (!Ins.BattleManager.BattleMode.IsSelfRound)
		{
			return;
		}
		if (!Ins.BattleManager.BattleMode.BattleTypeBehaviour.CanRecommendedOperate())
		{
			return;
		}

		_handleTrigger();
		_handleTriggerrrrrr = false;
	}

	/// <summary>
	/// Only an own character of type Hero leads to attack or move hints; any other or empty
	/// selection falls through to the card and hero recommendation path.
	/// </summary>
	public void _handleTrigger()
	{
		if (Ins.BattleManager.BattleMode.BattleInputBases[Ins.ProxyRoom.GetMyPlayerData().player_id].CurSelect != null)
		{
			CharacterBase curSelectCharacter = Ins.BattleManager.BattleMode.BattleInputBases[Ins.ProxyRoom.GetMyPlayerData().player_id].CurSelect as CharacterBase;

			if (curSelectCharacter != null)
			{
				if (curSelectCharacter.CharacterUtilData.PlayerId == Ins.ProxyRoom.GetMyPlayerData().player_id && curSelectCharacter.CharacterUtilData.CharacterType == CharacterType.Hero)
				{
					OnSelectBattleField(curSelectCharacter);
				}
				else
				{
					OnUnselectHero();
				}
			}
			else
			{
				OnUnselectHero();
			}
		}
		else
		{
			OnUnselectHero();
		}
	}
	#endregion
}
