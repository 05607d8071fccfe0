/*
 * Protobuf-net enum whose 36 members run without gaps from 1000 to 1035, each ProtoEnum Value
 * equal to its C# value; no member is zero, so default(BUFF_EFFECT_TYPE) holds 0 and matches none
 * of them.
 */
namespace MSG
{
    
    /// <summary>
    /// The contract name repeats the C# identifier, so the protobuf schema name and this type name
    /// are the same.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"BUFF_EFFECT_TYPE")]
    public enum BUFF_EFFECT_TYPE
    {
            
        /// <summary>
        /// The first member sits at 1000, so a value minus 1000 gives its position from zero; for
        /// example, BET_Shield is 1010, the eleventh member.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Aureole", Value=1000)]
        BET_Aureole = 1000,
            
        /// <summary>
        /// Each ProtoEnum Name copies its identifier exactly, including case and underscores, so
        /// the schema name and the C# name are identical.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Add_Attack", Value=1001)]
        BET_Add_Attack = 1001,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Add_HpMax", Value=1002)]
        BET_Add_HpMax = 1002,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_First_Attack", Value=1003)]
        BET_First_Attack = 1003,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_First_BackAtk", Value=1004)]
        BET_First_BackAtk = 1004,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Move_Distance", Value=1005)]
        BET_Move_Distance = 1005,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Not_BackAtk", Value=1006)]
        BET_Not_BackAtk = 1006,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Not_Move", Value=1007)]
        BET_Not_Move = 1007,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Not_All", Value=1008)]
        BET_Not_All = 1008,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Silence", Value=1009)]
        BET_Silence = 1009,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Shield", Value=1010)]
        BET_Shield = 1010,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_AttackTo", Value=1011)]
        BET_AttackTo = 1011,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_HpToValue", Value=1012)]
        BET_HpToValue = 1012,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_GetSkill", Value=1013)]
        BET_GetSkill = 1013,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_TrunCallPoint", Value=1014)]
        BET_TrunCallPoint = 1014,
            
        /// <summary>
        /// Name and Value in each ProtoEnum stay paired with their member; changing a number here
        /// changes the integer serialized for it.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"BET_AddEffectPer", Value=1015)]
        BET_AddEffectPer = 1015,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Sneer", Value=1016)]
        BET_Sneer = 1016,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_NoDead", Value=1017)]
        BET_NoDead = 1017,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_TreadOn", Value=1018)]
        BET_TreadOn = 1018,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_AddAtkDistance", Value=1019)]
        BET_AddAtkDistance = 1019,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_DisregardShield", Value=1020)]
        BET_DisregardShield = 1020,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_NeverHeals", Value=1021)]
        BET_NeverHeals = 1021,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Transition", Value=1022)]
        BET_Transition = 1022,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Detached", Value=1023)]
        BET_Detached = 1023,
            
        /// <summary>
        /// 1024 is a power of two only by position; the values are consecutive integers and no
        /// Flags attribute is applied, so members are single choices rather than bit masks.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"BET_LimitHurt", Value=1024)]
        BET_LimitHurt = 1024,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_TogetherRecover", Value=1025)]
        BET_TogetherRecover = 1025,
            
        /// <summary>
        /// This name uses an underscore where BET_TogetherRecover does not; the ProtoEnum Name
        /// copies each spelling as it stands.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Together_Hurt", Value=1026)]
        BET_Together_Hurt = 1026,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_RateRelief", Value=1027)]
        BET_RateRelief = 1027,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_ControlHero", Value=1028)]
        BET_ControlHero = 1028,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_TrunFalse", Value=1029)]
        BET_TrunFalse = 1029,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_ExhaustedWar", Value=1030)]
        BET_ExhaustedWar = 1030,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Petrification", Value=1031)]
        BET_Petrification = 1031,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Deathtouch", Value=1032)]
        BET_Deathtouch = 1032,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_DoubleHurt", Value=1033)]
        BET_DoubleHurt = 1033,
            
        [global::ProtoBuf.ProtoEnum(Name=@"BET_Cure2Hurt", Value=1034)]
        BET_Cure2Hurt = 1034,
            
        /// <summary>
        /// This is the highest value in the enum; values above 1035 name no member here.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name=@"BET_RandomTarget", Value=1035)]
        BET_RandomTarget = 1035
    }
}
