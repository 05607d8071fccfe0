/*
 * Pairs a protobuf message object with the MSG_TYPE value that labels it.
 */
using ProtoBuf;
using UnityEngine;


public class MsgKeyValue
{
    public MSG.MSG_TYPE MsgType;
    public IExtensible Msg;
    public MsgKeyValue(MSG.MSG_TYPE msgType,IExtensible msg)
    {
        MsgType = msgType;
        Msg = msg;
    }
    
}
