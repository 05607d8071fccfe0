/*
 * Opponent card shown while it travels from the deck into the hand. SetData binds the card data,
 * panel, pool, index and slot, builds a fresh set of state objects, loads the opponent's card back
 * once and recreates a hidden card face. Update drives the state machine each frame. The item
 * forwards flip, drop and use animation ends to the face object and to the current state. Buffs
 * live in a BuffControl made on first use and cleared when the item returns to its pool or is
 * destroyed.
 */
using DG.Tweening;
using System.Collections.Generic;
using MSG;
using UnityEngine;
using NorlaLix;


/// <summary>
/// 牌堆移动到手牌上的动画
/// </summary>
public class BattleOppoCardItem : MonoBehaviour, IPoolObject
{
    /// <summary>
    /// Maps the pool interface's name onto the Unity object name.
    /// </summary>
    string IPoolObject.name { get => base.name; set => base.name = value; }
    public POOLOBJ_TYPE PoolType { get; set; }

    public BattleCard BattleCard;

    public Transform TransRoot;
    private BuffControl _buffCtrl;
    /// <summary>
    /// Created and initialised with this item on first access, so OnUnSpawn and OnDestroy always
    /// have a control to clear.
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

    private PoolBase _pool;
    public PoolBase Pool { get => _pool; }

    private uint _index;
    public uint Index { get => _index; }

    private int _cardPos;
    /// <summary>
    /// Index into Manager.Poss; the Idle state uses it to find the card's hand slot.
    /// </summary>
    public int CardPos { get => _cardPos; set => _cardPos = value; }

    public Card cardValue;

    private BattleOppoCardsPanel _manager;
    public BattleOppoCardsPanel Manager { get => _manager; }

    private GameObject _cardBackObj;
    public GameObject CardBackObj { get => _cardBackObj; }

    private OneCardItem _oneCardItem;


    public StateMachine<BattleOppoCardItem> m_StateMachine;

    /// <summary>
    /// Refilled on every SetData; ChangeState by type looks states up here, so the key must be
    /// present.
    /// </summary>
    protected Dictionary<BattleOppoCardStateType, IState<BattleOppoCardItem>> m_StateDic = new Dictionary<BattleOppoCardStateType, IState<BattleOppoCardItem>>();

    public void SetData(BattleCard battleCard, Card cardData, uint index, int cardPos, System.Action callback, BattleOppoCardsPanel manager,
        PoolBase pool = null, bool appear = false)
    {
        BattleCard = battleCard;
        _manager = manager;
        cardValue = cardData;
        _pool = pool;
        _index = index;
        _cardPos = cardPos;

        // New state instances each time, so callbacks or flags left on the previous instances are
        // dropped.
        _InitStateDic();
        // Only with appear set does the card enter a state here; otherwise Update does nothing
        // until a caller uses ChangeState.
        if (appear)
        {
            _SetDefaultState();
        }

        PlayerVSData vs = null;
        // Takes the first battle side whose player is not the local player; its card_back chooses
        // the back prefab.
        foreach(var side in Singleton<ProxyRoom>.Instance.NotifyStartBattleMsg.sides)
        {
            var p = Singleton<ProxyRoom>.Instance.GetPlayerData(side.player_id);
            if (p.player_id != Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
            {
                vs = side;
                break;
            }
        }
        int backId = (int)vs.card_back;
        // 兼容花活动时，用初始化的CardBack
        if (backId == 0)
        {
            // Falls back to the first key the card back config dictionary enumerates.
            foreach (var cb in CardBackConfig.GetDict())
            {
                backId = cb.Key;
                break;
            }
        }

        // The back is loaded once per item and kept across pool reuse; if the chosen id has no
        // config entry, the first configured one is used.
        if (_cardBackObj == null)
        {
            var cardbackdata = CardBackConfig.FindcardbackById(backId);
            if (cardbackdata == null)
            {
                foreach (var cb in CardBackConfig.GetDict())
                {
                    backId = cb.Key;
                    break;
                }
                cardbackdata = CardBackConfig.FindcardbackById(backId);
            }
            // Prefab path is the item folder plus the config's draw field; the instance is then
            // parented here with an identity local transform.
            _cardBackObj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/" + cardbackdata.draw);
            _cardBackObj = GameObject.Instantiate(_cardBackObj);
            if (_cardBackObj != null)
            {
                _cardBackObj.transform.SetParent(transform);
                _cardBackObj.transform.localScale = new Vector3(1f, 1f, 1);
                _cardBackObj.transform.localPosition = Vector3.zero;
                _cardBackObj.transform.localEulerAngles = Vector3.zero;
            }
        }
        if (_cardBackObj != null)
        {
            _cardBackObj.gameObject.SetActive(true);
        }

        // The face is rebuilt on every SetData because _createOneCardItem reads cardValue only
        // when it creates the object; it starts hidden until OnFlipItem.
        if (_oneCardItem != null)
        {
            Destroy(_oneCardItem.gameObject);
            _oneCardItem = null;
        }

        _createOneCardItem();
        if (_oneCardItem != null)
        {
            _oneCardItem.gameObject.SetActive(false);
        }
    }

    void _createOneCardItem()
    {
        if (_oneCardItem == null)
        {
            var obj = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/Item/OneCardItem");
            _oneCardItem = GameObject.Instantiate(obj).GetComponent<OneCardItem>();
            _oneCardItem.SetBgRaycastTargetEnable(false);
            // Parented under TransRoot, so the face follows that node rather than the item root.
            _oneCardItem.transform.SetParent(TransRoot);
            _oneCardItem.transform.localScale = new Vector3(1f, 1f, 1);
            _oneCardItem.SetData(cardValue);
        }
    }

    public void ShowOneCardItem()
    {
        if (_oneCardItem != null)
        {
            _oneCardItem.gameObject.SetActive(true);
            _oneCardItem.transform.localPosition = Vector3.zero;
            _oneCardItem.transform.localEulerAngles = Vector3.zero;
            _oneCardItem.transform.localScale = Vector3.one;
        }
    }

    public void OnSpawn()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns child effects to their own pools, including inactive ones since
    /// GetComponentsInChildren is called with true, then clears buffs.
    /// </summary>
    public void OnUnSpawn()
    {
        gameObject.SetActive(false);

        // 特效 取消缓存
        var fxs = transform.GetComponentsInChildren<FxBase>(true);
        if (fxs != null)
        {
            for (int i = 0; i < fxs.Length; i++)
            {
                if (fxs[i].Pool != null)
                {
                    fxs[i].Pool.UnSpawn(fxs[i]);
                }
            }
        }

        BuffCtrl.RemoveAllBuffs();
    }

    /// <summary>
    /// Returns the item to its pool, if it has one, and clears buffs when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        if (_pool != null)
        {
            _pool.UnSpawn(this);
        }
        BuffCtrl.RemoveAllBuffs();
    }

    /// <summary>
    /// Opponent cards ignore input: the input hooks below are empty and this reports false.
    /// </summary>
    public bool OnClick(bool reallyClick = true, uint playerId = 0)
    {
        return false;
    }

    /// <summary>
    /// 触摸会执行
    /// </summary>
    public void OnTouch(uint playerId)
    {

    }

    /// <summary>
    /// 点击会执行
    /// </summary>
    public void OnClick(uint playerId)
    {

    }

    /// <summary>
    /// 长按会执行
    /// </summary>
    public void OnHold(uint playerId)
    {

    }

    /// <summary>
    /// 清理销毁
    /// </summary>
    public void OnClear()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Ignored until SetData has created the state machine.
    /// </summary>
    public void ChangeState(IState<BattleOppoCardItem> newState)
    {
        if(this.m_StateMachine != null)
        {
            this.m_StateMachine.ChangeState(newState);
        }
    }

    /// <summary>
    /// By default it re-enters the target even when it is already current; with force false it
    /// skips that case. For example, ChangeState(Idle, false) while in Idle does nothing.
    /// </summary>
    public void ChangeState(BattleOppoCardStateType stateType, bool force = true)
    {
        if(this.m_StateMachine != null)
        {
            if(this.m_StateMachine.CurrentState != this.m_StateDic[stateType] || force == true)
            {
                this.m_StateMachine.ChangeState(this.m_StateDic[stateType]);
            }
        }
    }

    private void _InitStateDic()
    {
        if(this.m_StateMachine == null)
        {
            this.m_StateMachine = new StateMachine<BattleOppoCardItem>(this);
        }

        this.m_StateDic.Clear();
        this.m_StateDic.Add(BattleOppoCardStateType.DrawCard, new BattleOppoCardDrawCardState());
        this.m_StateDic.Add(BattleOppoCardStateType.Appear, new BattleOppoCardAppearState());
        this.m_StateDic.Add(BattleOppoCardStateType.Idle, new BattleOppoCardIdleState());
        this.m_StateDic.Add(BattleOppoCardStateType.Die, new BattleOppoCardDieState());
        this.m_StateDic.Add(BattleOppoCardStateType.DropCard, new BattleOppoCardDropCardState());
        this.m_StateDic.Add(BattleOppoCardStateType.Assign, new BattleOppoCardAssignState());
        this.m_StateDic.Add(BattleOppoCardStateType.Use, new BattleOppoCardUseState());
    }

    /// <summary>
    /// Appear hands over to Idle at once, so the card starts sliding into its slot.
    /// </summary>
    protected virtual void _SetDefaultState()
    {
        this.ChangeState(this.m_StateDic[BattleOppoCardStateType.Appear]);
    }

    /// <summary>
    /// The state update runs only after SetData and once a state is current; the state base then
    /// calls OnExecute.
    /// </summary>
    void Update()
    {
        if(this.m_StateMachine == null)
        {
            return;
        }

        if (this.m_StateMachine != null && this.m_StateMachine.CurrentState != null)
        {
            this.m_StateMachine.OnUpdate();
        }
    }

    /// <summary>
    /// Reveals the card: shows the face at an identity transform and hides the back.
    /// </summary>
    public void OnFlipItem()
    {
        this.ShowOneCardItem();

        if(this._cardBackObj != null)
        {
            this._cardBackObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the reveal effect under the panel with _onDropEnd as its end callback. It also tells
    /// the DrawCard state, if that is current, that the drop finished.
    /// </summary>
    public void OnDropAnimEnd()
    {
        this._oneCardItem.ShowBaoPai(_onDropEnd, this.Manager.transform);
        var state = this.m_StateMachine.CurrentState as BattleOppoCardDrawCardState;
        if (state != null)
        {
            state.OnDropAnimEnd();
        }
    }

    void _onDropEnd()
    {
        // Acts only if the DropCard state is current when the effect ends; otherwise nothing
        // happens.
        var state = this.m_StateMachine.CurrentState as BattleOppoCardDropCardState;
        if(state != null)
        {
            state.OnDropEnd();
        }
    }

    public void HideCardQualityFx()
    {
        if (this._oneCardItem != null)
        {
            this._oneCardItem.HideCardQualityFx();
        }
    }

    /// <summary>
    /// Plays the use effect under the panel, scaled to 0.79, and passes callback through to
    /// ShowDisappear.
    /// </summary>
    public void OnUseAnimEnd(System.Action callback)
    {
        var fx = this._oneCardItem.ShowDisappear(callback, this.Manager.transform, FxUtil.FxUseBattleCardPa, 0);
        fx.transform.localScale = new Vector3(0.79f, 0.79f, 0.79f);
    }
}
