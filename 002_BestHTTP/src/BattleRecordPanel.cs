/*
 * Drives the scrolling battle-record panel by listening on Messenger for round starts and
 * battle-action messages and appending each one to the current round block, a
 * BattleRecordRoundItem taken from _roundPool. Every event is registered twice, as a plain variant
 * and a _FIRST variant, and the _first flag set by SetData decides which set acts, so each action
 * is recorded once. A round start or OnPreBattleUI sets _creteNew, so the next _createItem spawns
 * a new block stacked below the others, and later actions go into that same block. After each
 * append, _calContentHeight resizes Content and requests a scroll to the bottom, which Update
 * carries out unless the user has dragged within the last 1.2 seconds.
 */
using MSG;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleRecordPanel : UISinglePanel
{
	public RectTransform Root;

	public Transform TransRoot;  

	public RectTransform Content;

	/// <summary>
	/// Round block that currently receives actions; it stays null until the first block is spawned.
	/// </summary>
	private BattleRecordRoundItem _item;

	public ScrollRect ScrollRect;

	/// <summary>
	/// Vertical gap between round blocks.
	/// </summary>
	public float JuLi;

	public float _height;

	private bool _open;

	/// <summary>
	/// Chooses whether the _FIRST event set or the plain event set is handled.
	/// </summary>
	private bool _first;

	/// <summary>
	/// When true, the next _createItem spawns a fresh round block instead of reusing _item; it is
	/// cleared once the block is spawned.
	/// </summary>
	private bool _creteNew;

	private bool _selfRound;

	/// <summary>
	/// Pending request to scroll to the newest entry.
	/// </summary>
	private bool _resetScrollRectPos;

	/// <summary>
	/// Seconds since the last drag ended, counted only while no drag is in progress.
	/// </summary>
	private float _scrollViewValueChangeTiming;

	private bool _canAutoResetScroll;

	private bool _drag;

	private ItemPool _roundPool = new ItemPool();

	private List<BattleRecordRoundItem> _items = new List<BattleRecordRoundItem>();

	/// <summary>
	/// Shared with the round and event blocks, which spawn and recycle their rows here.
	/// </summary>
	public ItemPool TriggerItemPool = new ItemPool();

	public List<BattleRecordTriggerItem> TriggerItems = new List<BattleRecordTriggerItem>();

	public ItemPool TargetItemPool = new ItemPool();

	public List<BattleRecordItem> TargetItems = new List<BattleRecordItem>();

	/// <summary>
	/// Recomputed on every read as the sum of round block heights plus JuLi between each pair, so
	/// blocks of 300 and 200 with JuLi 10 give 510. The result becomes Content's height.
	/// </summary>
	public float Height
	{
		get
		{
			this._height = 0f;
			for (int i = 0; i < this._items.Count; i++)
			{
				this._height += this._items[i].Height;
			}
			if (this._items.Count > 0)
			{
				this._height += (float)(this._items.Count - 1) * this.JuLi;
			}
			return this._height;
		}
	}

	/// <summary>
	/// Hands this panel to the pointer handler on the ScrollRect, if one is present, so drags can
	/// pause auto scroll.
	/// </summary>
	public override void OnLoad()
	{
		base.OnLoad();
		BattleRecordPointerEvent component = this.ScrollRect.GetComponent<BattleRecordPointerEvent>();
		if (component != null)
		{
			component.OnLoad(this);
		}
	}

	/// <summary>
	/// Returns every round, trigger and target item to its pool, clears the lists and resets the
	/// flags with auto scroll allowed.
	/// </summary>
	public override void Init()
	{
		base.Init();
		for (int i = 0; i < this._items.Count; i++)
		{
			this._roundPool.UnSpawn(this._items[i]);
		}
		this._items.Clear();
		for (int j = 0; j < this.TriggerItems.Count; j++)
		{
			this.TriggerItemPool.UnSpawn(this.TriggerItems[j]);
		}
		this.TriggerItems.Clear();
		for (int k = 0; k < this.TargetItems.Count; k++)
		{
			this.TargetItemPool.UnSpawn(this.TargetItems[k]);
		}
		this.TargetItems.Clear();
		this._creteNew = false;
		this._selfRound = false;
		this._resetScrollRectPos = false;
		this._canAutoResetScroll = true;
		this._drag = false;
	}

	public override void OpenPanel(bool forceInit = true)
	{
		// Opening places Root at the origin, and closing moves it 3000 units to the left. Opening
		// also requests a scroll to the bottom.
		this.Root.anchoredPosition3D = new Vector3(0f, 0f, 0f);
		this._resetScrollRectPos = true;
		this._open = true;
	}

	public override void ClosePanel(bool forceInit = true)
	{
		this.Root.anchoredPosition3D = new Vector3(-3000f, 0f, 0f);
		this._open = false;
	}

	/// <summary>
	/// Selects which of the two event sets this panel responds to.
	/// </summary>
	public void SetData(bool first = false)
	{
		this._first = first;
	}

	public override void AddListener()
	{
		base.AddListener();
		Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), new Callback<bool>(this.OnHuiHeStart));
		Messenger.AddListener(MSG_UI.MSG_UI_ON_HUIHE_END.ToString(), new Callback(this.OnRoundEnd));
		Messenger.AddListener<ActionMoveResMsg>(MSG_UI.MSG_UI_RECORD_MOVE.ToString(), new Callback<ActionMoveResMsg>(this.OnHeroMove));
		Messenger.AddListener<ActionAttackResMsg>(MSG_UI.MSG_UI_RECORD_ATTACK.ToString(), new Callback<ActionAttackResMsg>(this.OnHeroAttack));
		Messenger.AddListener<ActionUseResMsg>(MSG_UI.MSG_UI_RECORD_USE_CARD.ToString(), new Callback<ActionUseResMsg>(this.OnUseCard));
		Messenger.AddListener<ActionCallResMsg>(MSG_UI.MSG_UI_RECORD_SUMMON_HERO.ToString(), new Callback<ActionCallResMsg>(this.OnSummonHero));
		Messenger.AddListener<ResChangeHandCardMsg>(MSG_UI.MSG_UI_RECORD_CHANGE_CARD.ToString(), new Callback<ResChangeHandCardMsg>(this.OnChangeCard));
		Messenger.AddListener<NotifyRoundBeginMsg>(MSG_UI.MSG_UI_RECORD_ROUND_BEGIN.ToString(), new Callback<NotifyRoundBeginMsg>(this.OnRoundBegin));
		Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START_FIRST.ToString(), new Callback<bool>(this.OnHuiHeStartFirst));
		Messenger.AddListener(MSG_UI.MSG_UI_ON_HUIHE_END_FIRST.ToString(), new Callback(this.OnRoundEndFirst));
		Messenger.AddListener<ActionMoveResMsg>(MSG_UI.MSG_UI_RECORD_MOVE_FIRST.ToString(), new Callback<ActionMoveResMsg>(this.OnHeroMoveFirst));
		Messenger.AddListener<ActionAttackResMsg>(MSG_UI.MSG_UI_RECORD_ATTACK_FIRST.ToString(), new Callback<ActionAttackResMsg>(this.OnHeroAttackFirst));
		Messenger.AddListener<ActionUseResMsg>(MSG_UI.MSG_UI_RECORD_USE_CARD_FIRST.ToString(), new Callback<ActionUseResMsg>(this.OnUseCardFirst));
		Messenger.AddListener<ActionCallResMsg>(MSG_UI.MSG_UI_RECORD_SUMMON_HERO_FIRST.ToString(), new Callback<ActionCallResMsg>(this.OnSummonHeroFirst));
		Messenger.AddListener<ResChangeHandCardMsg>(MSG_UI.MSG_UI_RECORD_CHANGE_CARD_FIRST.ToString(), new Callback<ResChangeHandCardMsg>(this.OnChangeCardFirst));
		Messenger.AddListener<NotifyRoundBeginMsg>(MSG_UI.MSG_UI_RECORD_ROUND_BEGIN_FIRST.ToString(), new Callback<NotifyRoundBeginMsg>(this.OnRoundBeginFirst));
	}

	public override void ReleaseListener()
	{
		base.ReleaseListener();
		Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), new Callback<bool>(this.OnHuiHeStart));
		Messenger.RemoveListener(MSG_UI.MSG_UI_ON_HUIHE_END.ToString(), new Callback(this.OnRoundEnd));
		Messenger.RemoveListener<ActionMoveResMsg>(MSG_UI.MSG_UI_RECORD_MOVE.ToString(), new Callback<ActionMoveResMsg>(this.OnHeroMove));
		Messenger.RemoveListener<ActionAttackResMsg>(MSG_UI.MSG_UI_RECORD_ATTACK.ToString(), new Callback<ActionAttackResMsg>(this.OnHeroAttack));
		Messenger.RemoveListener<ActionUseResMsg>(MSG_UI.MSG_UI_RECORD_USE_CARD.ToString(), new Callback<ActionUseResMsg>(this.OnUseCard));
		Messenger.RemoveListener<ActionCallResMsg>(MSG_UI.MSG_UI_RECORD_SUMMON_HERO.ToString(), new Callback<ActionCallResMsg>(this.OnSummonHero));
		Messenger.RemoveListener<ResChangeHandCardMsg>(MSG_UI.MSG_UI_RECORD_CHANGE_CARD.ToString(), new Callback<ResChangeHandCardMsg>(this.OnChangeCard));
		Messenger.RemoveListener<NotifyRoundBeginMsg>(MSG_UI.MSG_UI_RECORD_ROUND_BEGIN.ToString(), new Callback<NotifyRoundBeginMsg>(this.OnRoundBegin));
		Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START_FIRST.ToString(), new Callback<bool>(this.OnHuiHeStartFirst));
		Messenger.RemoveListener(MSG_UI.MSG_UI_ON_HUIHE_END_FIRST.ToString(), new Callback(this.OnRoundEndFirst));
		Messenger.RemoveListener<ActionMoveResMsg>(MSG_UI.MSG_UI_RECORD_MOVE_FIRST.ToString(), new Callback<ActionMoveResMsg>(this.OnHeroMoveFirst));
		Messenger.RemoveListener<ActionAttackResMsg>(MSG_UI.MSG_UI_RECORD_ATTACK_FIRST.ToString(), new Callback<ActionAttackResMsg>(this.OnHeroAttackFirst));
		Messenger.RemoveListener<ActionUseResMsg>(MSG_UI.MSG_UI_RECORD_USE_CARD_FIRST.ToString(), new Callback<ActionUseResMsg>(this.OnUseCardFirst));
		Messenger.RemoveListener<ActionCallResMsg>(MSG_UI.MSG_UI_RECORD_SUMMON_HERO_FIRST.ToString(), new Callback<ActionCallResMsg>(this.OnSummonHeroFirst));
		Messenger.RemoveListener<ResChangeHandCardMsg>(MSG_UI.MSG_UI_RECORD_CHANGE_CARD_FIRST.ToString(), new Callback<ResChangeHandCardMsg>(this.OnChangeCardFirst));
		Messenger.RemoveListener<NotifyRoundBeginMsg>(MSG_UI.MSG_UI_RECORD_ROUND_BEGIN_FIRST.ToString(), new Callback<NotifyRoundBeginMsg>(this.OnRoundBeginFirst));
	}

	/// <summary>
	/// Starts a new block flagged as pre-battle, with _selfRound false, before any action arrives.
	/// </summary>
	public void OnPreBattleUI()
	{
		this._creteNew = true;
		this._selfRound = false;
		this._createItem(null, true);
		this._calContentHeight();
	}

	/// <summary>
	/// Plain handlers act only when _first is false, and _FIRST handlers act only when it is true;
	/// the same pattern repeats for every event below.
	/// </summary>
	private void OnHuiHeStart(bool selfRound)
	{
		if (this._first)
		{
			return;
		}
		this._onHuiHeStart(selfRound);
	}

	private void OnHuiHeStartFirst(bool selfRound)
	{
		if (!this._first)
		{
			return;
		}
		this._onHuiHeStart(selfRound);
	}

	/// <summary>
	/// Queues a new block for the side given by selfRound and spawns it at once with no data.
	/// </summary>
	private void _onHuiHeStart(bool selfRound)
	{
		this._creteNew = true;
		this._selfRound = selfRound;
		this._createItem(null, false);
		this._calContentHeight();
	}

	private void OnRoundEnd()
	{
	}

	private void OnRoundEndFirst()
	{
	}

	public void OnHeroMove(ActionMoveResMsg msg)
	{
		if (this._first)
		{
			return;
		}
		this._onHeroMove(msg);
	}

	public void OnHeroMoveFirst(ActionMoveResMsg msg)
	{
		if (!this._first)
		{
			return;
		}
		this._onHeroMove(msg);
	}

	/// <summary>
	/// Adds the move, then, if the move carried effects, wraps them in an EffectResultsData and
	/// adds that as a second entry to the same block.
	/// </summary>
	public void _onHeroMove(ActionMoveResMsg msg)
	{
		this._createItem(msg, false);
		this._calContentHeight();
		EffectResultsData effectResultsData = new EffectResultsData();
		effectResultsData.Results = msg.effects;
		if (msg.effects != null && msg.effects.Count > 0)
		{
			this._createItem(effectResultsData, false);
			this._calContentHeight();
		}
	}

	public void OnHeroAttack(ActionAttackResMsg msg)
	{
		if (this._first)
		{
			return;
		}
		this._onHeroAttack(msg);
	}

	public void OnHeroAttackFirst(ActionAttackResMsg msg)
	{
		if (!this._first)
		{
			return;
		}
		this._onHeroAttack(msg);
	}

	public void _onHeroAttack(ActionAttackResMsg msg)
	{
		this._createItem(msg, false);
		this._calContentHeight();
	}

	public void OnUseCard(ActionUseResMsg msg)
	{
		if (this._first)
		{
			return;
		}
		this._onUseCard(msg);
	}

	public void OnUseCardFirst(ActionUseResMsg msg)
	{
		if (!this._first)
		{
			return;
		}
		this._onUseCard(msg);
	}

	public void _onUseCard(ActionUseResMsg msg)
	{
		this._createItem(msg, false);
		this._calContentHeight();
	}

	public void OnSummonHero(ActionCallResMsg msg)
	{
		if (this._first)
		{
			return;
		}
		this._onSummonHero(msg);
	}

	public void OnSummonHeroFirst(ActionCallResMsg msg)
	{
		if (!this._first)
		{
			return;
		}
		this._onSummonHero(msg);
	}

	public void _onSummonHero(ActionCallResMsg msg)
	{
		this._createItem(msg, false);
		this._calContentHeight();
		EffectResultsData effectResultsData = new EffectResultsData();
		effectResultsData.Results = msg.effects;
		if (msg.effects != null && msg.effects.Count > 0)
		{
			this._createItem(effectResultsData, false);
			this._calContentHeight();
		}
	}

	public void OnChangeCard(ResChangeHandCardMsg msg)
	{
		if (this._first)
		{
			return;
		}
		this._onChangeCard(msg);
	}

	public void OnChangeCardFirst(ResChangeHandCardMsg msg)
	{
		if (!this._first)
		{
			return;
		}
		this._onChangeCard(msg);
	}

	/// <summary>
	/// A hand swap always opens its own pre-battle block first, so the SwapCard entry never lands
	/// in the previous round.
	/// </summary>
	public void _onChangeCard(ResChangeHandCardMsg msg)
	{
		this.OnPreBattleUI();
		this._createItem(msg, false);
		this._calContentHeight();
	}

	public void OnRoundBegin(NotifyRoundBeginMsg msg)
	{
		if (this._first)
		{
			return;
		}
		this._onRoundBegin(msg);
	}

	public void OnRoundBeginFirst(NotifyRoundBeginMsg msg)
	{
		if (!this._first)
		{
			return;
		}
		this._onRoundBegin(msg);
	}

	/// <summary>
	/// Records only round-start effects, and adds nothing when there are none. The block itself
	/// comes from the round-start handler, not from here.
	/// </summary>
	public void _onRoundBegin(NotifyRoundBeginMsg msg)
	{
		EffectResultsData effectResultsData = new EffectResultsData();
		effectResultsData.Results = msg.effects;
		if (msg.effects != null && msg.effects.Count > 0)
		{
			this._createItem(effectResultsData, false);
			this._calContentHeight();
		}
	}

	/// <summary>
	/// Adds round-end effects to the current block in the same way as _onRoundBegin. This overload
	/// takes a message, unlike the parameterless OnRoundEnd registered in AddListener.
	/// </summary>
	public void OnRoundEnd(NotifyRoundEndMsg msg)
	{
		EffectResultsData effectResultsData = new EffectResultsData();
		effectResultsData.Results = msg.effects;
		if (msg.effects != null && msg.effects.Count > 0)
		{
			this._createItem(effectResultsData, false);
			this._calContentHeight();
		}
	}

	/// <summary>
	/// Returns the block that received the data. With _creteNew set, it spawns a block from
	/// _roundPool under TransRoot at y = -(sum of existing heights + count*JuLi); blocks of 300 and
	/// 200 with JuLi 10 give -510. It then initialises the block with the side and pre-battle flag
	/// and makes it current; otherwise it reuses _item. If no block exists yet, an error is logged
	/// and the data is dropped.
	/// </summary>
	private BattleRecordRoundItem _createItem(IExtensible data, bool preBattle = false)
	{
		BattleRecordRoundItem battleRecordRoundItem;
		if (this._creteNew)
		{
			battleRecordRoundItem = (this._roundPool.Spawn("BattleRecordRoundItem") as BattleRecordRoundItem);
			battleRecordRoundItem.transform.SetParent(this.TransRoot);
			// Resets the scale after reparenting, so the block keeps unit scale under TransRoot.
			battleRecordRoundItem.transform.localScale = Vector3.one;
			float num = 0f;
			if (this._items.Count > 0)
			{
				for (int i = 0; i < this._items.Count; i++)
				{
					num += this._items[i].Height;
				}
				num += (float)this._items.Count * this.JuLi;
			}
			num = -Mathf.Abs(num);
			(battleRecordRoundItem.transform as RectTransform).anchoredPosition3D = new Vector3(0f, num, 0f);
			battleRecordRoundItem.Init(this, this._selfRound, preBattle);
			this._items.Add(battleRecordRoundItem);
			this._creteNew = false;
		}
		else
		{
			battleRecordRoundItem = this._item;
		}
		if (battleRecordRoundItem == null)
		{
			RENMERIODebuger.LogError("没有item");
			return null;
		}
		battleRecordRoundItem.AddData(data);
		this._item = battleRecordRoundItem;
		return battleRecordRoundItem;
	}

	public void _calContentHeight()
	{
		// Keeps the current width and sets the height to the total block height so the ScrollRect
		// covers the whole record. It then queues a scroll to the newest entry.
		this.Content.sizeDelta = new Vector2(this.Content.sizeDelta.x, this.Height);
		this._resetScrollRectPos = true;
	}

	/// <summary>
	/// Retries a queued scroll-to-bottom every frame until it is allowed. The idle timer runs only
	/// while no drag is in progress. Once it passes 1.2 seconds after a drag ends, auto scroll is
	/// enabled again and the queued reset goes through on the next frame.
	/// </summary>
	public override void Update()
	{
		base.Update();
		if (this._resetScrollRectPos)
		{
			this.ResetScrollRectPos();
		}
		if (!this._drag)
		{
			this._scrollViewValueChangeTiming += Time.deltaTime;
			if (this._scrollViewValueChangeTiming > 1.2f)
			{
				this._canAutoResetScroll = true;
			}
		}
	}

	/// <summary>
	/// A verticalNormalizedPosition of 0 is the bottom of the content, where the newest block sits.
	/// While auto scroll is blocked, the request stays pending.
	/// </summary>
	private void ResetScrollRectPos()
	{
		if (!this._canAutoResetScroll)
		{
			return;
		}
		this.ScrollRect.verticalNormalizedPosition = 0f;
		this._resetScrollRectPos = false;
	}

	/// <summary>
	/// Called by BattleRecordPointerEvent on every drag event; it blocks auto scroll and restarts
	/// the idle timer.
	/// </summary>
	public void OnDragPanel()
	{
		this._canAutoResetScroll = false;
		this._scrollViewValueChangeTiming = 0f;
		this._drag = true;
	}

	/// <summary>
	/// Restarts the idle timer on release, so auto scroll comes back 1.2 seconds later.
	/// </summary>
	public void OnEndDragPanel()
	{
		this._scrollViewValueChangeTiming = 0f;
		this._drag = false;
	}
}
