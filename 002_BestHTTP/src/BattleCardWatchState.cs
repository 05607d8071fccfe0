/*
 * Shows a card up close while the player holds it. On entry the card grows and rises, its skill
 * description opens on a side chosen by the holder's x, and the scene switches to card watching.
 * Under Type1, dragging upward past a set height hands the card to the drag state. Releasing
 * returns it to idle, and exit closes the description and resets the scene mode.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BattleCardWatchState : BattleCardStateBase
{
    private Vector2 _oldPos;
    private Vector2 _newPos;
    public BattleCardWatchState()
    {

    }
    public override BattleCardStateType StateType
    {
        get { return BattleCardStateType.Watch; }
    }
    public override void OnEnter(BattleCardItem t)
    {
        base.OnEnter(t);
        // Drag areas are shown only under Type2; the idle state hides them again.
        if (GameConfig.Instance.CardOperateType == CardOperateType.Type2)
        {
            for (int i = 0; i < m_Owner.DragAreas.Count; i++)
            {
                m_Owner.DragAreas[i].gameObject.SetActive(true);
            }
        }
        m_Owner.OneCardItem.transform.DOKill();
        m_Owner.OneCardItem.transform.DOScale(new Vector3(0.68f, 0.68f, 0.68f), GameConfig.Instance.BattleCardOperateDisplayData.Watch_Time).timeScale = 1;
        m_Owner.OneCardItem.transform.DOLocalMove(new Vector3(0, 380, 0), GameConfig.Instance.BattleCardOperateDisplayData.Watch_Time).timeScale = 1;

        // Holders right of x 154 pass false as the description's second argument, and the others
        // pass true.
        if ((m_Owner.transform as RectTransform).anchoredPosition3D.x > 154)
        {
            m_Owner.OneCardItem.ShowSkillsDesc(true, false);
        }
        else
        {
            m_Owner.OneCardItem.ShowSkillsDesc(true, true);
        }
        Singleton<BattleManager>.Instance.SceneOperateControl.ChangeMySceneOperateState(SceneOperateStateType.WatchBattleCard);
        // _oldPos is not reset here, so the first comparison uses the sample left from the
        // previous watch.
        _newPos = Vector2.zero;
    }

    protected override void OnExecute()
    {
        base.OnExecute();

        if (GameConfig.Instance.CardOperateType == CardOperateType.Type1 &&
         Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].BattleMouseInputCtrl.GetMouseButton)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_Owner.OneCardItem.transform.parent as RectTransform, Singleton<BattleManager>.Instance.BattleMode.BattleInputBases[Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id].BattleMouseInputCtrl.MousePosition, UnitySingleton<UIRoot>.Instance.UICamera, out _newPos);

            // Switching needs an upward move since the last sample, a previous sample at or above
            // the configured height, and no playback running. With a height of 200, samples 210
            // then 230 switch.
            if (_newPos.y > _oldPos.y && _oldPos.y >= GameConfig.Instance.BattleCardOperateDisplayData.BattleCardToDragPos && !Singleton<BattlePlaybackManager>.Instance.BattlePlayback)
            {
                m_Owner.Manager.ChangeToDrag(m_Owner);
                // Returning here skips the release check below for that frame.
                return;
            }
            _oldPos = _newPos;
        }
        
        if (Singleton<BattleManager>.Instance.BattleMode.MyBattleInputBase.BattleMouseInputCtrl.GetMouseButtonUp)
        {
            m_Owner.ChangeState(BattleCardStateType.Idle, true);
            m_Owner.SetPropertyDisplay(true);
            Singleton<ProxyBattle>.Instance.OperatingCardsPanel = false;
            Messenger.Broadcast(MSG_UI.NOTIF_NEED_COST_ENERGE_COUNT.ToString() , 0);
        }
    }
    public override void OnExit()
    {
        TimerManager.Instance.Stop(m_Owner.DestShowTimeIndex);
        m_Owner.OneCardItem.ShowSkillsDesc(false, true);
        base.OnExit();
        Singleton<BattleManager>.Instance.SceneOperateControl.ChangeMySceneOperateState(SceneOperateStateType.None);
    }
}
