/*
 * Protobuf-net enum of seven states numbered 0 to 6 without gaps; each ProtoEnum Value equals the
 * C# value, so renumbering a member changes what is read or written on the wire.
 */
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"ArenaStateEnum")]
    public enum ArenaStateEnum
    {
            
        /// <summary>
        /// As the zero member, this is also what default(ArenaStateEnum) yields.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"ArenaState_Out", Value=0)]
        ArenaState_Out = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ArenaState_ChooseCards", Value=1)]
        ArenaState_ChooseCards = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ArenaState_WaitMatch", Value=2)]
        ArenaState_WaitMatch = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ArenaState_Match", Value=3)]
        ArenaState_Match = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ArenaState_Fighting", Value=4)]
        ArenaState_Fighting = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ArenaState_ChangeCard", Value=5)]
        ArenaState_ChangeCard = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"ArenaState_End", Value=6)]
        ArenaState_End = 6
    }
}
