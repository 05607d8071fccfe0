/*
 * Shows a scrolling list of battle records, filtered either across all ranks or by the player's
 * current rank. Turning a toggle on clears the list and asks the battle record proxy for data. The
 * reply arrives later as a Messenger broadcast, and OnGetRecords hands it to the infinite scroll
 * view. AddListener and OnLoad must register their handlers before Init replays whichever toggle
 * starts out on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LiveUI : BaseUI
{
    public Toggle Tog_All;
    public Toggle Tog_Rank;

    public DynamicInfinityScrollView InfinityScrollView;

    private List<BattleRecord> battleRecords = new List<BattleRecord>();

    #region 预加载和销毁

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener<List<BattleRecord>>(MSG_BATTLE_RECORD.GET_SUCESS.ToString(), OnGetRecords);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<List<BattleRecord>>(MSG_BATTLE_RECORD.GET_SUCESS.ToString(), OnGetRecords);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        Tog_All.onValueChanged.AddListener(Invoke_Toggle_All);
        Tog_Rank.onValueChanged.AddListener(Invoke_Toggle_Rank);
    }

    #endregion

    public override void Init()
    {
        base.Init();
        // A toggle that is already on raises no onValueChanged at open, so its handler is called
        // by hand to load the first page.
        if (Tog_All.isOn)
        {
            Invoke_Toggle_All(true);
        }
        if (Tog_Rank.isOn)
        {
            Invoke_Toggle_Rank(true);
        }
    }

    /// <summary>
    /// Messenger
    /// </summary>
    /// <param name="records"></param>
    private void OnGetRecords(List<BattleRecord> records)
    {
        // Records are appended rather than replaced, so several broadcasts add up; only OnToggle
        // empties the list.
        battleRecords.AddRange(records);
        InfinityScrollView.SetDataProvider(battleRecords);
    }

    /// <summary>
    /// rank 0 is what the "all" toggle passes; the first argument to GetChoicenessBattleList is
    /// always 0 from this class.
    /// </summary>
    private void OnToggle(int rank = 0)
    {
        battleRecords.Clear();
        InfinityScrollView.ResetUI();
        Singleton<ProxyBattleRecord>.Instance.GetChoicenessBattleList(0, rank);
    }

    #region Invoke
    public void Invoke_Toggle_All(bool isOn)
    {
        if (isOn)
        {
            OnToggle();
        }
    }

    public void Invoke_Toggle_Rank(bool isOn)
    {
        if (isOn)
        {
            // The rank filter takes now_rank from the rank proxy's last sync message at the moment
            // the toggle turns on.
            OnToggle(Singleton<ProxyRank>.Instance.SyncRankMsg.now_rank);
        }
    }
    #endregion
}
