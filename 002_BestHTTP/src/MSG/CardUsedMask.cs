/*
 * Two-member protobuf-net enum valued 0 and 1; it carries no Flags attribute, so its values are
 * plain integers.
 */
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"CardUsedMask")]
    public enum CardUsedMask
    {
            
        [global::ProtoBuf.ProtoEnum(Name=@"CUM_None", Value=0)]
        CUM_None = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"CUM_Expedition", Value=1)]
        CUM_Expedition = 1
    }
}
