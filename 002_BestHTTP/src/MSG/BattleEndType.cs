/*
 * Protobuf-net enum numbered 0 to 4 without gaps; each ProtoEnum Value equals the C# value, and
 * the zero member BE_Type_Normal is the default of any unassigned variable of this type.
 */
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"BattleEndType")]
    public enum BattleEndType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"BE_Type_Normal", Value=0)]
        BE_Type_Normal = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BE_Type_Surrender", Value=1)]
        BE_Type_Surrender = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BE_Type_OffLine", Value=2)]
        BE_Type_OffLine = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BE_Type_WaitConnet", Value=3)]
        BE_Type_WaitConnet = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BE_Type_Restart", Value=4)]
        BE_Type_Restart = 4
    }
}
