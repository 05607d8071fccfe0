/*
 * Grid tile that shows a scene effect over itself and tints it by which side's character stands on
 * it. Each SetData builds the extra object and a fresh effect. Character move-end and
 * imminent-death messages re-check the occupant and update the effect. A drag-card effect message
 * replays the effect's on/off child, but only while the tile is occupied. At round end the tile
 * whose character belongs to the ending player gives that character a card and holds a global lock
 * for 0.3 seconds.
 */
using UnityEngine;

public class SceneGridCard : SceneGrid
{
    private FxBase _fxCard_Scene;
    private SetMaterialValueLogic _fxCardValue;
    private FxOnOffFlag _fxCardOnOffFlag;

    /// <summary>
    /// True while HandleZhanLingCard last ran with an occupant; HandleCardAddDisplay uses it to
    /// decide whether to replay the effect.
    /// </summary>
    private bool _zhanLingCard;
    private uint _zhanLingCardGroupId;
    /// <summary>
    /// Timer handle from the latest round-end lock release; 0 is treated as no timer by OnDestroy.
    /// </summary>
    private int _index;

    public SceneGridCard()
    {

    }

    public override void Init(BattleGridConfig.battlegrid data, BattleSceneConfig.battlescene sceneData)
    {
        base.Init(data, sceneData);
    }

    public override void SetData()
    {
        base.SetData();
        CreateOtherObj();
        InitZhanLingCard();
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString(), OnUpdateDisplay);
        Messenger.AddListener(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString(), OnUpdateDisplay);
        Messenger.AddListener(MSG_UI.MSG_UI_ON_EFFECT_RESULT_DRAG_CARD.ToString(), HandleCardAddDisplay);
        Messenger.AddListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), OnBattleRoundEnd);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_CHARACTER_MOVE_END_TOTAL.ToString(), OnUpdateDisplay);
        Messenger.RemoveListener(MSG_BATTLE.MSG_BATTLE_HAVE_HERO_DIE_AT_SOON.ToString(), OnUpdateDisplay);
        Messenger.RemoveListener(MSG_UI.MSG_UI_ON_EFFECT_RESULT_DRAG_CARD.ToString(), HandleCardAddDisplay);
        Messenger.RemoveListener<uint>(MSG_BATTLE.ON_BATTLE_ROUND_END.ToString(), OnBattleRoundEnd);
    }

    private void OnUpdateDisplay()
    {
        if (GetDefaultCharacter() != null)
        {
            // GetDefaultCharacter is called again here rather than cached, so this passes the
            // group of the same occupant that was just checked for null.
            HandleZhanLingCard(true, GetDefaultCharacter().CharacterUtilData.GroupId);
        }
        else
        {
            HandleZhanLingCard(false);
        }
    }

    private void InitZhanLingCard()
    {
        // Hands any earlier effect back to its own pool first, so calling SetData again does not
        // leave an orphaned effect on the tile.
        if (_fxCard_Scene != null)
        {
            _fxCard_Scene.Pool.UnSpawn(_fxCard_Scene);
            _fxCard_Scene = null;
        }

        FxUtilData data = new FxUtilData();
        data.FxType = FxType.Normal;
        data.ParentTrans = this.transform;
        data.Pos = new Vector3(0, Height, 0);
        data.space = Space.Self;
        _fxCard_Scene = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxCard_Scene, data) as FxBase;
        // Takes the first matching component even on inactive children; indexing [0] throws if the
        // effect prefab has none.
        _fxCardValue = _fxCard_Scene.GetComponentsInChildren<SetMaterialValueLogic>(true)[0];
        _fxCardValue.SetMaterialFloatValue("_N_mask", -99);
        _fxCardOnOffFlag = _fxCard_Scene.GetComponentsInChildren<FxOnOffFlag>(true)[0];

        _zhanLingCard = false;
    }

    public void HandleZhanLingCard(bool zhanLing, uint groupId = 0)
    {
        _zhanLingCard = zhanLing;
        if (zhanLing)
        {
            _zhanLingCardGroupId = groupId;
            // Self colour when the occupant's group equals the local player's camp_id, opponent
            // colour otherwise.
            _fxCardValue.SetMaterialColorValue("_TintColor", groupId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id ? BattleUtil.BattleFxSelfColor : BattleUtil.BattleFxOppoColor);
            // Same mask call as the empty branch except the third argument: 1 when occupied, 0
            // when empty.
            _fxCardValue.SetMaterialFloatValue("_N_mask", -99, 1, 1);
        }
        else
        {
            _fxCardValue.SetMaterialFloatValue("_N_mask", -99, 0, 1);
        }
    }

    public void HandleCardAddDisplay()
    {
        if (_zhanLingCard)
        {
            // Turning the object off and back on makes Unity run its components' disable and
            // enable handling, which replays the effect.
            _fxCardOnOffFlag.gameObject.SetActive(false);
            _fxCardOnOffFlag.gameObject.SetActive(true);
        }
    }

    private void OnBattleRoundEnd(uint playerId)
    {
        // Only the tile whose default character belongs to the player ending the round reacts;
        // every other tile returns here.
        if (GetDefaultCharacter() == null) return;
        if (GetDefaultCharacter().CharacterUtilData.PlayerId != playerId) return;

        // The lock is raised before the card is added and released by the timer 0.3 seconds later.
        // A later round end overwrites _index, so only the newest timer can be stopped in
        // OnDestroy.
        Singleton<BattleManager>.Instance.Lock_GridAddCard = true;
        GetDefaultCharacter().OnCharacterAddCard();
        _index = TimerManager.Instance.Excute(0.3f, () =>
        {
            Singleton<BattleManager>.Instance.Lock_GridAddCard = false;
        });
    }

    public override void OnUnSpawn1()
    {
        base.OnUnSpawn1();
        // Drops the reference so the next InitZhanLingCard starts fresh instead of returning this
        // effect to a pool.
        _fxCard_Scene = null;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if(_index != 0)
        {
            TimerManager.Instance.Stop(_index);
        }
    }
}
