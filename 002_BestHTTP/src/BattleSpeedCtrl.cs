/*
 * Speeds the game up when round-begin messages pile up faster than they are played out. A message
 * is counted when received and uncounted when executed. Update raises Time.timeScale when more
 * than three are waiting, and restores the set speed once none are waiting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleSpeedCtrl
{
    private bool _startJiaSu = false;
    private List<MSG.NotifyRoundBeginMsg> _receiveMsg = new List<MSG.NotifyRoundBeginMsg>();
    /// <summary>
    /// Base speed from SetSpeed; EndJiaSu returns to it.
    /// </summary>
    private float _setSpeedValue = 1;

    public void OnEnterBattle()
    {
        _receiveMsg.Clear();
        SetSpeed(1);
    }

    public void OnRemoveBattle()
    {
        EndJiaSu();
        _receiveMsg.Clear();
        SetSpeed(1);
    }

    public void OnReceiveRoundBeginMsg(MSG.NotifyRoundBeginMsg msg)
    {
        _receiveMsg.Add(msg);
    }

    public void OnExcuteRoundBeginMsg(MSG.NotifyRoundBeginMsg msg)
    {
        _receiveMsg.Remove(msg);
    }

    public void Update()
    {
        // The boost starts above three waiting but ends only at zero, so the speed does not flip
        // on every small change.
        if (_receiveMsg.Count > 3)
        {
            if (!_startJiaSu)
            {
                StartJiaSu();
            }
        }
        else
        {
            if (_startJiaSu && _receiveMsg.Count == 0)
            {
                EndJiaSu();
            }
        }
    }

    /// <summary>
    /// start sudu
    /// </summary>
    private void StartJiaSu()
    {
        if (Time.timeScale != GetSpeed())
        {
            // The speed is chosen once at the start and not raised later: with 4 waiting the scale
            // is 2.3, and it stays there even if 6 then wait.
            Time.timeScale = GetSpeed();
        }
        _startJiaSu = true;
    }

    /// <summary>
    /// end sudu
    /// </summary>
    private void EndJiaSu()
    {
        if (Time.timeScale != _setSpeedValue)
        {
            Time.timeScale = _setSpeedValue;
        }
        _startJiaSu = false;
    }

    private float GetSpeed()
    {
        // Returns 2 for 3 or fewer, 2.3 for 4, and 2.7 for 5 or more.
        if (_receiveMsg.Count <= 3)
        {
            return 2;
        }
        if (_receiveMsg.Count <= 4)
        {
            return 2.3f;
        }
        return 2.7f;
    }

    public void SetSpeed(float speed)
    {
        // Applied at once and kept as the speed to return to after a boost.
        _setSpeedValue = speed;
        Time.timeScale = speed;
    }
}
