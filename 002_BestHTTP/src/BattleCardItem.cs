/*
 * Drives one pooled card in the player's battle hand and links its UI view to the battle systems.
 * SetData builds or reuses a child card view and card back, binds the item to its panel, rebuilds
 * a state machine of ten card states and enters the requested default state. Unity pointer and
 * drag events go to the local player's battle input handler, and Update runs the state machine
 * each frame. Update and Drag_End return the card to the hand or act on its type. Summon cards ask
 * the skill control to summon. Strategy cards enter a pre-battle state whose data is stored on
 * ProxyBattle and sent later by OnUseStrategyCallback.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Implements IPoolObject so a PoolBase can spawn, unspawn and clear it. Each EventSystem handler
/// interface below forwards to the local player's battle input with this item as the argument.
/// </summary>
public class BattleCardItem : MonoBehaviour, IPoolObject, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerEnterHandler
{
    public POOLOBJ_TYPE PoolType { get; set; }

    private BuffControl _buffCtrl;

    /// <summary>
    /// Creates the BuffControl on first read and binds it to this item. OnUnSpawn and OnDestroy
    /// read this property, so they create a controller if none exists yet.
    /// </summary>
    public BuffControl BuffCtrl
    {
        get
        {
            if (_buffCtrl == null)
            {
                _buffCtrl = new BuffControl();
                _buffCtrl.Init(this);
            }

            return _buffCtrl;
        }
    }

    public CanvasGroup CanvasGroup;

    public Transform RootTrans;

    public Transform IdlePosTrans;

    public Image ItemImage;

    private PoolBase _pool;

    public Transform HitPointsRoot;

    public OneCardItem OneCardItem;

    public BattleCard BattleCard;

    public Transform ShowTrans;

    public Transform GroupTrans;

    public List<DragArea> DragAreas;

    private uint _index;

    private BattleCardStateType _defaultState;

    /// <summary>
    /// SetData writes the field directly, which skips the effect-depth refresh; assigning through
    /// CardPos also re-sorts the highlight effect.
    /// </summary>
    public int _cardPos = 0;

    public List<GameObject> HitPoints;

    public GameObject CardBack;
    
    private BattleCardsPanel _manager;

    public bool DrawingCard = false;

    private GameObject _cardBackObj = null;

    private bool _yueQian;
    public Card _cardData;

    /// <summary>
    /// Local Y of the card view in the previous frame. Update compares it with the current Y to
    /// detect a downward crossing while dragging.
    /// </summary>
    public float OneCardOldPosY;

    public PoolBase Pool
    {
        get { return _pool; }
    }

    public uint Index
    {
        get { return _index; }
    }

    public int CardPos
    {
        get { return _cardPos; }
        set
        {
            _cardPos = value;
            SetFxUIDepth();
        }
    }

    public StateMachine<BattleCardItem> m_StateMachine;

    private SkillConfig.skill _skill;

    private bool _noNeedChoose;

    public BattleCardsPanel Manager
    {
        get { return _manager; }
        set { _manager = value; }
    }

    private List<IPoolObject> _canChooses = new List<IPoolObject>();
    
    private FxBase _canUseCardFx;
    private UIDepth _fxUIDepth;
    /// <summary>
    /// When false, UpdateCanUseCardFxDisplay releases the highlight effect whatever colour GetColor
    /// returns.
    /// </summary>
    private bool _canUseCardFxActive = true;
    private Graphic[] _graphics;
    private bool _yueQianCard;
    
    /// <summary>
    /// Re-initialises the item each time it is taken from the pool. A cardPos of -1 keeps the
    /// current hand position. The order matters: the manager must be set before its roots are read,
    /// and the state dictionary must be built before the default state is entered.
    /// </summary>
    public void SetData(BattleCard battleCard, Card cardData, uint index, int cardPos,
        Action callback, BattleCardsPanel manager,
        PoolBase pool = null, BattleCardStateType defaultState = BattleCardStateType.Appear, bool flipToChangeData = false,
        Action flipCallback = null)
    {
        _cardData = cardData;
        CanvasGroup.alpha = 1;
        this.BattleCard = battleCard;
        // Only the backing field is set here; the property is assigned again further down, after
        // the states exist.
        if (cardPos != -1)
        {
            _cardPos = cardPos;
        }
        _yueQianCard = false;
        _canUseCardFxActive = true;

        #region 创建

        // The card view is instantiated once per item and kept across pool reuse, parented under
        // RootTrans at half scale.
        if (OneCardItem == null)
        {
            var prefab = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            var go = Instantiate(prefab);
            OneCardItem = go.GetComponent<OneCardItem>();
            OneCardItem.SetBgRaycastTargetEnable(false);
            OneCardItem.transform.SetParent(RootTrans);
            OneCardItem.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        }

        CardBack.gameObject.SetActive(false);
        CardBack.transform.localScale = new Vector3(
            GameConfig.Instance.BattleCardOperateDisplayData.Appear_Scale,
            GameConfig.Instance.BattleCardOperateDisplayData.Appear_Scale,
            GameConfig.Instance.BattleCardOperateDisplayData.Appear_Scale);
        // Passing false keeps the hit points' local offsets relative to the card view instead of
        // their world position.
        HitPointsRoot.SetParent(OneCardItem.transform, false);
        // Must run after OneCardItem exists, because it also collects the card view's BoxCollider.
        _getBoxCollider();
        // Drag areas start hidden and are rebound to this item on every SetData.
        for (int i = 0; i < DragAreas.Count; i++)
        {
            DragAreas[i].gameObject.SetActive(false);
            DragAreas[i].Init(this);
        }

        #endregion

        this._manager = manager;
        _pool = pool;
        this._index = index;
        SetPropertyDisplay(false);

        // Used as the flip's midpoint callback, so the face data changes while the card is edge-on
        // and cannot be seen.
        void HalfCallback()
        {
            OneCardItem.SetData(cardData);
        }

        // On the flip path the face data arrives at the half-way point, and SetClickBtn is not
        // called.
        if (flipToChangeData)
        {
            FlipCard(Vector3.zero, false, HalfCallback, flipCallback);
        }
        else
        {
            OneCardItem.SetData(cardData);
            OneCardItem.SetClickBtn(defaultState == BattleCardStateType.Appear);
        }

        // Requires a non-null manager; both roots and the curl flag come from the panel.
        ShowTrans = _manager.ShowRoot.transform;
        GroupTrans = _manager.CardRoot.transform;
        // Copies the panel's curl flag. If the value differs from the current one, the setter
        // kills the card view's tweens.
        CurlUp = _manager.CurlUp;
        // Each call replaces every state object, so a reused item never keeps state from its
        // previous use.
        _InitStateDic();
        _SetDefaultState(defaultState);

        // Assigning through the property here runs SetFxUIDepth.
        if (cardPos != -1)
        {
            CardPos = cardPos;
        }

        // Runs after the default state is entered, because GetColor returns Yellow while the
        // current state is Appear.
        UpdateCanUseCardFxDisplay();

        #region 卡牌背面

        MSG.PlayerVSData playerVsData = null;
        var _notifyStartBattleMsg = Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg;

        // Finds the side whose player id matches the local player. The code requires such a side,
        // since playerVsData is read without a null check.
        foreach (var msgSidesData in _notifyStartBattleMsg.sides)
        {
            // 取自己的对战数据以显示自己的卡背
            if (Singleton<ProxyRoom>.Instance.GetPlayerData(msgSidesData.player_id).player_id ==
                Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
            {
                playerVsData = msgSidesData;
                break;
            }
        }
        
        // A card_back of 0 selects the first key that the CardBackConfig dictionary enumerates.
        int cardBackId = (int)playerVsData.card_back;
        if (cardBackId == 0) // 默认显示
        {
            foreach (var pair in CardBackConfig.GetDict())
            {
                cardBackId = pair.Key;
                break;
            }
        }

        // The back is created only once, so the card back chosen on the first SetData stays for
        // the item's lifetime.
        if (_cardBackObj == null)
        {
            CardBackConfig.cardback cardback = CardBackConfig.FindcardbackById(cardBackId);
            // The loaded prefab reference is replaced by its instance, and the instance is what
            // the null check tests.
            _cardBackObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + cardback.draw);
            _cardBackObj = Instantiate(_cardBackObj);
            if (_cardBackObj != null)
            {
                _cardBackObj.transform.SetParent(CardBack.transform);
                _cardBackObj.transform.localScale = Vector3.one;
                _cardBackObj.transform.localPosition = Vector3.zero;
                _cardBackObj.transform.localEulerAngles = Vector3.zero;
            }
        }

        // Baseline for Update's drag-back check, taken after the card view is in place.
        OneCardOldPosY = OneCardItem.transform.localPosition.y;

        #endregion

        _updatePropertyDisplay();
    }

    /// <summary>
    /// Only reactivates the object and clears the pulse flag; the rest of the state is reset by the
    /// next SetData.
    /// </summary>
    public void OnSpawn()
    {
        this.gameObject.SetActive(true);
        _yueQianCard = false;
    }

    /// <summary>
    /// Returns every child effect that has a pool, including the highlight effect. It then drops
    /// the cached references, so the next display update creates a new effect. Effects without a
    /// pool stay as children.
    /// </summary>
    public void OnUnSpawn()
    {
        this.gameObject.SetActive(false);
        FxBase[] fxbases = this.transform.GetComponentsInChildren<FxBase>(true);
        if (fxbases != null)
        {
            for (int i = 0; i < fxbases.Length; i++)
            {
                if (fxbases[i].Pool != null)
                {
                    fxbases[i].Pool.UnSpawn(fxbases[i]);
                }
            }
        }

        _canUseCardFx = null;
        _fxUIDepth = null;

        BuffCtrl.RemoveAllBuffs();
    }

    /// <summary>
    /// Destroying the object triggers OnDestroy, which also unspawns the item if it has a pool.
    /// </summary>
    public void OnClear()
    {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// IPoolObject members; the click overload always reports true, and the others do nothing.
    /// </summary>
    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return true;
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
    /// Unity entry point; the parameterless overloads further down are separate public methods.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.OnPointerDown(this);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.OnPointerUp(this);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        BattleUtil.ShowBattleUILog("当鼠标从按钮上离开");
        Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.OnPointerExit(this);
    }

    public void OnToDrag_New()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.OnPointerEnter(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.OnDrag(this);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.OnBeginDrag(this);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.OnEndDrag(this);
    }

    #region 新版卡牌操作方式

    /// <summary>
    /// A press while the hand is curled up only uncurls it, and a press during the curl animation
    /// is ignored. Otherwise an idle card that has finished settling goes to the watch state when
    /// the button went down this frame and no card is being dragged.
    /// </summary>
    public void OnPointerDown()
    {
        if (Manager.CurlUp)
        {
            Manager.CurlUp = false;
            return;
        }

        if (Manager.CurlUping)
        {
            return;
        }

        BattleCardIdleState cardIdleState = this.m_StateMachine.CurrentState as BattleCardIdleState;
        if (cardIdleState != null && cardIdleState.IdleComplete &&
            Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.BattleMouseInputCtrl.GetMouseButtonDown)
        {
            if (!_manager.HasDragCard())
            {
                _manager.ChangeToWatch(this);
            }
        }
        else
        {
        }

        // While the default state is Appear, each press toggles the highlight between green and
        // none. This requires _canUseCardFx to exist.
        if (_defaultState == BattleCardStateType.Appear)
        {
            var fxColor = _canUseCardFx.GetComponent<ChangeColorForPsScript>();
            if (fxColor.GetColorType() == BattleCardColorState.Green)
            {
                fxColor.ChangeColor(BattleCardColorState.None);
            }
            else
            {
                fxColor.ChangeColor(BattleCardColorState.Green);
            }
        }
        
        // The message name is the enum value's string form, and this item is the argument.
        Messenger.Broadcast($"{MSG_UI.MSG_UI_ON_POINTER_DOWN_CARD}", this);
    }

    public void OnPointerUp()
    {
    }

    /// <summary>
    /// Returns early when there is no current state or the local player's mouse button is not held.
    /// </summary>
    public void OnPointerExit()
    {
        if (m_StateMachine == null || m_StateMachine.CurrentState == null)
        {
            return;
        }

        if (!Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[
            Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].BattleMouseInputCtrl.GetMouseButton)
        {
            return;
        }

        if (GameConfig.Instance.CardOperateType == CardOperateType.Type1
            && ((this.m_StateMachine.CurrentState as BattleCardStateBase).StateType == BattleCardStateType.Watch &&
                !Singleton<BattlePlaybackManager>.Instance.BattlePlayback))
        {
        }
    }

    /// <summary>
    /// Only acts under CardOperateType.Type1. Sliding onto an idle card with the button held
    /// switches it to watch, provided no card is being dragged.
    /// </summary>
    public void OnPointerEnter()
    {
        if (Manager.CurlUp || Manager.CurlUping)
        {
            return;
        }

        if (GameConfig.Instance.CardOperateType != CardOperateType.Type1)
        {
            return;
        }

        BattleCardIdleState cardIdleState = this.m_StateMachine.CurrentState as BattleCardIdleState;
        if (cardIdleState != null && cardIdleState.IdleComplete &&
            Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.BattleMouseInputCtrl.GetMouseButton)
        {
            if (!_manager.HasDragCard())
            {
                _manager.ChangeToWatch(this);
            }
            
            return;
        }
    }

    public void OnDrag()
    {
    }

    public void OnBeginDrag()
    {
    }

    public void OnEndDrag()
    {
    }

    #endregion

    /// <summary>
    /// Unspawns through the pool if one is set, clears buffs and stops the timer stored in
    /// DestShowTimeIndex, which is -1 until assigned.
    /// </summary>
    private void OnDestroy()
    {
        if (_pool != null)
        {
            _pool.UnSpawn(this);
        }

        BuffCtrl.RemoveAllBuffs();
        TimerManager.Instance.Stop(DestShowTimeIndex);
    }

    public void Invoke_Click()
    {
    }

    public int DestShowTimeIndex = -1;
    /// <summary>
    /// The state machine is null until the first SetData. While dragging, the card returns to the
    /// hand in two cases. The first is when it crosses BattleCardDragBackPos from at or above to at
    /// or below; with threshold 150, an old Y of 160 and a new Y of 140 trigger it. The second is
    /// when it is at or below 80 and still moving down, for example old 100 and new 70.
    /// </summary>
    private void Update()
    {
        if (m_StateMachine == null)
        {
            return;
        }

        if (m_StateMachine != null && m_StateMachine.CurrentState != null)
        {
            m_StateMachine.OnUpdate();
        }

        if (m_StateMachine.CurrentState is BattleCardDragState)
        {
            if (OneCardItem.transform.localPosition.y <=
                GameConfig.Instance.BattleCardOperateDisplayData.BattleCardDragBackPos &&
                this.OneCardOldPosY >= GameConfig.Instance.BattleCardOperateDisplayData.BattleCardDragBackPos ||
                (OneCardItem.transform.localPosition.y <= 80f && this.OneCardOldPosY >
                    OneCardItem.transform.localPosition.y))
            {
                // DragToBack puts the card in Idle, so the check does not repeat next frame. The
                // early return skips refreshing OneCardOldPosY.
                Singleton<ProxyBattle>.Instance.OperatingCardsPanel = false;
                DragToBack();
                Singleton<BattleManager>.Instance.SceneOperateControl.SceneOperateStateTypes[
                    Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id] = SceneOperateStateType.None;
                return;
            }
        }

        OneCardOldPosY = OneCardItem.transform.localPosition.y;
    }

    public void ChangeState(IState<BattleCardItem> newState)
    {
        if (m_StateMachine != null)
        {
            m_StateMachine.ChangeState(newState);
        }
    }

    /// <summary>
    /// With force true, the default, the state is re-entered even when it is already current. With
    /// false, it is skipped. The type must be one of the ten keys added by _InitStateDic.
    /// </summary>
    public void ChangeState(BattleCardStateType stateType, bool force = true)
    {
        if (m_StateMachine != null)
        {
            if (m_StateMachine.CurrentState != m_StateDic[stateType] || force)
            {
                m_StateMachine.ChangeState(m_StateDic[stateType]);
            }
        }
    }

    protected Dictionary<BattleCardStateType, IState<BattleCardItem>> m_StateDic =
        new Dictionary<BattleCardStateType, IState<BattleCardItem>>();

    /// <summary>
    /// The machine is created once per item, while the dictionary is cleared and refilled with new
    /// state instances on every call.
    /// </summary>
    private void _InitStateDic()
    {
        if (m_StateMachine == null)
        {
            m_StateMachine = new StateMachine<BattleCardItem>(this);
        }

        m_StateDic.Clear();
        m_StateDic.Add(BattleCardStateType.DrawCard, new BattleCardDrawCardState());
        m_StateDic.Add(BattleCardStateType.GiveCard, new BattleCardGiveCardState());
        m_StateDic.Add(BattleCardStateType.Appear, new BattleCardAppearState());
        m_StateDic.Add(BattleCardStateType.Idle, new BattleCardIdleState());
        m_StateDic.Add(BattleCardStateType.Watch, new BattleCardWatchState());
        m_StateDic.Add(BattleCardStateType.Drag, new BattleCardDragState());
        m_StateDic.Add(BattleCardStateType.Die, new BattleCardDieState());
        m_StateDic.Add(BattleCardStateType.DropCard, new BattleCardDropCardState());
        m_StateDic.Add(BattleCardStateType.Assign, new BattleCardAssignState());
        m_StateDic.Add(BattleCardStateType.PreBattle, new BattleCardPreBattleState());
    }

    /// <summary>
    /// The default is recorded even when no state exists for it, in which case no state is entered.
    /// </summary>
    protected virtual void _SetDefaultState(BattleCardStateType defaultState)
    {
        _defaultState = defaultState;
        if (m_StateDic.ContainsKey(defaultState))
        {
            ChangeState(m_StateDic[defaultState]);
        }
    }

    /// <summary>
    /// Only a card in the watch state is handed to the manager as the dragged card.
    /// </summary>
    public void OnPointerEnterToDrag()
    {
        if ((this.m_StateMachine.CurrentState as BattleCardStateBase).StateType == BattleCardStateType.Watch)
        {
            _manager.ChangeToDrag(this);
        }
    }
    public virtual void Drag_Start()
    {
        if (OneCardItem.Data.card.type == 1)
        {
        }

        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnCardDragStart();
    }

    /// <summary>
    /// 当拖动结束
    /// </summary>
    public virtual void Drag_End()
    {
        Singleton<BattleManager>.Instance.SceneOperateControl.ChangeMySceneOperateState(SceneOperateStateType.None);
        
        if (OneCardItem.GetReallyCost() >
            (long) Singleton<ProxyBattle>.Instance.BattleUIDatas[
                Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].CurCost)
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Vox,"Voice_falibuzu");
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.NoCommand);
            DragToBack();
            Singleton<ProxyBattle>.Instance.OperatingCardsPanel = false;
            return;
        }

        // Off-turn, the panel flag is cleared but the card's state and the helper are left
        // unchanged.
        if (!Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            Singleton<ProxyBattle>.Instance.OperatingCardsPanel = false;
            return;
        }

        HandleDragEnd();
        Singleton<ProxyBattle>.Instance.OperatingCardsPanel = false;

        #region 操作辅助相关

        // Reached only when the drag was handled, not on the two early returns above.
        Singleton<BattleManager>.Instance.BattleMode.RecommendedOperateHelper.OnCardDragEnd();

        #endregion
    }

    /// <summary>
    /// Type 1 reads MayBeObj from the current state, so it expects the machine to be in
    /// BattleCardDragState. If OnBeforeSummon refuses, only the panel uncurls and the card keeps
    /// its state; if it accepts, the card moves to Assign.
    /// </summary>
    public void HandleDragEnd()
    {
        if (OneCardItem.Data.card.type == 1) // 召唤
        {
            _canChooses.Clear();

            var obj = (m_StateMachine.CurrentState as BattleCardDragState).MayBeObj;
            if (obj != null)
            {
                Singleton<BattleManager>.Instance.SceneOperateControl.SetWillSelectObj(
                    Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id, obj);
                if (!Singleton<BattleManager>.Instance.BattleMode.SkillOperateControl.OnBeforeSummon(OneCardItem.Data,
                        _index, obj))
                {
                    Manager.CurlUp = false;
                }
                else
                {
                    ChangeState(BattleCardStateType.Assign);
                }
            }
            else
            {
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip_2, TextUtil.NoPosition);
                Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.Vox,"Voice_wufazhaohuan");
                Singleton<BattleManager>.Instance.SceneOperateControl.ResetBattleField();
                TooltipUI.Instance.CloseLoopTooltip();
                ChangeState(BattleCardStateType.Idle);
            }
        }
        else if (OneCardItem.Data.card.type == 2) // 锦囊
        {
            _canChooses.Clear();

            // 取卡牌技能配置
            List<int> skillIds = CardUtil.GetSkillIds(OneCardItem.Data.card, OneCardItem.Data.Lv);
            _skill = null;
            if (skillIds.Count > 0) //战策
            {
                // Only the last id in the list is kept in _skill. If the list is empty, _skill
                // stays null and the card is returned to the hand.
                for (int i = 0; i < skillIds.Count; i++)
                {
                    _skill = SkillConfig.FindskillById(skillIds[i], false);
                }
            }

            _noNeedChoose = false;
            if (_skill == null)
            {
                DragToBack();
                return;
            }

            // A choose value of 0 marks a skill that needs no target, which is recorded for the
            // pre-battle snapshot.
            if (_skill.choose == 0)
            {
                _noNeedChoose = true;
            }

            // Both branches enter the pre-battle state; the flag only decides whether the skill
            // card is broadcast for display.
            if (_noNeedChoose) // 不需要选择目标直接触发战策
            {
                // 改成直接进入战策起手式 并且 广播需要显示战策卡牌
                ChangeToPreBattleState(false);
            }
            else
            {
                // 改成直接进入战策起手式 并且 广播需要显示战策卡牌
                ChangeToPreBattleState(true);
            }

            // The skill control receives OnUseStrategyCallback, and its return value does not
            // change what happens here.
            if (Singleton<BattleManager>.Instance.BattleMode.SkillOperateControl.UseSkill(
                this.OneCardItem.Data.card.id, _skill.id, OneCardItem.Data.Lv,
                OnUseStrategyCallback, false, false))
            {
                // 先由原来的回调中发起请求 施放战策
            }
        }
    }

    /// <summary>
    /// On success, sends the use request built from the stored pre-battle snapshot and then clears
    /// it, so each snapshot is sent at most once. Failure does nothing.
    /// </summary>
    private void OnUseStrategyCallback(bool success, IPoolObject obj)
    {
        if (success)
        {
            if (Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue != null) // 防止断线重连这个数据被清除 出错
            {
                if (!Singleton<ProxyBattle>.Instance.MSG_ACTION_USE_REQ(
                    Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.Card.GetReallyCost(), 
                    Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.Index,
                    Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.Skill,
                    null, Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.noNeedChoose))
                {
                }

                Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue = null;
            }
        }
        else
        {
        }
    }

    /// <summary>
    /// Turns the chosen target into a grid index: a character's current index, a scene grid's
    /// index, or (0,0) for anything else. The index is then sent with the summon request.
    /// </summary>
    private void OnBeforeSummonCallback(bool success, IPoolObject obj)
    {
        if (!success)
        {
            return;
        }

        var position = Vector2Int.zero;
        var cb = obj as CharacterBase;
        if (cb != null)
        {
            position = cb.CharacterMoveBase.CurIndex;
        }
        else
        {
            var sc = obj as SceneGrid;
            if (sc != null)
            {
                position = sc.GridIndex;
            }
        }

        Singleton<ProxyBattle>.Instance.MSG_ACTION_CALL_REQ(OneCardItem.GetReallyCost(), Index, position);
    }

    /// <summary>
    /// The state changes before the broadcast, so PreBattleFailed finds the card in PreBattleState
    /// afterwards.
    /// </summary>
    public void ChangeToPreBattleState(bool needShowUseCard)
    {
        // 进入战策起手式
        ChangeState(BattleCardStateType.PreBattle);
        
        BroadcastShowPreBattleCard(needShowUseCard);
    }

    /// <summary>
    /// Does nothing unless the card is in the pre-battle state, so a stale or repeated failure
    /// leaves other states untouched.
    /// </summary>
    public void PreBattleFailed() // 预发战设置失败
    {
        if (!(this.m_StateMachine.CurrentState is BattleCardPreBattleState))
        {
            return;
        }

        ChangeState(BattleCardStateType.Idle);
        Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue = null;
        Messenger.Broadcast(MSG_UI.BATTLE_CARD_BATTLE_FAILED.ToString(),
            (int) Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
    }

    /// <summary>
    /// Resets the battlefield, closes the looping tooltip, returns the card to Idle and broadcasts
    /// the failure for the local player.
    /// </summary>
    public void DragToBack() // 拖动没有成功 拉回
    {
        Singleton<BattleManager>.Instance.SceneOperateControl.ResetBattleField();
        TooltipUI.Instance.CloseLoopTooltip();
        ChangeState(BattleCardStateType.Idle);
        Messenger.Broadcast(MSG_UI.BATTLE_CARD_BATTLE_FAILED.ToString(),
            (int) Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);

        Manager.CurlUp = false; // 启用 拉回会刷新卡牌的位置显示
    }

    /// <summary>
    /// Replaces the ProxyBattle snapshot with this card's data, index, _skill and _noNeedChoose.
    /// HandleDragEnd must have set those two fields beforehand.
    /// </summary>
    public void BroadcastShowPreBattleCard(bool needShowUseCard) // 广播显示战策 以便显示摄像机等 needShowUseCard 是否需要显示战策的技能名字文本起手式
    {
        Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue = new BattleCardTotalData();
        Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.Card = OneCardItem.Data;
        Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.Index = Index;
        Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.Skill = _skill;
        Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.PoolObj = null;
        Singleton<ProxyBattle>.Instance.PreBattleCardTotalValue.noNeedChoose = _noNeedChoose;

        if (needShowUseCard)
        {
            Messenger.Broadcast(MSG_UI.SHOW_BATTLE_CARD_TO_PREBATTLE.ToString(),
                Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id, OneCardItem.Data.card.id,
                OneCardItem.Data.Lv);
        }
    }

    public virtual void CardOnDragEnd()
    {
    }

    public virtual void CardOnDragExit()
    {
    }

    // 是否可操作
    public bool CanUseCard()
    {
        // 不是自己回合 不能使用
        if (!Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            return false;
        }

        if (m_StateMachine.CurrentState == null)
        {
            return false;
        }

        if (!BattleUtil.CanUseBattleCard(BattleCard))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The Appear state returns Yellow even off-turn. Otherwise an unusable card returns None. A
    /// usable card is Yellow when any non-zero skill has special_trigger_sign 1 and the opponent's
    /// summoner was hurt this round, and Green otherwise.
    /// </summary>
    public BattleCardColorState GetColor()
    {
        if (m_StateMachine.CurrentState is BattleCardAppearState)
        {
            return BattleCardColorState.Yellow;
        }
        
        // 不是自己回合 不能使用
        if (!Singleton<BattleManager>.Instance.BattleMode.IsSelfRound)
        {
            return BattleCardColorState.None;
        }

        if (!CanUseCard())
        {
            return BattleCardColorState.None;
        }

        bool canYellow = false;

        List<int> skillIds = CardUtil.GetSkillIds(OneCardItem.Data.card, OneCardItem.Data.Lv);
        // A null list or an id of 0 adds nothing; the first matching skill ends the search.
        if (skillIds != null)
        {
            for (int i = 0; i < skillIds.Count; i++)
            {
                if (skillIds[i] != 0)
                {
                    SkillConfig.skill skillData = SkillConfig.FindskillById(skillIds[i],false);
                    // 必须条件1：此回合敌方召唤师收到过克制伤害
                    if (skillData != null && skillData.special_trigger_sign == 1)
                    {
                        if (Singleton<BattleManager>.Instance.BattleMode.OppoSummonerHurtInMyRound)
                        {
                            canYellow = true;
                            break;
                        }
                    }
                }
            }
        }

        if (canYellow)
        {
            return BattleCardColorState.Yellow;
        }
        else
        {
            return BattleCardColorState.Green;
        }
    }

    /// <summary>
    /// Always refreshes the card tint first. If the display is disabled or the colour is None, the
    /// effect returns to its pool and its cache is dropped. Otherwise the effect is created once
    /// and recoloured.
    /// </summary>
    public void UpdateCanUseCardFxDisplay()
    {
        _setColor();
        if (!_canUseCardFxActive)
        {
            if (_canUseCardFx != null)
            {
                _canUseCardFx.Pool.UnSpawn(_canUseCardFx);
                _canUseCardFx = null;
                _fxUIDepth = null;
            }
            
            return;
        }

        BattleCardColorState color = GetColor();
        if (color == BattleCardColorState.None)
        {
            if (_canUseCardFx != null)
            {
                _canUseCardFx.Pool.UnSpawn(_canUseCardFx);
                _canUseCardFx = null;
                _fxUIDepth = null;
            }

            return;
        }

        if (_canUseCardFx == null)
        {
            FxUtilData fxUtilData = new FxUtilData();
            fxUtilData.FxType = FxType.Normal;
            fxUtilData.ParentTrans = OneCardItem.transform;
            fxUtilData.space = Space.Self;
            _canUseCardFx = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCardKuang, fxUtilData) as
                FxBase;
            // Placed first among the card view's children and given zero rotation relative to the
            // card.
            _canUseCardFx.transform.SetAsFirstSibling();
            _canUseCardFx.transform.localEulerAngles = Vector3.zero;
        }

        ChangeColorForPsScript fxColor = _canUseCardFx.GetComponent<ChangeColorForPsScript>();
        // A card whose default state is Appear always shows Green here, even when GetColor
        // returned Yellow.
        if (_defaultState == BattleCardStateType.Appear)
        {
            fxColor.ChangeColor(BattleCardColorState.Green);
        }
        else
        {
            fxColor.ChangeColor(color);
        }

        SetFxUIDepth();
    }

    // 改变卡牌鼠标悬浮颜色和文本
    private void _setColor()
    {
        if (Singleton<BattleManager>.Instance.BattleMode.IsSelfRound) // 是自己回合时
        {
            if (CanUseCard())
            {
                OneCardItem.SetColor(Color.white, false,
                    GameConfig.Instance.BattleCardShowParam.CardCannotUseDuration);
                OneCardItem.RefreshCardQualityFx();
            }
            else
            {
                OneCardItem.SetColor(GameConfig.Instance.BattleCardShowParam.CardCannotUseColor,
                    !GameConfig.Instance.BattleCardShowParam.CardCannotUseFontNotify,
                    GameConfig.Instance.BattleCardShowParam.CardCannotUseDuration);
                OneCardItem.HideCardQualityFx();
            }
        }
        else
        {
            OneCardItem.SetColor(Color.white, false, GameConfig.Instance.BattleCardShowParam.CardCannotUseDuration);
            OneCardItem.RefreshCardQualityFx();
        }
    }

    /// <summary>
    /// Stores the flag and applies it at once through a full display update.
    /// </summary>
    public void SetCanUseCardFxActive(bool canShow)
    {
        _canUseCardFxActive = canShow;
        UpdateCanUseCardFxDisplay();
    }

    /// <summary>
    /// Finds or adds a UIDepth on the effect once and caches it. The cache is dropped whenever the
    /// effect is released, so a new effect gets its own component.
    /// </summary>
    private void SetFxUIDepth()
    {
        if (_canUseCardFx == null)
        {
            return;
        }

        if (_fxUIDepth == null)
        {
            _fxUIDepth = _canUseCardFx.GetComponent<UIDepth>();
        }

        if (_fxUIDepth == null)
        {
            _fxUIDepth = _canUseCardFx.gameObject.AddComponent<UIDepth>();
            _fxUIDepth.isUI = false;
        }

        _fxUIDepth.Do();
    }

    Action _flipHalfCallback;
    Action _flipOverCallback; //卡牌翻起之后的回调

    /// <summary>
    /// Rotates RootTrans to zero over twice the half time and shrinks X to 0 over one half time,
    /// both after FlipCardDelay. With a half time of 0.2, rotation takes 0.4s, and the face swap
    /// happens at the 0.2s mark. DOKill stops earlier tweens, and the new callbacks replace any
    /// pending ones, which are then never called.
    /// </summary>
    public void FlipCard(Vector3 initEulerAngle, bool showBack, Action halfCallback, Action overCallback)
    {
        _flipHalfCallback = halfCallback;
        _flipOverCallback = overCallback;
        RootTrans.transform.localEulerAngles = initEulerAngle;
        // 一开始把卡背正面面对自己再翻转
        CardBack.gameObject.SetActive(showBack);
        OneCardItem.gameObject.SetActive(!showBack);

        RootTrans.transform.DOKill();
        RootTrans.transform.DOLocalRotate(Vector3.zero, BattleUtil.FlipCardTimeHalf * 2, RotateMode.Fast).SetDelay(BattleUtil.FlipCardDelay).SetEase(Ease.Linear);
        RootTrans.transform.DOScaleX(0, BattleUtil.FlipCardTimeHalf).OnComplete(_flipCard2).SetDelay(BattleUtil.FlipCardDelay).SetEase(Ease.InQuad);
    }

    /// <summary>
    /// Runs when the card is edge-on: calls the half callback once, shows the face, hides the back,
    /// then restores X scale with no delay.
    /// </summary>
    private void _flipCard2()
    {
        if (_flipHalfCallback != null)
        {
            _flipHalfCallback();
            _flipHalfCallback = null;
        }

        CardBack.gameObject.SetActive(false);
        OneCardItem.gameObject.SetActive(true);
        
        RootTrans.transform.DOScaleX(1, BattleUtil.FlipCardTimeHalf).OnComplete(_flipCard3).SetEase(Ease.OutQuad);
    }

    /// <summary>
    /// Calls the completion callback at most once and clears it.
    /// </summary>
    private void _flipCard3()
    {
        if (_flipOverCallback != null)
        {
            _flipOverCallback();
            _flipOverCallback = null;
        }
    }

    #region 监听卷起状态变化

    private bool _tempBool;
    private bool _curlUp;
    private float _TempFloat;
    private float _v;

    /// <summary>
    /// The change handler runs only when the value actually changes.
    /// </summary>
    public bool CurlUp
    {
        get { return _curlUp; }
        set
        {
            _tempBool = false;
            if (_curlUp != value)
            {
                _tempBool = true;
            }

            _curlUp = value;
            if (_tempBool)
            {
                _onChangeCurlUp(_curlUp);
            }
        }
    }

    /// <summary>
    /// Stops every tween on the card view and stores the panel's curl time.
    /// </summary>
    private void _onChangeCurlUp(bool curlUp)
    {
        OneCardItem.transform.DOKill();
        _TempFloat = Manager.CurlUpTime;
    }

    #endregion

    /// <summary>
    /// Forwarded only while the card is in the draw state.
    /// </summary>
    public void OnDrawEnd()
    {
        var currentState = this.m_StateMachine.CurrentState as BattleCardDrawCardState;
        if (currentState != null)
        {
            currentState.OnDrawEnd();
        }
    }

    public bool YueQianCard
    {
        get { return _yueQianCard; }
    }

    /// <summary>
    /// Both pulse methods only act on a change of _yueQianCard, so repeated calls are harmless.
    /// </summary>
    public void OnCancleYueQian()
    {
        if (!_yueQianCard)
        {
            return;
        }
        RENMERIODebuger.LogError("取消跃迁体现");
        OneCardItem.StopLoopAlpha();
        _yueQianCard = false;
    }

    public void OnYueQian()
    {
        if (_yueQianCard)
        {
            return;
        }
        
        OneCardItem.ShowLoopAlpha(0.7f, 0.4f);
        _yueQianCard = true;
    }

    public GameObject PropertyRoot;
    public TextMeshProUGUI hp;
    public TextMeshProUGUI atk;
    public Image Job;
    public Vector3 PropertyLocalPos;
    private string atlasName = "Atlas_CardBoard";
    /// <summary>
    /// Summon cards (type 1) show hp and atk and pick the job icon by kind; kind 3 gives the sprite
    /// name "icon_occ_3". Strategy cards (type 2) hide both stats, and other types leave the panel
    /// unchanged.
    /// </summary>
    private void _updatePropertyDisplay()
    {
        if (_cardData.card.type == 1) // 召唤生物
        {
            hp.text = _cardData.Hp.ToString();
            atk.text = _cardData.Atk.ToString();
            atk.transform.parent.gameObject.SetActive(true);
            hp.transform.parent.gameObject.SetActive(true);
            Job.sprite = NorlaLix.UIPathDefines.GetSpriteByPath(atlasName,
                string.Format("icon_occ_{0}", _cardData.card.kind));
        }
        else if (_cardData.card.type == 2) // 战策卡
        {
            atk.transform.parent.gameObject.SetActive(false);
            hp.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The panel is reparented under the card view only once, then placed at PropertyLocalPos with
    /// a scale of 1.15.
    /// </summary>
    public void SetPropertyDisplay(bool active)
    {
        PropertyRoot.SetActive(active);
        if (active && PropertyRoot.transform.parent != OneCardItem.transform)
        {
            PropertyRoot.transform.parent = OneCardItem.transform;
            PropertyRoot.transform.localPosition = PropertyLocalPos;
            PropertyRoot.transform.localScale = new Vector3(1.15f,1.15f,1.15f);
        }
    }

    private List<BoxCollider> _boxColliders = new List<BoxCollider>();

    /// <summary>
    /// Refilled on every SetData from this object's collider and the card view's collider, skipping
    /// any that are missing.
    /// </summary>
    private void _getBoxCollider()
    {
        _boxColliders.Clear();
        
        // 触发射线的碰撞盒在自身上
        var bc1 = this.GetComponent<BoxCollider>();
        if (bc1 != null)
        {
            _boxColliders.Add(bc1);
        }
        
        var bc2 = OneCardItem.GetComponent<BoxCollider>();
        if (bc2 != null)
        {
            _boxColliders.Add(bc2);
        }
    }

    public void SetBoxColliderEnable(bool enable)
    {
        for (int i = 0; i < _boxColliders.Count; i++)
        {
            _boxColliders[i].enabled = enable;
        }
    }

    /// <summary>
    /// Maps the pool's name to the Unity object name.
    /// </summary>
    string IPoolObject.name
    {
        get { return base.name; }
        set { base.name = value; }
    }
}
