/*
 * Protobuf-net enum numbered 0 to 6 in declaration order, with each ProtoEnum name and Value
 * mirroring the C# member so the schema and the code agree.
 */
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"BATTLE_TYPE")]
    public enum BATTLE_TYPE
    {
            
        /// <summary>
        /// As the zero member, this is what default(BATTLE_TYPE) yields.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"BattleType_Stage", Value=0)]
        BattleType_Stage = 0,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BattleType_Match", Value=1)]
        BattleType_Match = 1,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BattleType_Training", Value=2)]
        BattleType_Training = 2,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BattleType_Arena", Value=3)]
        BattleType_Arena = 3,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BattleType_Spectators", Value=4)]
        BattleType_Spectators = 4,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BattleType_Study", Value=5)]
        BattleType_Study = 5,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BattleType_Expedition", Value=6)]
        BattleType_Expedition = 6
    }
}
