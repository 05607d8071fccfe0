/*
 * Shows the opponent's hand as card items taken from a pool, fanned out under CardRoot, and
 * animates cards entering, leaving and being played. Each Update drains two queues: play
 * animations announced through Messenger, and card moves that ProxyRoom queues per player, of
 * which at most one starts per call. Draws, plays and layout share the hand lists _allItems and
 * _battleCards and the _poss positions. They coordinate through flags on the ProxyRoom singleton,
 * so a play animation waits for any draw and for every card to finish idling. Cards are matched to
 * their data by HandCardIndex throughout.
 */
using System.Collections.Generic;
using DG.Tweening;
using MSG;
using UnityEngine;

public class BattleOppoCardsPanel : UISinglePanel
{
    /// <summary>
    /// Fan spread passed to the BattleUtil layout calls; overwritten from GetWidth whenever the
    /// hand is laid out again.
    /// </summary>
    public int Width = 30;
    public GameObject CardRoot;
    /// <summary>
    /// Created in OnLoad; every card item on this panel is spawned from it and returned to it.
    /// </summary>
    private PoolBase _pool;
    public SkillDescPanel SkillDescPanel;
    /// <summary>
    /// Card items currently shown in the hand; after a relayout each item's CardPos equals its
    /// index here.
    /// </summary>
    public List<BattleOppoCardItem> _allItems = new List<BattleOppoCardItem>();
    /// <summary>
    /// Hand data, in the same order as _allItems when UpdateUI rebuilds it.
    /// </summary>
    public List<BattleCard> _battleCards = new List<BattleCard>();
    /// <summary>
    /// X offsets per hand slot from BattleUtil.GetPos; ResetCardPosX indexes it by each item's
    /// CardPos, so it needs an entry for every slot in use.
    /// </summary>
    private List<float> _poss;

    public List<float> Poss
    {
        get
        {
            return _poss;
        }
    }

    private List<float> _rots;

    public List<float> Rots
    {
        get
        {

            return _rots;


        }
    }

    /// <summary>
    /// Opponent id read from ProxyRoom in Init; used to ignore events for the other player and as
    /// the key of the move queue.
    /// </summary>
    private uint _playerId;

    private bool _drawing;
    private BattleOppoCardItem _drawItem;
    /// <summary>
    /// Read by both draw callbacks, which receive only the item, to choose between joining the hand
    /// and being dropped; only one draw runs at a time because CardFromToInfoLogic waits while
    /// Drawing is set.
    /// </summary>
    private DrawBattleCardType _drawType;

    public OppoBaoPaiEvent OppoBaoPaiEvent;

    public OppoUseCardAnimEvent OppoUseCardAnimEvent;
    /// <summary>
    /// FIFO queue of play animations waiting for their turn in _useCardLogic.
    /// </summary>
    private List<UseCardUIInfo> _useCardUIInfos = new List<UseCardUIInfo>();
    /// <summary>
    /// Play animation currently running; _onUseEnd reads it to remove the card and fire its
    /// callback.
    /// </summary>
    private UseCardUIInfo _curUseCardUIInfo;

    public override void OnLoad()
    {
        base.OnLoad();
        _pool = new ItemPool();
    }

    /// <summary>
    /// Returns every shown item to the pool and empties the hand lists and play queue, so a reused
    /// panel starts blank; setting Drawing to false also clears the matching ProxyRoom flag.
    /// </summary>
    public override void Init()
    {

        base.Init();

        _playerId = Singleton<ProxyRoom>.Instance.OppoPlayerId;

        OppoBaoPaiEvent.Init(this);

        OppoUseCardAnimEvent.Init(this);

        Drawing = false;

        for (int i = 0; i < _allItems.Count; i++)
        {
            _pool.UnSpawn(_allItems[i]);
        }

        _allItems.Clear();
        _battleCards.Clear();
        _useCardUIInfos.Clear();

    }

    /// <summary>
    /// Opens the skill description panel for the card id and level carried in the message.
    /// </summary>
    public void SummonHero(ActionCallResMsg msg)
    {
        SkillDescPanel.Init(CardConfig.FindcardById((int)msg.card_id), (int)msg.card_lv);
        SkillDescPanel.SetTitle(true);
        SkillDescPanel.gameObject.SetActive(true);
        SkillDescPanel.Appear();
    }

    /// <summary>
    /// Rebuilds the whole hand from ProxyRoom's hand area for this player: old items go back to the
    /// pool, then one item is spawned per card with slot index i, x taken from _poss and z equal to
    /// i.
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();

        for (int i = 0; i < _allItems.Count; i++)
        {
            _pool.UnSpawn(_allItems[i]);
        }
        _allItems.Clear();
        _battleCards.Clear();

        foreach (var item in Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[_playerId].AllBattleCards[Define.BattleCardAreaType.HandArea])
        {
            _battleCards.Add(item);
        }

        // An empty hand leaves no items and skips the layout step.
        if (_battleCards.Count <= 0)
        {
            return;
        }

        // Example: 5 cards give Width 32, which BattleUtil turns into five x offsets and five
        // angles.
        Width = GetWidth(_battleCards.Count);
        _poss = BattleUtil.GetPos(Width, _battleCards.Count);
        _rots = BattleUtil.GetRot(Width, _battleCards.Count);

        for (int i = 0; i < _battleCards.Count; i++)
        {
            BattleCard bcai = _battleCards[i];
            BattleOppoCardItem item = (_pool.Spawn("BattleOppoCardItem") as BattleOppoCardItem);
            item.transform.SetParent(CardRoot.transform);
            item.transform.localPosition = new Vector3(_poss[i], 0, i);
            _allItems.Add(item);
            item.SetData(bcai, bcai.Card, bcai.HandCardIndex, i, null, this, _pool, true);
            item.transform.SetAsLastSibling();
        }
    }

    public override void Update()
    {
        base.Update();

        // Play animations are considered before queued card moves on each frame.
        _useCardLogic();

        CardFromToInfoLogic();
    }

    /// <summary>
    /// Mirrored into ProxyRoom.UI_DrawingCard_Oppo, which _useCardLogic reads, so play animations
    /// are held back while a card is being drawn.
    /// </summary>
    public bool Drawing
    {
        get
        {
            return _drawing;
        }
        set
        {
            _drawing = value;
            Singleton<ProxyRoom>.Instance.UI_DrawingCard_Oppo = _drawing;
        }
    }

    /// <summary>
    /// Starts drawing one card: the new item gets the next slot index, _battleCards.Count, and
    /// enters the DrawCard state, whose end callback continues in _drawOneCardCallback.
    /// </summary>
    private void _drawOneCard(BattleCard battleCard, DrawBattleCardType drawType)
    {
        Drawing = true;
        _drawItem = (_pool.Spawn("BattleOppoCardItem") as BattleOppoCardItem);
        _drawItem.transform.SetParent(CardRoot.transform);

        _drawItem.SetData(battleCard, battleCard.Card, battleCard.HandCardIndex, _battleCards.Count, null, this, _pool, false);

        _drawItem.transform.SetAsLastSibling();
        _drawItem.ChangeState(BattleOppoCardStateType.DrawCard);

        BattleOppoCardDrawCardState state = _drawItem.m_StateMachine.CurrentState as BattleOppoCardDrawCardState;
        if(state != null)
        {
            state.DrawType = drawType;
        }
        _drawType = drawType;
        (_drawItem.m_StateMachine.CurrentState as BattleOppoCardDrawCardState).DrawOverCallback = _drawOneCardCallback;
    }

    /// <summary>
    /// Runs when the draw animation ends; drop-type draws chain into a DropCard state whose end
    /// leads to _drawAndDropCallback, and all others go there directly.
    /// </summary>
    private void _drawOneCardCallback(BattleOppoCardItem item)
    {
        if (_drawType == DrawBattleCardType.Drop)
        {
            item.ChangeState(BattleOppoCardStateType.DropCard);
            (item.m_StateMachine.CurrentState as BattleOppoCardDropCardState).DropOverCallback = _drawAndDropCallback;
        }
        else
        {
            _drawAndDropCallback(item);
        }
    }

    /// <summary>
    /// Finishes a draw and releases Drawing. A drawn card is appended to both hand lists, the fan
    /// is recomputed for the new count, every item is renumbered and tweened to its slot, the card
    /// goes Idle and MSG_UI_ON_DRAW_CARD_TO_HAND is broadcast. A dropped card never joins the hand
    /// and goes back to its pool.
    /// </summary>
    private void _drawAndDropCallback(BattleOppoCardItem item)
    {
        Drawing = false;

        if (_drawType != DrawBattleCardType.Drop)
        {
            _allItems.Add(item);
            _battleCards.Add(item.BattleCard);

            Width = GetWidth(_battleCards.Count);
            _poss = BattleUtil.GetPos(Width, _battleCards.Count);
            _rots = BattleUtil.GetRot(Width, _battleCards.Count);

            for (int i = 0; i < _allItems.Count; i++)
            {
                _allItems[i].CardPos = i;
            }

            ResetCardPosX();
            item.ChangeState(BattleOppoCardStateType.Idle);

            Messenger.Broadcast<BattleCard>(MSG_UI.MSG_UI_ON_DRAW_CARD_TO_HAND.ToString(), item.BattleCard);
        }
        else
        {
            item.Pool.UnSpawn(item);
        }
    }

    /// <summary>
    /// Each subscription here has a matching removal in ReleaseListener with the same message name
    /// and handler.
    /// </summary>
    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        Messenger.AddListener(MSG_UI.MSG_UI_ON_EFFECT_RESULT_DRAG_CARD.ToString(), OnEffectResultDragCard);

        Messenger.AddListener<uint, BattleCard, System.Action>(MSG_UI.PLAY_USE_CARD_ANIM.ToString(), OnPlayUseCardAnim);
        Messenger.AddListener<BattleCard, int, BuffBase>(MSG_UI.BATTLE_CARD_ADD_BUFF.ToString(), OnAddBuff);
        Messenger.AddListener<BattleCard, int>(MSG_UI.BATTLE_CARD_REMOVE_BUFF.ToString(), OnRemoveBuff);
        Messenger.AddListener<uint>(MSG_UI.MSG_UI_BATTLE_ADD_CARD_FROM_TO_INFOS.ToString(), OnAddCardFromToInfos);
    }



    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        Messenger.RemoveListener(MSG_UI.MSG_UI_ON_EFFECT_RESULT_DRAG_CARD.ToString(), OnEffectResultDragCard);


        Messenger.RemoveListener<uint, BattleCard, System.Action>(MSG_UI.PLAY_USE_CARD_ANIM.ToString(), OnPlayUseCardAnim);
        Messenger.RemoveListener<BattleCard, int, BuffBase>(MSG_UI.BATTLE_CARD_ADD_BUFF.ToString(), OnAddBuff);
        Messenger.RemoveListener<BattleCard, int>(MSG_UI.BATTLE_CARD_REMOVE_BUFF.ToString(), OnRemoveBuff);
        Messenger.RemoveListener<uint>(MSG_UI.MSG_UI_BATTLE_ADD_CARD_FROM_TO_INFOS.ToString(), OnAddCardFromToInfos);
    }

    public void OnRoundBegin(bool selfRound)
    {
        if (selfRound)
        {
            return;
        }
    }

    public void OnEffectResultDragCard()
    {
    }

    /// <summary>
    /// Removes one card for this player: its item is pooled, the first data entry with the same
    /// HandCardIndex is removed, and the remaining items are renumbered from 0 and tweened into the
    /// recomputed fan. Events for other player ids do nothing.
    /// </summary>
    public void OnRemoveBattleCards(uint playerid, BattleCard battleCard)
    {
        if (playerid != _playerId)
        {
            return;
        }
        BattleOppoCardItem item = _getBattleCardItemByBattleCard(battleCard);
        if (item != null)
        {
            _allItems.Remove(item);
            _pool.UnSpawn(item);
        }

        for (int i = 0; i < _battleCards.Count; i++)
        {
            if (_battleCards[i].HandCardIndex == battleCard.HandCardIndex)
            {
                _battleCards.RemoveAt(i);
                break;
            }
        }

        for (int i = 0; i < _allItems.Count; i++)
        {
            _allItems[i].CardPos = i;
        }

        Width = GetWidth(_battleCards.Count);
        _poss = BattleUtil.GetPos(Width, _allItems.Count);
        _rots = BattleUtil.GetRot(Width, _allItems.Count);
        ResetCardPosX();
    }

    /// <summary>
    /// Tweens each item to its slot's x, a y of |0.2·x| from GetPosY and z equal to the slot, over
    /// 0.1 s, while turning rotation to zero over 0.2 s; DOKill first stops earlier tweens so they
    /// don't compete. Example: x of -20 gives y 4.
    /// </summary>
    private void ResetCardPosX()
    {
        for (int i = 0; i < _allItems.Count; i++)
        {
            _allItems[i].transform.DOKill();
            _allItems[i].transform.DOLocalMove(new Vector3(Poss[_allItems[i].CardPos], GetPosY(Poss[_allItems[i].CardPos]), _allItems[i].CardPos), 0.1f);
            _allItems[i].transform.DOLocalRotate(new Vector3(0, 0, 0), 0.2f);
        }
    }

    /// <summary>
    /// Linear search by hand index; returns null when no shown item matches.
    /// </summary>
    private BattleOppoCardItem _getBattleCardItemByBattleCard(BattleCard battleCard)
    {
        for (int i = 0; i < _allItems.Count; i++)
        {
            if (_allItems[i].Index == battleCard.HandCardIndex)
            {
                return _allItems[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Spread shrinks as the hand grows: 2 cards give 44 and each card up to 5 takes 4 off, 6 cards
    /// drop by 6 to 26, then steps of 4 reach 10 at ten cards. Any other count, including 0, 1 and
    /// more than 10, gets 10.
    /// </summary>
    private int GetWidth(int count)
    {
        if (count == 2)
        {
            return 44;
        }
        else if (count == 3)
        {
            return 40;
        }
        else if (count == 4)
        {
            return 36;
        }
        else if (count == 5)
        {
            return 32;
        }
        else if (count == 6)
        {
            return 26;
        }
        else if (count == 7)
        {
            return 22;
        }
        else if (count == 8)
        {
            return 18;
        }
        else if (count == 9)
        {
            return 14;
        }
        else if (count == 10)
        {
            return 10;
        }
        return 10;
    }

    /// <summary>
    /// Height grows with distance from the centre on either side, giving a symmetric curve to the
    /// fan.
    /// </summary>
    public float GetPosY(float curPosX)
    {
        return Mathf.Abs(0.2f * curPosX);
    }

    #region BaoPai
    /// <summary>
    /// Moves the item under OppoBaoPaiEvent.Root at the origin with zero rotation and unit scale
    /// before that event plays the drop; a null item is still handed to the event.
    /// </summary>
    public void PlayDrop(BattleOppoCardItem item)
    {
        if (item != null)
        {
            item.transform.SetParent(OppoBaoPaiEvent.Root);
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localScale = Vector3.one;
        }
        OppoBaoPaiEvent.PlayDrop(item);
    }

    /// <summary>
    /// Puts the card back under CardRoot once the drop animation ends.
    /// </summary>
    public void OnDropAnimEnd(BattleOppoCardItem item)
    {
        if (item != null)
        {
            item.transform.SetParent(CardRoot.transform);
            item.OnDropAnimEnd();
        }
    }

    public void OnFiliItem(BattleOppoCardItem item)
    {
        if (item != null)
        {
            item.OnFlipItem();
        }
    }
    #endregion


    #region UseCard
    /// <summary>
    /// Queues a play animation only when the card is shown in this hand; otherwise the event and
    /// its callback are not kept. Setting UI_ExistPreUseCard_Oppo announces that plays are pending.
    /// </summary>
    private void OnPlayUseCardAnim(uint playerId, BattleCard bc, System.Action playUseCardCalback)
    {
        if (playerId != _playerId)
        {
            return;
        }
        for (int i = 0; i < _allItems.Count; i++)
        {
            if (_allItems[i].Index == bc.HandCardIndex)
            {
                UseCardUIInfo info = new UseCardUIInfo();
                info.UsingBattleCard = bc;
                info.UsingBattleCardPlayerId = _playerId;
                info.PlayUseCardCalback = playUseCardCalback;
                _useCardUIInfos.Add(info);
                Singleton<ProxyRoom>.Instance.UI_ExistPreUseCard_Oppo = true;
                break;
            }
        }
    }

    /// <summary>
    /// Starts the oldest queued play only when no draw or other play is running and every card has
    /// finished idling; the pending flag is cleared once the queue is empty, pairing with the one
    /// set in OnPlayUseCardAnim.
    /// </summary>
    private void _useCardLogic()
    {
        if (_useCardUIInfos.Count > 0 && !Singleton<ProxyRoom>.Instance.UI_DrawingCard_Oppo && !Singleton<ProxyRoom>.Instance.UI_UsingCard_Oppo && _isAllIdleComplete())
        {
            UseCardUIInfo useCardUIInfo = _useCardUIInfos[0];
            _excuteUseCard(useCardUIInfo);
            _curUseCardUIInfo = useCardUIInfo;
            _useCardUIInfos.RemoveAt(0);
            if (_useCardUIInfos.Count == 0)
            {
                Singleton<ProxyRoom>.Instance.UI_ExistPreUseCard_Oppo = false;
            }
        }
    }

    /// <summary>
    /// Places the animation root at the card's world position and scale, reparents the card under
    /// it at the origin turned 180 degrees about y, marks a play as running and starts the
    /// animation. A card whose type is 2 also plays the sfx_born sound.
    /// </summary>
    private void _excuteUseCard(UseCardUIInfo info)
    {
        for (int i = 0; i < _allItems.Count; i++)
        {
            if (_allItems[i].Index == info.UsingBattleCard.HandCardIndex)
            {
                OppoUseCardAnimEvent.transform.position = _allItems[i].transform.position;
                OppoUseCardAnimEvent.transform.localScale = _allItems[i].transform.localScale;
                _allItems[i].transform.DOKill();
                _allItems[i].transform.SetParent(OppoUseCardAnimEvent.Root.transform);
                _allItems[i].transform.localPosition = Vector3.zero;
                _allItems[i].transform.localScale = Vector3.one;
                _allItems[i].transform.localEulerAngles = new Vector3(0, 180, 0);
                _allItems[i].HideCardQualityFx();
                Singleton<ProxyRoom>.Instance.UI_UsingCard_Oppo = true;
                OppoUseCardAnimEvent.Play(_allItems[i]);

                if (_allItems[i].cardValue.card.type == 2)
                {
                    Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Se, "sfx_born");
                }
                break;
            }
        }
    }

    /// <summary>
    /// Called when the play animation ends; the item's own end step then calls _onUseEnd.
    /// </summary>
    public void OnUseAnimEnd(BattleOppoCardItem item)
    {
        if (item == null)
        {
            return;
        }
        item.OnUseAnimEnd(_onUseEnd);
    }

    /// <summary>
    /// Removes the played card from the hand, clears the running-play flag so _useCardLogic can
    /// start the next one, and calls the stored callback once, nulling it afterwards.
    /// </summary>
    private void _onUseEnd()
    {
        if (_curUseCardUIInfo == null)
        {
            return;
        }
        OnRemoveBattleCards(_curUseCardUIInfo.UsingBattleCardPlayerId, _curUseCardUIInfo.UsingBattleCard);
        Singleton<ProxyRoom>.Instance.UI_UsingCard_Oppo = false;
        if (_curUseCardUIInfo.PlayUseCardCalback != null)
        {
            _curUseCardUIInfo.PlayUseCardCalback();
            _curUseCardUIInfo.PlayUseCardCalback = null;
        }
    }

    /// <summary>
    /// True only when every item is in the Idle state with IdleComplete set; an empty hand counts
    /// as complete.
    /// </summary>
    private bool _isAllIdleComplete()
    {
        for (int i = 0; i < _allItems.Count; i++)
        {
            BattleOppoCardIdleState state = _allItems[i].m_StateMachine.CurrentState as BattleOppoCardIdleState;
            if (state == null || !state.IdleComplete)
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region Buff
    /// <summary>
    /// Applies the buff to every shown item with the card's hand index, and only when the card
    /// belongs to this player.
    /// </summary>
    private void OnAddBuff(BattleCard battleCard, int buffId, BuffBase buff)
    {
        if (_playerId != battleCard.PlayerId)
        {
            return;
        }
        for (int i = 0; i < _allItems.Count; i++)
        {
            if (_allItems[i].Index == battleCard.HandCardIndex)
            {
                _allItems[i].BuffCtrl.AddBuff(buffId, buff);
            }
        }
    }

    /// <summary>
    /// Same matching as OnAddBuff, removing the buff by id.
    /// </summary>
    private void OnRemoveBuff(BattleCard battleCard, int buffId)
    {
        if (_playerId != battleCard.PlayerId)
        {
            return;
        }
        for (int i = 0; i < _allItems.Count; i++)
        {
            if (_allItems[i].Index == battleCard.HandCardIndex)
            {
                _allItems[i].BuffCtrl.RemoveBuff(buffId);
            }
        }
    }
    #endregion

    /// <summary>
    /// Starts at most one queued card move per call: nothing happens until the player id is set,
    /// while this player's queue is missing or empty, while a draw runs, or while BattleManager
    /// reports another lock. The move is dequeued before its type is checked, so types outside the
    /// listed hand and drop moves are discarded without animation.
    /// </summary>
    public void CardFromToInfoLogic()
    {
        if (_playerId == 0)
        {
            return;
        }
        if (!Singleton<ProxyRoom>.Instance.CardFromToInfos.ContainsKey(_playerId))
        {
            return;
        }
        if (Singleton<ProxyRoom>.Instance.CardFromToInfos[_playerId].Count <= 0)
        {
            return;
        }
        if (Drawing)
        {
            return;
        }
        if (Singleton<BattleManager>.Instance.HaveOtherLock(true))
        {
            return;
        }

        CardFromToInfo info = Singleton<ProxyRoom>.Instance.CardFromToInfos[_playerId][0];
        Singleton<ProxyRoom>.Instance.CardFromToInfos[_playerId].RemoveAt(0);
        if (info.ChangeCardAreaType == ChangeCardAreaType.PickCardToHand
            || info.ChangeCardAreaType == ChangeCardAreaType.GiveCardToHand
            || info.ChangeCardAreaType == ChangeCardAreaType.BattleFieldToHand
            || info.ChangeCardAreaType == ChangeCardAreaType.MuChangToHand
            || info.ChangeCardAreaType == ChangeCardAreaType.YueQianToHand
            || info.ChangeCardAreaType == ChangeCardAreaType.GiveCardToDrop
            || info.ChangeCardAreaType == ChangeCardAreaType.PickCardToDrop
            || info.ChangeCardAreaType == ChangeCardAreaType.BattleFieldToDrop
            || info.ChangeCardAreaType == ChangeCardAreaType.MuChangToDrop)
        {
            TriggerDraw(info);
        }
    }

    /// <summary>
    /// Area-type values strictly between 10 and 20 take the draw-then-drop path; all others draw
    /// into the hand.
    /// </summary>
    public void TriggerDraw(CardFromToInfo info)
    {
        if ((int)info.ChangeCardAreaType > 10 && (int)info.ChangeCardAreaType < 20)
        {
            _drawOneCard(info.BattleCard, DrawBattleCardType.Drop);
        }
        else
        {
            _drawOneCard(info.BattleCard, DrawBattleCardType.Draw);
        }
    }

    /// <summary>
    /// Lets a newly queued move for this player start at once instead of on the next frame.
    /// </summary>
    private void OnAddCardFromToInfos(uint playerId)
    {
        if (_playerId != playerId)
        {
            return;
        }
        CardFromToInfoLogic();
    }
}

/// <summary>
/// Queued record for one play animation: the card, its owner and the callback run when the
/// animation ends.
/// </summary>
public class UseCardUIInfo
{
    public BattleCard UsingBattleCard;
    public uint UsingBattleCardPlayerId;
    public System.Action PlayUseCardCalback;
}
