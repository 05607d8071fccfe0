/*
 * Protobuf-net enum numbered 1 to 5 with no zero member, so default(ArenaErrorCode) is 0, a value
 * that matches none of the names here.
 */
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"ArenaErrorCode")]
    public enum ArenaErrorCode
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"_config", Value=1)]
        _config = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"_out_time", Value=2)]
        _out_time = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"_lv_limt", Value=3)]
        _lv_limt = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"_no_tickets", Value=4)]
        _no_tickets = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"_change_card_fail", Value=5)]
        _change_card_fail = 5
    }
}
