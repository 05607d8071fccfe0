/*
 * Replays a saved battle by feeding recorded network messages back into the message queue on their
 * original timing. StartBattlePlayback loads a JSON record file named by key, Update releases each
 * record once elapsed time reaches its timestamp, and OnRemoveBattle resets all playback state.
 * GetDefaultHomePlayerId picks which player's side to show.
 */
using System.IO;
using System.Collections.Generic;
using System.Text;
using Facebook.Unity;
using UnityEngine;

public class BattlePlaybackManager : Singleton<BattlePlaybackManager>
{
    private BattleRecordDatas _battleRecordDatas;
    private bool _startBattlePlayback;
    private float _battlePlaybackTiming;
    public bool BattlePlayback = false;
    public string CurKey = string.Empty;

    public UIType TargetUI
    {
        get; private set;
    }

    public void StartBattlePlayback(string key, UIType uiType)
    {
        RENMERIODebuger.Log("战斗记录key:" + key);
        BattlePlayback = true;
        CurKey = key;
        TargetUI = uiType;

        // The file must exist under persistentDataPath/BattleRecord, or File.ReadAllBytes throws.
        byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + "/BattleRecord/" + key);
        // Bytes are decoded with the platform default encoding before JSON parsing.
        string jsonStr = Encoding.Default.GetString(bytes);
        _battleRecordDatas = LitJson.JsonMapper.ToObject<BattleRecordDatas>(jsonStr);

        _startBattlePlayback = true;
        _battlePlaybackTiming = 0;

        WaitingUI.Instance.OpenWaitingUI(null, 5, 93, 1);
    }

    public override void Update()
    {
        base.Update();

        if (_startBattlePlayback)
        {
            // Time.deltaTime follows Time.timeScale, so replay pace follows the battle speed.
            _battlePlaybackTiming += Time.deltaTime;

            if (_battleRecordDatas != null && _battleRecordDatas.data.Count > 0)
            {
                // Record times are milliseconds from the start, so a record at 1500 is released
                // once 1.5 seconds have passed. Only one record leaves per frame, so several due
                // at once go out on successive frames.
                if (_battlePlaybackTiming >= _battleRecordDatas.data[0]._time / 1000f)
                {
                    sEvent_NetMessageData netMessageData;
                    netMessageData = new sEvent_NetMessageData();
                    netMessageData._eventType = (MSG.MSG_TYPE)_battleRecordDatas.data[0]._type;
                    netMessageData._eventData = _battleRecordDatas.data[0].GetMsg();

                    // Enqueued like a message received from the server, so the normal handlers
                    // process it.
                    MessageCenter.Instance()._netMessageDataQueue.Enqueue(netMessageData);

                    _battleRecordDatas.data.RemoveAt(0);
                }
            }
            else
            {
                // Playback stops when no records remain or none were loaded.
                _startBattlePlayback = false;
            }
        }
    }

    public void OnEnterBattle()
    {
    }

    public void OnRemoveBattle()
    {
        BattlePlayback = false;
        CurKey = string.Empty;
        if (_battleRecordDatas != null && _battleRecordDatas.data != null)
        {
            _battleRecordDatas.data.Clear();
        }
        _battleRecordDatas = null;
        _startBattlePlayback = false;
        _battlePlaybackTiming = 0;
    }

    public uint GetDefaultHomePlayerId(List<MSG.PlayerBattleData> playerDatas)
    {
        uint playerId = 0;
        for (int i = 0; i < playerDatas.Count; i++)
        {
            // Returns the logged-in player's id if it is in the list, and otherwise the first
            // entry's id.
            if (uint.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id) == playerDatas[i].player_id)
            {
                playerId = uint.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id);
                break;
            }
        }
        if (playerId == 0)
        {
            playerId = playerDatas[0].player_id;
        }

        return playerId;
    }
}
