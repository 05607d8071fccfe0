/*
 * Declares a protobuf-net enum whose contract name and member names repeat the C# identifiers, and
 * whose ProtoEnum Value matches each integer, so these numbers are what is written on the wire;
 * zero is the first member and is therefore the default.
 */
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"ACTION_ERR_TYPE")]
    public enum ACTION_ERR_TYPE
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_NONE", Value=0)]
        ACTION_ERR_NONE = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_ROUND", Value=1)]
        ACTION_ERR_ROUND = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_COST", Value=2)]
        ACTION_ERR_COST = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_CARD", Value=3)]
        ACTION_ERR_CARD = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_TARGET", Value=4)]
        ACTION_ERR_TARGET = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_SKILL", Value=5)]
        ACTION_ERR_SKILL = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_CALLPOS", Value=6)]
        ACTION_ERR_CALLPOS = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_HERO", Value=7)]
        ACTION_ERR_HERO = 7,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_POS", Value=8)]
        ACTION_ERR_POS = 8,
            
        /// <summary>
        /// The value jumps from 8 to 99, leaving 9 through 98 unassigned in this enum.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ACTION_ERR_OTHER", Value=99)]
        ACTION_ERR_OTHER = 99
    }
}
