/*
 * Runs the local player's hand of cards during a battle. It rebuilds card items from the room's
 * hand-area list, lays them out in a row, and animates draws, drops, swaps and a curl-up mode that
 * moves and scales the whole card root. Messenger events drive most of the behaviour: each handler
 * filters by player id and then refreshes the can-use highlight or changes item states. Each
 * frame, Update takes at most one pending from-to entry from the room's queue, and only when
 * nothing is drawing and no battle lock holds. It passes the entry through TriggerDraw and
 * _handleOneCard, whose state callbacks finally add the card to the hand or return it to the pool.
 * OnLoad must run before Init, because Init uses the pool and the root position that OnLoad saves.
 */
using UnityEngine;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class BattleCardsPanel : UISinglePanel
{

    #region Field Region

    /// <summary>
    /// Spacing handed to BattleUtil.GetPos. _calPoss overwrites it on every layout and leaves it
    /// holding the normal-layout spacing, so this default only matters before the first layout.
    /// </summary>
    public float Width = 30;
    /// <summary>
    /// Spawns and takes back BattleCardItem objects. It is created in OnLoad, so no item can be
    /// spawned or returned before OnLoad has run.
    /// </summary>
    private PoolBase _pool;

    public GameObject TotalRoot;
    public GameObject CardRoot;
    public GameObject ShowRoot;
    public BattleUI_DrawEvent CardDrawRoot;
    public Transform CardDrawRootRoot;

    /// <summary>
    /// Local X positions for the normal layout, one per card in _battleCards order, rebuilt by
    /// _calPoss.
    /// </summary>
    private List<float> _poss;
    /// <summary>
    /// Local X positions for the curled-up layout, spread across the configured total width rather
    /// than taken from the GetWidth table.
    /// </summary>
    private List<float> _curlUpPoss;

    /// <summary>
    /// 卡牌列表
    /// </summary>
    public List<BattleCardItem> _allBattleCardItems = new List<BattleCardItem>();

    /// <summary>
    /// 战斗卡牌列表
    /// </summary>
    public List<BattleCard> _battleCards = new List<BattleCard>();

    /// <summary>
    /// The local player's id, read in Init. Most handlers compare incoming ids or card owners
    /// against it so they ignore the opponent's cards.
    /// </summary>
    private uint _playerId;

    /// <summary>
    /// TotalRoot's resting Y, saved in OnLoad so OpenPanel can bring the panel back after
    /// ClosePanel has pushed it off screen.
    /// </summary>
    private float _getRootPosY;
    /// <summary>
    /// While true, touching the field no longer turns curl-up on (see OnTouchObjInField). OnLoad
    /// and Init both reset it to false.
    /// </summary>
    public bool BanClickItemToCurlUp = false;

    #endregion

    #region Attribute Region

    /// <summary>
    /// Target X positions for the current mode: the curled-up list while CurlUp is true, otherwise
    /// the normal one. ResetCardPosX indexes it by item position, so it must hold at least as many
    /// entries as _allBattleCardItems.
    /// </summary>
    public List<float> DstPoss
    {
        get
        {
            if (CurlUp)
            {
                return _curlUpPoss;
            }
            else
            {
                return _poss;
            }
        }
    }

    /// <summary>
    /// Returns the normal-layout positions whatever the curl-up state.
    /// </summary>
    public List<float> SrcPoss
    {
        get
        {
            if (!CurlUp)
            {
                return _poss;
            }
            else
            {
                return _poss;
            }
        }
    }

    #endregion

    #region Public Region

    /// <summary>
    /// 加载
    /// </summary>
    public override void OnLoad()
    {
        base.OnLoad();

        _pool = new ItemPool();

        // TotalRoot's starting Y is captured once here; ClosePanel later changes it, and OpenPanel
        // restores this value.
        _getRootPosY = TotalRoot.transform.localPosition.y;

        _oldCardRootPos = CardRoot.transform.localPosition;

        // Curl-up speed in units per second: the distance between the resting root Y and the
        // configured curl-up Y, divided by the configured curl-up time. _onChangeCurlUp divides
        // the remaining distance by this speed. For example, with a rest Y of -300, a curl-up Y of
        // -100 and a time of 0.2, the speed is 1000, so a move starting halfway (100 units away)
        // takes 0.1 s.
        _curlUpSpeed = Mathf.Abs(_oldCardRootPos.y - GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Y) / GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Time;
        BanClickItemToCurlUp = false;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        _waitting = false;
        Drawing = false;
        // Every live item goes back to the pool before the lists are cleared, so the items can be
        // reused on the next build.
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            _pool.UnSpawn(_allBattleCardItems[i]);
        }
        _allBattleCardItems.Clear();
        _battleCards.Clear();

        _playerId = ProxyRoom.Instance.GetMyPlayerData().player_id;
        // Sets the backing field directly, skipping the CurlUp setter's round and drawing guards.
        // The change handler is then called by hand so the root, the items and the listeners all
        // receive the false state.
        _curlUp = false;
        _onChangeCurlUp(_curlUp);
        // Snaps the root to its resting position at once instead of waiting for the tween started
        // just above.
        CardRoot.transform.localPosition = _oldCardRootPos;
        // _onChangeCurlUp has just set CurlUpTime from the remaining distance, which is zero if
        // the root was already at rest; this restores the configured duration.
        CurlUpTime = GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Time;
        CardDrawRoot.Init(this);
        // Makes the next OnRoundBegin push the current curl-up state to the manager, once only.
        _firstRoundBegin = true;
        BanClickItemToCurlUp = false;
    }

    /// <summary>
    /// 增加消息监听
    /// </summary>
    public override void AddListener()
    {
        // Every subscription here has a matching removal in ReleaseListener with the same generic
        // signature. A message added in one method must also be added to the other, or its handler
        // keeps firing after release.
        base.AddListener();
        Messenger.AddListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        Messenger.AddListener(MSG_UI.MSG_UI_ON_HUIHE_END.ToString(), OnRoundEnd);

        Messenger.AddListener<uint, int, int>(MSG_UI.MSG_UI_ON_USE_CARD.ToString(), OnUseCard);
        Messenger.AddListener(MSG_UI.OPPO_SUMMONER_HURT_IN_MY_ROUND.ToString(), OnSummonerHurtInMyRound);
        Messenger.AddListener<bool>(MSG_UI.SKILL_OPERATE_RESET.ToString(), OnResetSkillOperate);

        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_CLICK_NO_IPPOLOBJECT.ToString(), OnClickNoIPoolObject);
        Messenger.AddListener<uint, IPoolObject, bool>(MSG_UI.ON_TOUCH_IN_FIELD.ToString(), OnTouchObjInField);
        Messenger.AddListener<uint>(MSG_UI.NOTIFY_CANCLE_CURL_UP.ToString(), OnNotifyCancleCurlUp);


        Messenger.AddListener<uint, BattleCard, System.Action>(MSG_UI.PLAY_USE_CARD_ANIM.ToString(), OnPlayUseCardAnim);

        Messenger.AddListener<uint>(MSG_UI.UPDATE_CARD_COST_DISPLAY.ToString(), OnUpdateCardCostDisplay);
        Messenger.AddListener<uint>(MSG_UI.UPDATE_CARD_DESC_DISPLAY.ToString(), OnUpdateCardDescDisplay);
        Messenger.AddListener<BattleCard, int, BuffBase>(MSG_UI.BATTLE_CARD_ADD_BUFF.ToString(), OnAddBuff);
        Messenger.AddListener<BattleCard, int>(MSG_UI.BATTLE_CARD_REMOVE_BUFF.ToString(), OnRemoveBuff);



        Messenger.AddListener(MSG_UI.MSG_UI_BATTLE_SELECT_NO_TARGET.ToString(), OnSelectNoTarget);

        Messenger.AddListener<uint>(MSG_UI.MSG_UI_BATTLE_UPDATE_COST_INFO.ToString(), OnChangeCost);

        Messenger.AddListener<uint>(MSG_UI.MSG_UI_BATTLE_ADD_CARD_FROM_TO_INFOS.ToString(), OnAddCardFromToInfos);
        Messenger.AddListener<uint>(MSG_UI.MSG_UI_SUMMON_HERO.ToString(), OnSummonHero);
        Messenger.AddListener<uint>(MSG_UI.ON_CHARACTER_DIE.ToString(), OnCharacterDie);
        Messenger.AddListener<CharacterBase>(MSG_UI.MSG_UI_CHARACTER_APPEAR_FINISH.ToString(), OnCharacterAppearFinish);
    }

    /// <summary>
    /// 释放消息监听
    /// </summary>
    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener<bool>(MSG_UI.MSG_UI_ON_HUIHE_START.ToString(), OnRoundBegin);
        Messenger.RemoveListener(MSG_UI.MSG_UI_ON_HUIHE_END.ToString(), OnRoundEnd);

        Messenger.RemoveListener<uint, int, int>(MSG_UI.MSG_UI_ON_USE_CARD.ToString(), OnUseCard);
        Messenger.RemoveListener(MSG_UI.OPPO_SUMMONER_HURT_IN_MY_ROUND.ToString(), OnSummonerHurtInMyRound);
        Messenger.RemoveListener<bool>(MSG_UI.SKILL_OPERATE_RESET.ToString(), OnResetSkillOperate);

        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_CLICK_NO_IPPOLOBJECT.ToString(), OnClickNoIPoolObject);
        Messenger.RemoveListener<uint, IPoolObject, bool>(MSG_UI.ON_TOUCH_IN_FIELD.ToString(), OnTouchObjInField);
        Messenger.RemoveListener<uint>(MSG_UI.NOTIFY_CANCLE_CURL_UP.ToString(), OnNotifyCancleCurlUp);

        Messenger.RemoveListener<uint, BattleCard, System.Action>(MSG_UI.PLAY_USE_CARD_ANIM.ToString(), OnPlayUseCardAnim);

        Messenger.RemoveListener<uint>(MSG_UI.UPDATE_CARD_COST_DISPLAY.ToString(), OnUpdateCardCostDisplay);
        Messenger.RemoveListener<uint>(MSG_UI.UPDATE_CARD_DESC_DISPLAY.ToString(), OnUpdateCardDescDisplay);
        Messenger.RemoveListener<BattleCard, int, BuffBase>(MSG_UI.BATTLE_CARD_ADD_BUFF.ToString(), OnAddBuff);
        Messenger.RemoveListener<BattleCard, int>(MSG_UI.BATTLE_CARD_REMOVE_BUFF.ToString(), OnRemoveBuff);

        Messenger.RemoveListener(MSG_UI.MSG_UI_BATTLE_SELECT_NO_TARGET.ToString(), OnSelectNoTarget);


        Messenger.RemoveListener<uint>(MSG_UI.MSG_UI_BATTLE_UPDATE_COST_INFO.ToString(), OnChangeCost);


        Messenger.RemoveListener<uint>(MSG_UI.MSG_UI_BATTLE_ADD_CARD_FROM_TO_INFOS.ToString(), OnAddCardFromToInfos);
        Messenger.RemoveListener<uint>(MSG_UI.MSG_UI_SUMMON_HERO.ToString(), OnSummonHero);
        Messenger.RemoveListener<uint>(MSG_UI.ON_CHARACTER_DIE.ToString(), OnCharacterDie);
        Messenger.RemoveListener<CharacterBase>(MSG_UI.MSG_UI_CHARACTER_APPEAR_FINISH.ToString(), OnCharacterAppearFinish);
    }
	
    /// <summary>
    /// The owning BattleUI, set through SetData. OnRoundBegin and OnRoundBeginForWaitting call into
    /// it, so SetData must run before either of them.
    /// </summary>
    BattleUI _manager;
    public BattleUI Manager
    {
        get
        {
            return _manager;
        }
    }

    public void SetData(BattleUI manager)
    {
        _manager = manager;
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public override void Update()
    {
        base.Update();
        // Runs every frame, so queued from-to entries are processed one at a time as soon as the
        // previous draw has finished.
        CardFromToInfoLogic();
    }

    /// <summary>
    /// 更新动态信息显示
    /// </summary>
    public void UpdateDisplay(BattleCardStateType stateType)
    {
        /**  销毁保存的战斗卡牌  */
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            // Every existing item is returned first. The hand is then rebuilt from the room's
            // hand-area list for _playerId rather than updated in place.
            _pool.UnSpawn(_allBattleCardItems[i]);
        }
        _allBattleCardItems.Clear();
        _battleCards.Clear();

        /**  根据玩家id 获取 battleCard列表  */
        foreach (BattleCard bc in ProxyRoom.Instance.AllBattleCardAreasInfos[_playerId].AllBattleCards[Define.BattleCardAreaType.HandArea])
        {
            _battleCards.Add(bc);
        }

        // With an empty hand the method stops here, leaving no items and keeping the position
        // lists from the previous layout.
        if (_battleCards.Count <= 0)
        {
            return;
        }
        // The position lists are rebuilt for the new card count before any item is spawned.
        _calPoss();

        /**  为每个battleCard 生成对应的battleCardItem  */
        for (int i = 0; i < _battleCards.Count; i++)
        {
            var bc = _battleCards[i];

            BattleCardItem item = _pool.Spawn("BattleCardItem") as BattleCardItem;
            item.transform.SetParent(CardRoot.transform);

            // The Appear state starts items at 0.9 scale; every other state starts them at full
            // size.
            if (stateType == BattleCardStateType.Appear)
                item.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
            else
                item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, 0, 0);
            // The list index i is passed as the item's slot in the row, which matches the order of
            // _battleCards.
            item.SetData(bc, bc.Card, bc.HandCardIndex, i, null, this, _pool, stateType, false, null);

            // Moving each new item to the last sibling makes later cards draw on top of earlier
            // ones.
            item.transform.SetAsLastSibling();

            _allBattleCardItems.Add(item);

            // The recommended-operate helper is notified once for each card spawned.
            Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnGetCard();

            /**  13002 判断是否需要进行对某个手牌进行guide  */
            GuideScript(item);

        }
    }

    void UpdateAllBattleCardItemCanUseDisplay()
    {
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            _allBattleCardItems[i].UpdateCanUseCardFxDisplay();
        }
    }

    public override void SetManager(BaseUI baseUI)
    {
        base.SetManager(baseUI);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        /**  把战斗层移到 下边的最外边  */
        TotalRoot.transform.localPosition = new Vector3(TotalRoot.transform.localPosition.x, -5000, TotalRoot.transform.localPosition.z);

    }

    public override void OpenPanel(bool forceInit = true)
    {
        /**  把战斗层回到原来的位置上  */
        TotalRoot.transform.localPosition = new Vector3(TotalRoot.transform.localPosition.x, _getRootPosY, TotalRoot.transform.localPosition.z);
    }

    /// <summary>
    /// 将对应的battleCardItem进行flip
    /// </summary>
    public void ChangeToWatch(BattleCardItem cardItem)
    {
        // The chosen item enters the Watch state and every other item falls back to Idle. After
        // that the scene, tooltip and scene colour are reset, and the card's real cost and id are
        // broadcast.
        cardItem.ChangeState(BattleCardStateType.Watch, true);

        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            var item = _allBattleCardItems[i];
            if (item != cardItem)
            {
                // An item in the pre-battle state is sent ClickNoPoolObject first, so that state's
                // own cancel handling runs before the item is forced to Idle.
                var stateClicked = _allBattleCardItems[i].m_StateMachine.CurrentState as BattleCardPreBattleState;
                if (stateClicked != null)
                {
                    stateClicked.ClickNoPoolObject();
                }
                _allBattleCardItems[i].ChangeState(BattleCardStateType.Idle, true);
            }
        }

        Singleton<BattleManager>.Instance.SceneOperateControl.ResetBattleField();
        TooltipUI.Instance.CloseLoopTooltip();
        BattleUtil.ChangeSceneColorOver();
        Singleton<ProxyBattle>.Instance.OperatingCardsPanel = true;

        Messenger.Broadcast<int>(MSG_UI.NOTIF_NEED_COST_ENERGE_COUNT.ToString(), cardItem.OneCardItem.GetReallyCost());
        Messenger.Broadcast(MSG_UI.CLOSE_BATTLE_FACE.ToString());
        Messenger.Broadcast<int>(MSG_UI.MSG_UI_CHANGE_TO_WATCH.ToString(), cardItem.OneCardItem.Data.card.id);
    }

    // 将对应的battleCardItem进行的Drag
    public void ChangeToDrag(BattleCardItem cardItem)
    {
        BattleUtil.ShowBattleUILog("OnPointerExit:ChangeState (Drag)");
        // Dragging is allowed only during the local player's round and outside playback. Otherwise
        // the item returns to Idle and the panel is marked as not being operated. In both cases
        // every other item is forced to Idle.
        if (Singleton<BattleManager>.Instance.BattleMode.IsSelfRound && !Singleton<BattlePlaybackManager>.Instance.BattlePlayback)
        {
            Singleton<ProxyBattle>.Instance.OperatingCardsPanel = true;
            cardItem.ChangeState(BattleCardStateType.Drag, true);
            Singleton<BattleManager>.Instance.SceneOperateControl.ChangeMySceneOperateState(SceneOperateStateType.DragBattleCard);
        }
        else
        {
            cardItem.ChangeState(BattleCardStateType.Idle, true);
            Singleton<ProxyBattle>.Instance.OperatingCardsPanel = false;

        }
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            var item = _allBattleCardItems[i];
            if (item != cardItem)
            {
                _allBattleCardItems[i].ChangeState(BattleCardStateType.Idle, true);
            }
        }
    }

    /// <summary>移除某张战斗卡牌</summary>
    public void OnRemoveBattleCards(uint playerid, BattleCard battleCard)
    {
        // Only cards from the local player's hand are removed here.
        if (playerid != _playerId)
        {
            return;
        }

        // The item is matched by HandCardIndex rather than by reference; if no item exists, only
        // the card list is updated.
        var bci = _getBattleCardItemByBattleCard(battleCard);
        if (bci != null)
        {
            _allBattleCardItems.Remove(bci);
            _pool.UnSpawn(bci);
        }

        //去battleCardList找对应的delete，删去
        for (int j = 0; j < _battleCards.Count; j++)
        {
            // Only the first card with the same hand index is removed.
            if (_battleCards[j].HandCardIndex == battleCard.HandCardIndex)
            {
                _battleCards.RemoveAt(j);
                break;
            }
        }

        // The remaining items are renumbered 0..n-1 in list order. For example, removing the
        // second of four items leaves the other three at slots 0, 1 and 2.
        for (int j = 0; j < _allBattleCardItems.Count; j++)
        {
            _allBattleCardItems[j].CardPos = j;
        }

        // Slides the remaining items to the positions for the reduced count.
        ResetCardPosX();

        UpdateAllBattleCardItemCanUseDisplay();
    }

    /// <summary>
    /// 通过battleCard找对应的BattleCardItem
    /// </summary>
    BattleCardItem _getBattleCardItemByBattleCard(BattleCard battleCard)
    {
        // A linear search by HandCardIndex that returns the first match. It returns null when the
        // card has no item in the hand list, which is the case for a card still being drawn.
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            if (_allBattleCardItems[i].BattleCard.HandCardIndex == battleCard.HandCardIndex)
            {
                return _allBattleCardItems[i];
            }
        }
        return null;
    }

    void _calPoss()
    {
        // Both position lists are sized by _battleCards.Count, not by the number of items. The
        // curled-up spacing splits the configured total width evenly: a total of 700 across 5
        // cards gives 140 per card. The normal spacing comes from GetWidth, and Width is left
        // holding that value.
        if (_battleCards.Count != 0)
        {
            Width = GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_MyAllWidth / _battleCards.Count;
            _curlUpPoss = BattleUtil.GetPos(Width, _battleCards.Count);

            Width = GetWidth(_battleCards.Count);
            _poss = BattleUtil.GetPos(Width, _battleCards.Count);
        }
        else
        {
            // With no cards, both lists are built with zero width and a count of zero.
            Width = 0;
            _poss = BattleUtil.GetPos(Width, _battleCards.Count);
            _curlUpPoss = BattleUtil.GetPos(Width, _battleCards.Count);
        }
    }

    public void ResetCardPosX()
    {
        //加动画
        _calPoss();
        // Each running tween is killed first so the new move does not fight an earlier one. Item i
        // then moves to DstPoss[i] over CurlUpTime, so the row slides in step with the root's curl
        // move.
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            _allBattleCardItems[i].transform.DOKill();
            _TempFloat = CurlUpTime;
            _allBattleCardItems[i].transform.DOLocalMoveX(DstPoss[i], _TempFloat);
        }
    }

    bool _firstRoundBegin = true;
    public void OnRoundBegin(bool selfRound)
    {
        // Only the first round after Init tells the manager the current curl-up state.
        if (_firstRoundBegin)
        {
            _firstRoundBegin = false;
            _manager.OnCurlUp(this.CurlUp);
        }

        // Both branches refresh the can-use highlight in the same way.
        if (selfRound)
        {
            UpdateAllBattleCardItemCanUseDisplay();
        }
        else
        {
            UpdateAllBattleCardItemCanUseDisplay();
        }
    }

    void OnRoundEnd()
    {
        // Acts only at the end of the local player's round. It refreshes the highlight, makes
        // every item fail any pending pre-battle action, and resets scene operations.
        if (Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            UpdateAllBattleCardItemCanUseDisplay();
            for (int i = 0; i < _allBattleCardItems.Count; i++)
            {
                _allBattleCardItems[i].PreBattleFailed();
            }
            Singleton<BattleManager>.Instance.SceneOperateControl.ResetAll();
        }
    }

    void OnUseCard(uint playerid, int cardId, int level)
    {
        // Compares against the live room player id rather than the cached _playerId. Setting
        // CurlUp to false goes through the setter, so the change is ignored while a draw is
        // running or before the round has begun.
        if (ProxyRoom.Instance.GetMyPlayerData().player_id == playerid)
        {
            UpdateAllBattleCardItemCanUseDisplay();
            CurlUp = false;

            CardConfig.card c = CardConfig.FindcardById(cardId, false);
            if (c != null)
            {
                // Cards whose config type is 2 also play the sfx_born sound.
                if (c.type == 2)
                {
                    Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Se, "sfx_born");
                }
            }

        }
    }

    void OnChangeCost(uint playerId)
    {
        if (ProxyRoom.Instance.GetMyPlayerData().player_id == playerId)
        {
            UpdateAllBattleCardItemCanUseDisplay();
        }
    }

    void OnCharacterDie(uint playerId)
    {
        // The player id is not checked, so a character dying on either side refreshes the
        // highlight.
        UpdateAllBattleCardItemCanUseDisplay();
    }

    void OnCharacterAppearFinish(CharacterBase character)
    {
        UpdateAllBattleCardItemCanUseDisplay();
    }

    void OnAddCardFromToInfos(uint playerId)
    {
        if (_playerId != playerId)
            return;
        // Runs one queue step right away instead of waiting for the next Update. The same guards
        // apply, so the step may still do nothing.
        CardFromToInfoLogic();
    }

    void OnSummonerHurtInMyRound()
    {
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            _allBattleCardItems[i].UpdateCanUseCardFxDisplay();
        }
    }

    void OnSummonHero(uint playerId)
    {
        if (playerId == ProxyRoom.Instance.GetMyPlayerData().player_id)
        {
            // Like the other handlers that clear CurlUp, this goes through the setter's guards and
            // may leave curl-up unchanged.
            CurlUp = false;
        }
    }

    void _handleOneCard(BattleCard battleCard, DrawBattleCardType drawType, BattleCardStateType stateType, object extParam)
    {
        // Setting Drawing also sets the room's drawing flag, which blocks both CardFromToInfoLogic
        // and the CurlUp setter until _drawOneCardCallback clears it.
        Drawing = true;
        // The drawn item is not yet added to either list; it gets the slot after the last card.
        // The current state's OverCallback is then pointed at _drawOneCardCallback and given the
        // entry's extra parameter, so the draw state reports back when it finishes.
        _drawItem = _pool.Spawn("BattleCardItem") as BattleCardItem;
        _drawItem.transform.SetParent(CardRoot.transform);
        _drawItem.transform.localScale = Vector3.one;
        _drawItem.transform.localPosition = Vector3.zero;
        _drawItem.SetData(battleCard, battleCard.Card, battleCard.HandCardIndex, _battleCards.Count, null, this, _pool, stateType, false, null);
        GuideScript(_drawItem);
        _drawItem.transform.SetAsLastSibling();
        // The callbacks read _drawType and _drawItem later, so neither should change before the
        // current draw completes.
        _drawType = drawType;
        // YueQian draws call OnYueQian on the item; every other draw type calls OnCancleYueQian.
        if (drawType == DrawBattleCardType.YueQian)
        {
            _drawItem.OnYueQian();
        }
        else
        {
            _drawItem.OnCancleYueQian();
        }
        (_drawItem.m_StateMachine.CurrentState as BattleCardStateBase).OverCallback = _drawOneCardCallback;
        (_drawItem.m_StateMachine.CurrentState as BattleCardStateBase).ExtParam = extParam;
    }

    void _drawOneCardCallback(BattleCardItem item)
    {
        // Drawing is cleared as soon as the draw animation ends, even when a drop animation is
        // about to play.
        Drawing = false;
        // A Drop entry moves the item into the DropCard state, whose end calls
        // _drawAndDropCallback; every other type calls it directly.
        if (_drawType == DrawBattleCardType.Drop)
        {
            item.ChangeState(BattleCardStateType.DropCard, true);
            (item.m_StateMachine.CurrentState as BattleCardDropCardState).DropOverCallback = _drawAndDropCallback;
        }
        else
        {
            _drawAndDropCallback(item);
        }
    }

    void _drawAndDropCallback(BattleCardItem item)
    {
        // A card that is not dropped joins the end of both lists, goes Idle, and is announced to
        // listeners. A dropped card goes back to its own pool and never enters the lists.
        if (_drawType != DrawBattleCardType.Drop)
        {
            _allBattleCardItems.Add(item);
            _battleCards.Add(item.BattleCard);

            item.ChangeState(BattleCardStateType.Idle, true);

            Messenger.Broadcast<BattleCard>(MSG_UI.MSG_UI_ON_DRAW_CARD_TO_HAND.ToString(), item.BattleCard);

            Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnGetCard();
        }
        else
        {
            item.Pool.UnSpawn(item);
        }
    }



    public bool Drawing
    {
        set
        {
            // Mirrored into ProxyRoom.UI_DrawingCard_Self, which the CurlUp setter checks first.
            _drawing = value;
            ProxyRoom.Instance.UI_DrawingCard_Self = _drawing;
        }
        get
        {
            return _drawing;
        }
    }

    float _v;
    float _TempFloat;
    DrawBattleCardType _drawType;
    BattleCardItem _drawItem;
    bool _drawing;

    /// <summary>
    /// Set true at the end of OnChangeHandCard; Init and OnRoundBeginForWaitting set it back to
    /// false.
    /// </summary>
    bool _waitting;
    /// <summary>
    /// Scratch flag the CurlUp setter uses to record whether the value actually changed.
    /// </summary>
    bool _temp;
    /// <summary>
    /// 卷起向前展示的卡牌
    /// </summary>
    bool _curlUp;

    /// <summary>
    /// CardRoot's resting local position, captured in OnLoad. Curling up moves the root away from
    /// this point, and uncurling moves it back.
    /// </summary>
    Vector3 _oldCardRootPos;
    float _curlUpSpeed;

    /// <summary>
    /// True while a curl or uncurl tween on the root is running; the move tween's OnComplete clears
    /// it. OnTouchObjInField ignores its own-cards path while this is true.
    /// </summary>
    public bool CurlUping = false;

    /// <summary>
    /// Duration of the latest curl tween, which ResetCardPosX reuses for the row slide.
    /// </summary>
    public float CurlUpTime = 0f;

    int GetWidth(int count)
    {
        // Per-card spacing that shrinks as the hand grows: 2 cards give 230, 4 give 180 and 10
        // give 70, while 6 and 7 both give 110. Any other count, including 0, 1 and anything above
        // 10, gets 65.
        if (count == 2)
        {
            return 230;
        }
        else if (count == 3)
        {
            return 200;
        }
        else if (count == 4)
        {
            return 180;
        }
        else if (count == 5)
        {
            return 140;
        }
        else if (count == 6)
        {
            return 110;
        }
        else if (count == 7)
        {
            return 110;
        }
        else if (count == 8)
        {
            return 90;
        }
        else if (count == 9)
        {
            return 75;
        }
        else if (count == 10)
        {
            return 70;
        }

        return 65;
    }

    public void OnChangeHandCard()
    {
        // Reloads the card list from the room but keeps the existing items.
        _battleCards.Clear();
        foreach (BattleCard bc in ProxyRoom.Instance.AllBattleCardAreasInfos[_playerId].AllBattleCards[Define.BattleCardAreaType.HandArea])
        {
            _battleCards.Add(bc);
        }

        var _tempTarBattleCard = new List<BattleCard>();
        var _tempTarBattleCardItem = new List<BattleCardItem>();

        var msg = ProxyBattle.Instance.ResChangeHandCardMsg;
        // When there is no swap message, nothing matches below, so the lock-release timer starts
        // immediately.
        if (msg != null)
        {
            // Items whose Index appears in msg.idxs, and cards whose HandCardIndex appears in
            // msg.handCards, are each collected in loop order.
            for (int i = 0; i < msg.idxs.Count; i++)
            {
                for (int a = 0; a < _allBattleCardItems.Count; a++)
                {
                    if (_allBattleCardItems[a].Index == msg.idxs[i])
                    {
                        _tempTarBattleCardItem.Add(_allBattleCardItems[a]);
                    }
                }
            }

            for (int a = 0; a < _battleCards.Count; a++)
            {
                for (int i = 0; i < msg.handCards.Count; i++)
                {
                    if (_battleCards[a].HandCardIndex == msg.handCards[i].index)
                    {
                        _tempTarBattleCard.Add(_battleCards[a]);
                    }
                }
            }
        }

        // Becomes true as soon as at least one item matched.
        var isLockStr = false;
        for (int i = 0; i < _tempTarBattleCardItem.Count; i++)
        {
            isLockStr = true;
        }

        // Lock_ChangeCard is raised. If nothing is being swapped, the release timer starts at
        // once; otherwise each re-bound item's completion callback starts one.
        Singleton<BattleManager>.Instance.Lock_ChangeCard = true;
        if (isLockStr == false)
        {
            _lockChangeCardFalse();
        }

        Singleton<BattleManager>.Instance.Lock_ChangeCard = true;

        // Pairs are made by position: item i is re-bound to card i with index
        // msg.handCards[i].index. A pair is updated only when both lists reach i; with 3 matched
        // items but only 2 cards, the third item is left unchanged.
        for (int i = 0; i < _tempTarBattleCardItem.Count; i++)
        {
            if (_tempTarBattleCard.Count >= i + 1 && msg.handCards.Count >= i + 1)
            {
                _tempTarBattleCardItem[i].SetData(_tempTarBattleCard[i], _tempTarBattleCard[i].Card, msg.handCards[i].index, -1, null, this, _pool, BattleCardStateType.None, true, () =>
                {
                    _lockChangeCardFalse();
                });
            }
        }

        _waitting = true;
    }

    void _lockChangeCardFalse()
    {
        // After 1.2 s, TimerManager clears Lock_ChangeCard. It does this without checking whether
        // other swaps are still pending, so the first timer to fire releases the lock.
        TimerManager.Instance.Excute(1.2f, () =>
        {
            Singleton<BattleManager>.Instance.Lock_ChangeCard = false;
        });
    }

    public void OnRoundBeginForWaitting(bool force)
    {
        // Ends the waiting state, shows the manager's OtherPanel, and marks the cards panel as not
        // being operated.
        _waitting = false;

        Manager.OtherPanel.gameObject.SetActive(true);
        Singleton<ProxyBattle>.Instance.OperatingCardsPanel = false;
    }

    public void ChangeAllToIdle(bool butWatch = false)
    {
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            // With butWatch, items in the Watch state keep their state; every other item goes to
            // Idle. The panel is marked as not being operated in both cases.
            if (butWatch)
            {
                var stateW = _allBattleCardItems[i].m_StateMachine.CurrentState as BattleCardWatchState;
                if (stateW != null)
                {
                    continue;
                }
            }
            _allBattleCardItems[i].ChangeState(BattleCardStateType.Idle, true);
        }

        Singleton<ProxyBattle>.Instance.OperatingCardsPanel = false;
    }

    void OnResetSkillOperate(bool butWatch)
    {
        ChangeAllToIdle(butWatch);
    }

    void OnClickNoIPoolObject()
    {
        BattleCardPreBattleState BCstate = null;
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            // Only the first item found in the pre-battle state is notified, and the loop stops
            // there.
            BCstate = _allBattleCardItems[i].m_StateMachine.CurrentState as BattleCardPreBattleState;
            if (BCstate != null)
            {
                if (BCstate != null)
                {
                    BCstate.ClickNoPoolObject();
                }
                break;
            }
        }
    }

    void OnTouchObjInField(uint playerId, IPoolObject obj, bool isVirtual = false)
    {
        var noAllCardIdle = false;
        // noAllCardIdle becomes true as soon as any item is not in the Idle state or has not
        // completed its idle.
        for (int a = 0; a < _allBattleCardItems.Count; a++)
        {
            var idleState = _allBattleCardItems[a].m_StateMachine.CurrentState as BattleCardIdleState;
            if (idleState == null || idleState.IdleComplete == false)
            {
                noAllCardIdle = true;
                break;
            }
        }

        // && binds tighter than ||, so this reads as (all idle && not curling && local player) ||
        // obj != null. A touch carrying an object passes whatever the card states are; the touch
        // must still be non-virtual and not banned, and the setter's guards still apply.
        if (!noAllCardIdle && !CurlUping && ProxyRoom.Instance.GetMyPlayerData().player_id == playerId || obj != null)
        {
            if (isVirtual == false)
            {
                if (BanClickItemToCurlUp == false)
                {
                    CurlUp = true;
                }
            }
        }
    }

    void OnNotifyCancleCurlUp(uint playerId)
    {
        if (ProxyRoom.Instance.GetMyPlayerData().player_id == playerId)
        {
            CurlUp = false;
        }
    }

    void OnPlayUseCardAnim(uint playerId, BattleCard bc, System.Action playUseCardCalback)
    {
        if (playerId != _playerId)
            return;

        // The callback runs immediately, with no animation here. The self-play broadcast is sent
        // only when a callback is supplied.
        if (playUseCardCalback != null)
        {
            playUseCardCalback();
            Messenger.Broadcast<BattleCard>(MSG_UI.MSG_UI_ON_PLAY_USE_CARD_ANIM_SELF.ToString(), bc);
        }
    }

    void OnUpdateCardCostDisplay(uint playerId)
    {
        if (playerId != _playerId)
            return;

        // Refreshes the cost text on every card view in the local hand.
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            _allBattleCardItems[i].OneCardItem.UpdateCostDisplay();
        }
    }

    void OnUpdateCardDescDisplay(uint playerId)
    {
        if (playerId != _playerId)
            return;

        // Refreshes the description text on every card view in the local hand.
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            _allBattleCardItems[i].OneCardItem.UpdateDescDisplay();
        }
    }

    void OnAddBuff(BattleCard battleCard, int buffId, BuffBase buff)
    {
        if (_playerId != battleCard.PlayerId)
            return;

        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            // Items are matched by Index against the card's HandCardIndex, and every matching item
            // receives the buff.
            if (_allBattleCardItems[i].Index == battleCard.HandCardIndex)
            {
                _allBattleCardItems[i].BuffCtrl.AddBuff(buffId, buff);
            }
        }
    }

    void OnRemoveBuff(BattleCard battleCard, int buffId)
    {
        if (_playerId != battleCard.PlayerId)
            return;

        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            // Removes the buff from every item whose Index equals the card's hand index.
            if (_allBattleCardItems[i].Index == battleCard.HandCardIndex)
            {
                _allBattleCardItems[i].BuffCtrl.RemoveBuff(buffId);
            }
        }
    }

    void OnSelectNoTarget()
    {
        // Clears curl-up through the setter, so the same guards apply.
        CurlUp = false;
    }

    public bool HasDragCard()
    {
        // Returns true as soon as any item is in the Drag state.
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            var bcds = _allBattleCardItems[i].m_StateMachine.CurrentState as BattleCardDragState;
            if (bcds != null)
            {
                return true;
            }
        }
        return false;
    }

    public bool CurlUp
    {
        get
        {
            return _curlUp;
        }
        set
        {
            /**  13003 如果有正拿起等待战吼完成而取消display的牌时，不允许进行curlUp  */
            if (ProxyRoom.Instance.UI_DrawingCard_Self)
            {
                return;
            }

            /**  13004 如果手中有战吼未完成的卡牌，不允许进行curlUp  */
            if (ExistDrawingCard())
            {
                return;
            }

            // Curl-up changes are also ignored before a battle mode exists or before its round has
            // begun.
            if (Singleton<BattleManager>.Instance.BattleMode == null)
            {
                return;
            }

            if (!Singleton<BattleManager>.Instance.BattleMode.RoundBegin)
            {
                return;
            }

            // Only a real change runs _onChangeCurlUp; setting the current value again does
            // nothing beyond the guards.
            _temp = false;
            if (_curlUp != value)
            {
                _temp = true;
            }

            _curlUp = value;
            if (_temp)
                _onChangeCurlUp(_curlUp);
        }
    }

    void _onChangeCurlUp(bool curlUp)
    {
        // CurlUping is set before the tweens start and cleared by the move tween's OnComplete.
        CurlUping = true;

        if (curlUp)
        {
            // Killing the root's tweens stops any half-finished move, so the duration is
            // recomputed from the current position at constant speed. The curled target keeps the
            // resting X and Z but uses the configured Y and a uniform configured scale.
            CardRoot.transform.DOKill();
            CurlUpTime = Vector3.Distance(CardRoot.transform.localPosition, new Vector3(_oldCardRootPos.x, GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Y, _oldCardRootPos.z))/_curlUpSpeed;
            CardRoot.transform.DOLocalMove(new Vector3(_oldCardRootPos.x, GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Y, _oldCardRootPos.z), CurlUpTime).OnComplete(()=> { CurlUping = false; });
            CardRoot.transform.DOScale(new Vector3(GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Scale, GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Scale, GameConfig.Instance.BattleCardOperateDisplayData.CurlUp_Scale), CurlUpTime);
        }
        else
        {
            CardRoot.transform.DOKill();

            // Uncurling returns the root to its resting position and to a scale of one, with the
            // duration again computed from the remaining distance.
            CurlUpTime = Vector3.Distance(CardRoot.transform.localPosition, _oldCardRootPos) / _curlUpSpeed;
            CardRoot.transform.DOLocalMove(_oldCardRootPos, CurlUpTime).OnComplete(()=> { CurlUping = false; });
            CardRoot.transform.DOScale(Vector3.one, CurlUpTime);
        }


        // The row is laid out again with curled or normal positions over the same CurlUpTime, so
        // the cards and the root arrive together. Each item is then told the new state, and the
        // change is broadcast.
        ResetCardPosX();
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            _allBattleCardItems[i].CurlUp = curlUp;
        }

        Messenger.Broadcast<bool>(MSG_UI.MSG_UI_ON_CURL_UP_CARDS.ToString(), curlUp);
    }

    public void OnFlipCard(BattleCardItem item)
    {

    }

    public void OnDrawEnd(BattleCardItem item)
    {
        // Passes the draw end on to the item, ignoring a null item.
        if (item != null)
        {
            item.OnDrawEnd();
        }
    }

    public bool ExistDrawingCard()
    {
        // Checks every item in the hand and also the draw item, which is not in the list until its
        // draw finishes.
        for (int i = 0; i < _allBattleCardItems.Count; i++)
        {
            if (_allBattleCardItems[i].DrawingCard)
            {
                return true;
            }
        }

        if (_drawItem != null)
        {
            if (_drawItem.DrawingCard)
            {
                return true;
            }
        }
        return false;
    }

    public void CardFromToInfoLogic()
    {
        //必须包含这个Id，否则return
        if (!(ProxyRoom.Instance.CardFromToInfos.ContainsKey(_playerId)))
        {
            return;
        }

        //如果cardFromInfos容器数量不大于0，return
        if (ProxyRoom.Instance.CardFromToInfos[_playerId].Count <= 0)
        {
            return;
        }

        //如果Drawing中，则return
        if (Drawing == true)
        {
            return;
        }

        //如果有lock住，return
        if (Singleton<BattleManager>.Instance.HaveOtherLock(true, false) == true)
        {
            return;
        }

        // The oldest entry is dequeued before its type is checked, so an entry of any other type
        // is discarded without effect. Each call consumes exactly one entry, and type 0 is
        // accepted alongside the listed types.
        var info = ProxyRoom.Instance.CardFromToInfos[_playerId][0];
        ProxyRoom.Instance.CardFromToInfos[_playerId].RemoveAt(0);
        //只处理转换到手牌或弃牌的类型
        if (info.ChangeCardAreaType == 0 || 
            info.ChangeCardAreaType == ChangeCardAreaType.GiveCardToHand || 
            info.ChangeCardAreaType == ChangeCardAreaType.BattleFieldToHand || 
            info.ChangeCardAreaType == ChangeCardAreaType.MuChangToHand || 
            info.ChangeCardAreaType == ChangeCardAreaType.YueQianToHand ||
            info.ChangeCardAreaType == ChangeCardAreaType.GiveCardToDrop ||
            info.ChangeCardAreaType == ChangeCardAreaType.PickCardToDrop ||
            info.ChangeCardAreaType == ChangeCardAreaType.BattleFieldToDrop ||
            info.ChangeCardAreaType == ChangeCardAreaType.MuChangToDrop
            )
        {
            // Only YueQianToHand marks the draw as YueQian.
            TriggerDraw(info, info.ChangeCardAreaType == ChangeCardAreaType.YueQianToHand ? true : false);
        }
    }

    public void TriggerDraw(CardFromToInfo info, bool yueQian = false)
    {
        // Defaults to a plain draw in the DrawCard state; the checks below adjust both values.
        BattleCardStateType stateType = BattleCardStateType.DrawCard;
        DrawBattleCardType dbcType = DrawBattleCardType.Draw;

        var bsc = _getBattleCardItemByBattleCard(info.BattleCard);

        // If the card already has an item flagged as a YueQian card, that item is removed from the
        // hand first, so the incoming draw replaces it.
        if (bsc != null)
        {
            if (bsc.YueQianCard)
            {
                //去掉对应的战斗card
                OnRemoveBattleCards(_playerId, info.BattleCard);
            }
        }

        // Cards coming from MuChang or BattleField use the GiveCard state; all others keep
        // DrawCard.
        if (info.From == Define.BattleCardAreaType.MuChang)
        {
            stateType = BattleCardStateType.GiveCard;
        }
        else if (info.From == Define.BattleCardAreaType.BattleField)
        {
            stateType = BattleCardStateType.GiveCard;
        }

        // A numeric area type strictly between 10 and 20 makes the entry a drop, and this takes
        // precedence over yueQian: type 15 becomes Drop even when yueQian is true.
        if ((int)info.ChangeCardAreaType > 10 && (int)info.ChangeCardAreaType < 20)
        {
            dbcType = DrawBattleCardType.Drop;
        }
        else if (yueQian == true)
        {
            dbcType = DrawBattleCardType.YueQian;
        }
        else
        {
            dbcType = DrawBattleCardType.Draw;
        }

        _handleOneCard(info.BattleCard, dbcType, stateType, info.ExtParam);
    }

    public void OnYueQian(BattleCard bc)
    {
        if (bc.PlayerId != _playerId)
            return;
    }
    #endregion

    #region FunctionExpansin

    private void GuideScript(BattleCardItem item)
    {
        // Items without a card view are skipped. When the view has a GuideFlag, its extern id is
        // set to the card id and its OnEnable is called directly.
        if (item == null || item.OneCardItem == null)
            return;

        var mGuideFlag = item.OneCardItem.GetComponent<GuideFlag>();

        if (mGuideFlag != null)
        {
            mGuideFlag.GuideExternId = item._cardData.card.id;
            mGuideFlag.OnEnable();
        }
    }
    #endregion
}
