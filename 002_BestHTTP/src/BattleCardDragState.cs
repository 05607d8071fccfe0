/*
 * Drives a card while the player drags it. On entry the card is scaled up, snapped above the
 * pointer, and a drag-enter message is sent. Each update then tilts it with mouse motion and keeps
 * it under the pointer. For hero cards, each update also highlights the nearest own spawn grid if
 * the current cost can pay for the card. The nearest grid is kept in MayBeObj, and releasing the
 * button calls the owner's drag-end routine. Exit lets the owner clean up and sends a drag-exit
 * message with the same card id.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


//卡牌拖拽状态
public class BattleCardDragState : BattleCardStateBase
{
    private bool _toDrag;
    /// <summary>
    /// Nearest spawn grid from the last hero-card scan; reset to null on each entry.
    /// </summary>
    private IPoolObject _mayBeObj;

    public IPoolObject MayBeObj
    {
        get { return _mayBeObj; }
        set { _mayBeObj = value; }
    }

    public BattleCardDragState()
    {

    }
    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.Drag; }
    }

    /// <summary>
    /// World point under the pointer on the UI root plane; left unchanged when a projection fails.
    /// </summary>
    private Vector3 vT;
    private Vector3 _oldLocalEuler;
    private Vector3 _dragLocalEuler;
    private Vector3 vec;
    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);
        TimerManager.Instance.Stop(m_Owner.DestShowTimeIndex);
        m_Owner.OneCardItem.ShowSkillsDesc(false, true);
        _toDrag = false;
        m_Owner.OneCardItem.transform.DOKill();
        m_Owner.OneCardItem.transform.localScale = new Vector3(GameConfig.Instance.BattleCardOperateDisplayData.Drag_Scale, GameConfig.Instance.BattleCardOperateDisplayData.Drag_Scale, GameConfig.Instance.BattleCardOperateDisplayData.Drag_Scale);
        _mayBeObj = null;
        m_Owner.Drag_Start();
        // The inner card's rotation is zeroed, and the same zero becomes the starting tilt for the
        // drag display logic.
        _oldLocalEuler = m_Owner.OneCardItem.transform.localEulerAngles = Vector3.zero;
        // The card is moved only if the pointer projects onto the UI root rectangle; it then sits
        // above the pointer by the configured touch offset.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(UnitySingleton<UIRoot>.Instance.transform as RectTransform, Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.BattleMouseInputCtrl.MousePosition, UnitySingleton<UIRoot>.Instance.UICamera, out vT))
        {
            m_Owner.OneCardItem.transform.position = vT + new Vector3(0, GameConfig.Instance.BattleCardOperateDisplayData.Drag_TouchOffset, 0); ;
        }
        // Recorded after the move, so the stored height is the dragged position rather than the
        // hand position.
        m_Owner.OneCardOldPosY = m_Owner.OneCardItem.transform.localPosition.y;
        m_Owner.Manager.CurlUp = true;

        Messenger.Broadcast<int>(MSG_UI.MSG_UI_BATTLE_CARD_DRAG_ENTER.ToString(), m_Owner.BattleCard.Card.card.id);
    }

    private void _dragDisplayLogic()
    {
        float x = UnityEngine.Input.GetAxis("Mouse X");
        float z = UnityEngine.Input.GetAxis("Mouse Y");



        // The forward tilt follows the card's world x: with a tilt value of 23 and x of 5, the
        // angle is 23 / 115 * 5 = 1.
        _oldLocalEuler.x = (GameConfig.Instance.BattleCardOperateDisplayData.Drag_QingXieValue / 115f) * m_Owner.OneCardItem.transform.position.x;
        //拖拽中的旋转逻辑

        _dragLocalEuler = new Vector3(_oldLocalEuler.x + z * Time.deltaTime * GameConfig.Instance.BattleCardOperateDisplayData.Drag_ZongXiang_Speed, _oldLocalEuler.y + x * Time.deltaTime * GameConfig.Instance.BattleCardOperateDisplayData.Drag_HengXiang_Speed, (m_Owner.OneCardItem.transform.position.x * GameConfig.Instance.BattleCardOperateDisplayData.Drag_ShunShiZhenQingXieValue / 310f));

        // The target adds the mouse axis deltas, times frame time and speed, to the base tilt, and
        // takes its z roll from world x over 310. The y and x angles are clamped to plus or minus
        // their maxima; for example, y 40 with a max of 30 becomes 30.
        if (_dragLocalEuler.y > GameConfig.Instance.BattleCardOperateDisplayData.Drag_HengXiang_Max )
        {
            _dragLocalEuler.y = GameConfig.Instance.BattleCardOperateDisplayData.Drag_HengXiang_Max;
        }
        else if (_dragLocalEuler.y < -GameConfig.Instance.BattleCardOperateDisplayData.Drag_HengXiang_Max)
        {
            _dragLocalEuler.y = -GameConfig.Instance.BattleCardOperateDisplayData.Drag_HengXiang_Max;
        }

        if (_dragLocalEuler.x > GameConfig.Instance.BattleCardOperateDisplayData.Drag_ZongXiang_Max)
        {
            _dragLocalEuler.x = GameConfig.Instance.BattleCardOperateDisplayData.Drag_ZongXiang_Max;
        }
        else if (_dragLocalEuler.x < -GameConfig.Instance.BattleCardOperateDisplayData.Drag_ZongXiang_Max)
        {
            _dragLocalEuler.x = -GameConfig.Instance.BattleCardOperateDisplayData.Drag_ZongXiang_Max;
        }

        // A fresh rotate tween starts every frame while the button is held, each aiming at the
        // latest clamped angles.
        m_Owner.OneCardItem.transform.DORotate(_dragLocalEuler, GameConfig.Instance.BattleCardOperateDisplayData.Drag_FinishTime);
    }

    /// <summary>
    /// 状态执行回调
    /// </summary>
    protected override void OnExecute()
    {
        base.OnExecute();
        if (Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.BattleMouseInputCtrl.GetMouseButton)
        {
            _dragDisplayLogic();
        }
        // On release, the grid scan runs before the owner ends the drag, so MayBeObj matches the
        // release point.
        if (Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.BattleMouseInputCtrl.GetMouseButtonUp)
        {
            HandleHeroCardWhenDragging();
            m_Owner.Drag_End();
        }

        // This scan runs every update, so on the release frame it runs twice.
        HandleHeroCardWhenDragging();
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(UnitySingleton<UIRoot>.Instance.transform as RectTransform, Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.BattleMouseInputCtrl.MousePosition, UnitySingleton<UIRoot>.Instance.UICamera, out vT))
        {
            vec = new Vector3(vT.x, vT.y + GameConfig.Instance.BattleCardOperateDisplayData.Drag_TouchOffset, 0);
            m_Owner.OneCardItem.transform.position = vec;
        }
    }

    /// <summary>
    /// 退出状态的回调
    /// </summary>
    public override void OnExit()
    {
        base.OnExit();
        m_Owner.CardOnDragExit();
        Messenger.Broadcast<int>(MSG_UI.MSG_UI_BATTLE_CARD_DRAG_EXIT.ToString(), m_Owner.BattleCard.Card.card.id);
    }

    private Vector2 _tempVec2;
    private float _tempFloat;

    private float _temp2Float;
    /// <summary>
    /// 处理英雄卡逻辑
    /// </summary>
    private void HandleHeroCardWhenDragging()
    {
        // Only type 1 cards take part in grid targeting; for other cards MayBeObj stays null after
        // entry.
        if (m_Owner.OneCardItem.Data.card.type != 1)
        {
            return;
        }

        List<SceneGrid> sceneGrids = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetAllSpawnSceneGrid(Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
        SceneGrid mayBeSceneGrid = null;
        // Acts as infinity for the nearest search in screen pixels. With no spawn grids the result
        // stays null and both loops do nothing.
        _temp2Float = 99999;
        for (int i = 0; i < sceneGrids.Count; i++)
        {
            // Each grid is projected by the main camera and compared with the pointer on screen;
            // on a tie the earlier grid wins because the test is strict.
            _tempVec2 = Camera.main.WorldToScreenPoint(sceneGrids[i].transform.position);
            _tempFloat = Vector2.Distance(_tempVec2, Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.BattleMouseInputCtrl.MousePosition);
            if (_tempFloat < _temp2Float)
            {
                mayBeSceneGrid = sceneGrids[i];
                _temp2Float = _tempFloat;
            }
        }

        for (int i = 0; i < sceneGrids.Count; i++)
        {
            // Only the nearest grid becomes assignable, and only if the card's real cost is at
            // most the current cost. For example, a cost of 4 with 3 available leaves every grid
            // normal.
            if( mayBeSceneGrid == sceneGrids[i] && m_Owner.OneCardItem.GetReallyCost() <= (long)Singleton<ProxyBattle>.Instance.BattleUIDatas[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].CurCost)
            {
                sceneGrids[i].ChangeGridState(GridStateType.CanAssign, Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
            }
            else
            {
                sceneGrids[i].ChangeGridState(GridStateType.Normal, Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id);
            }
        }
        // Holds the nearest grid whether or not the cost check passed.
        _mayBeObj = mayBeSceneGrid;
    }
}
