/*
 * JSON shapes for a battle record: a key and ordered messages, each with a type, a Base64 payload
 * and a time in milliseconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleRecordDatas
{
    public string record_key;
    public List<BattleRecordOneData> data;
}

public class BattleRecordOneData
{
    public int _type;
    public string _msg;
    public int _time;

    private bool _isGetMsg = false;
    private byte[] _getmsg;
    public byte[] GetMsg()
    {
        // Decodes the Base64 once and returns the cached bytes afterwards.
        if (!_isGetMsg)
        {
            _getmsg = System.Convert.FromBase64String(_msg);
            _isGetMsg = true;
        }
        return _getmsg;
    }
}
