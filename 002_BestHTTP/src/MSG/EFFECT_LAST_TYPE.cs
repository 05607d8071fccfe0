/*
 * Protobuf-net enum numbered 1 to 5 without gaps and with no zero member, so
 * default(EFFECT_LAST_TYPE) is 0 and matches no name; each ProtoEnum Value equals the C# value.
 */
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"EFFECT_LAST_TYPE")]
    public enum EFFECT_LAST_TYPE
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"EFFECT_LAST_ROUND", Value=1)]
        EFFECT_LAST_ROUND = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EFFECT_LAST_ATTACK_TIMES", Value=2)]
        EFFECT_LAST_ATTACK_TIMES = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EFFECT_LAST_BEATTACK_TIMES", Value=3)]
        EFFECT_LAST_BEATTACK_TIMES = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EFFECT_LAST_BACKATTACK_TIMES", Value=4)]
        EFFECT_LAST_BACKATTACK_TIMES = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"EFFECT_LAST_FOREVER", Value=5)]
        EFFECT_LAST_FOREVER = 5
    }
}
