/*
 * Protobuf-net enum numbered 1 to 8 without gaps and with no zero member, so default(ChatType) is
 * 0 and names none of them; each ProtoEnum Value equals the C# value. Casting an int such as 9
 * yields an unnamed value, since C# does not check enum ranges.
 */
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"ChatType")]
    public enum ChatType
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"CT_World", Value=1)]
        CT_World = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CT_Area", Value=2)]
        CT_Area = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CT_Local", Value=3)]
        CT_Local = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CT_Team", Value=4)]
        CT_Team = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CT_Player", Value=5)]
        CT_Player = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CT_Battle", Value=6)]
        CT_Battle = 6,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CT_Battle_emoji", Value=7)]
        CT_Battle_emoji = 7,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CT_GM", Value=8)]
        CT_GM = 8
    }
}
