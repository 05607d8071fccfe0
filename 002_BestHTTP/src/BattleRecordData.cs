/*
 * Data holders for battle-record rows: a serializable base record with type, player, card and
 * death flag, and a protobuf-extensible effect-result list with no extension object.
 */
using System.Collections.Generic;
using MSG;
using ProtoBuf;
using static Define;
using UnityEngine;

[System.Serializable]
public class BattleRecordInfo
{
    public BattleRecordItemType BattleRecordItemType;
    public uint PlayerId;
    public int CardId;
    public bool Die;
}
public class EffectResultsData : IExtensible
{
    public List<msg_EffectResultData> Results;
    public IExtension GetExtensionObject(bool createIfMissing)
    {
        return null;
    }
}
