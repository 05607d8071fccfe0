#pragma warning disable CS1591, CS0612, CS3021

namespace MSG
{

    /// <summary>
    /// EFFECT_TYPE numbers run without gaps from 1 to 26, and no member is 0, so
    /// default(EFFECT_TYPE) is an unnamed value that any switch over this type has to allow for.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"EFFECT_TYPE")]
    public enum EFFECT_TYPE
    {
        /// <summary>
        /// Each attribute's Value matches its C# constant, and that number is what peers exchange,
        /// so renumbering or reusing one changes how already encoded data is read. Appending a new
        /// member as 27 leaves every existing number valid.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_HP", Value = 1)] EFFECT_TYPE_HP = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_HPMAX", Value = 2)] EFFECT_TYPE_HPMAX = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_ATTACK", Value = 3)] EFFECT_TYPE_ATTACK = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_MOVE", Value = 4)] EFFECT_TYPE_MOVE = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_ADDBUFF", Value = 5)] EFFECT_TYPE_ADDBUFF = 5,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_REMOVE_BUFF", Value = 6)] EFFECT_TYPE_REMOVE_BUFF = 6,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_PICKCARD", Value = 7)] EFFECT_TYPE_PICKCARD = 7,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_GIVECARD", Value = 8)] EFFECT_TYPE_GIVECARD = 8,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_DIGGRAVE", Value = 9)] EFFECT_TYPE_DIGGRAVE = 9,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_BACK2HAND", Value = 10)] EFFECT_TYPE_BACK2HAND = 10,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_CALLFIGHTER", Value = 11)] EFFECT_TYPE_CALLFIGHTER = 11,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_COPYFIGHTER", Value = 12)] EFFECT_TYPE_COPYFIGHTER = 12,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_TRANSFORMATION", Value = 13)] EFFECT_TYPE_TRANSFORMATION = 13,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_GIVECOST", Value = 14)] EFFECT_TYPE_GIVECOST = 14,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_KILLFIGHTER", Value = 15)] EFFECT_TYPE_KILLFIGHTER = 15,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_ADD_COST_MAX", Value = 16)] EFFECT_TYPE_ADD_COST_MAX = 16,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_UPDATE_BUFF", Value = 17)] EFFECT_TYPE_UPDATE_BUFF = 17,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_BACK_2_LEFT_CADES", Value = 18)] EFFECT_TYPE_BACK_2_LEFT_CADES = 18,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_GIVE_2_LEFT_CADES", Value = 19)] EFFECT_TYPE_GIVE_2_LEFT_CADES = 19,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_RECOVER_ABILITY", Value = 20)] EFFECT_TYPE_RECOVER_ABILITY = 20,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_RESET_SKILL_CD", Value = 21)] EFFECT_TYPE_RESET_SKILL_CD = 21,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_GET_EXTRA_ROUND", Value = 22)] EFFECT_TYPE_GET_EXTRA_ROUND = 22,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_TRANSITION_LEFT_CARD", Value = 23)] EFFECT_TYPE_TRANSITION_LEFT_CARD = 23,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_REPEL", Value = 24)] EFFECT_TYPE_REPEL = 24,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_FLY_TO", Value = 25)] EFFECT_TYPE_FLY_TO = 25,
        [global::ProtoBuf.ProtoEnum(Name = @"EFFECT_TYPE_DIALOG", Value = 26)] EFFECT_TYPE_DIALOG = 26,
    }

    /// <summary>
    /// The values here are sparse (0, 1, 3, 5). A received 2 or 4 maps to no named constant, and a
    /// new member must take a number not listed here.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"E_MONEY_TYPE")]
    public enum E_MONEY_TYPE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"MONEY_TYPE_NONE", Value = 0)] MONEY_TYPE_NONE = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"MONEY_TYPE_GOLD", Value = 1)] MONEY_TYPE_GOLD = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"MONEY_TYPE_DIAMOND", Value = 3)] MONEY_TYPE_DIAMOND = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"MONEY_TYPE_TICKET", Value = 5)] MONEY_TYPE_TICKET = 5,
    }

    /// <summary>
    /// EEC_None is the zero member, so default(ExpeditionErrorCode) is EEC_None. The other codes
    /// run without gaps from 1 to 5.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ExpeditionErrorCode")]
    public enum ExpeditionErrorCode
    {
        [global::ProtoBuf.ProtoEnum(Name = @"EEC_None", Value = 0)] EEC_None = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"EEC_CardLv_Limit", Value = 1)] EEC_CardLv_Limit = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"EEC_Card_Used_Times", Value = 2)] EEC_Card_Used_Times = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"EEC_No_Reset_Times", Value = 3)] EEC_No_Reset_Times = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"EEC_Awarded_Received", Value = 4)] EEC_Awarded_Received = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"EEC_Not_Enough_Diammond", Value = 5)] EEC_Not_Enough_Diammond = 5,
    }

    /// <summary>
    /// The four states are numbered 0 to 3, and E_State_None, at 0, is the value the type takes by
    /// default.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ExpeditionState")]
    public enum ExpeditionState
    {
        [global::ProtoBuf.ProtoEnum(Name = @"E_State_None", Value = 0)] E_State_None = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"E_State_Fight", Value = 1)] E_State_Fight = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"E_State_Award", Value = 2)] E_State_Award = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"E_State_End", Value = 3)] E_State_End = 3,
    }

    /// <summary>
    /// LOGIN_ERR_OK is 0, so default(LOGIN_ERRCODE) is LOGIN_ERR_OK. The remaining codes run from 1
    /// to 6.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"LOGIN_ERRCODE")]
    public enum LOGIN_ERRCODE
    {
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_ERR_OK", Value = 0)] LOGIN_ERR_OK = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_ERR_REPEAT", Value = 1)] LOGIN_ERR_REPEAT = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_ERR_OVERTIME", Value = 2)] LOGIN_ERR_OVERTIME = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_ERR_ACCESSTOKEN", Value = 3)] LOGIN_ERR_ACCESSTOKEN = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_ERR_GAMESVR", Value = 4)] LOGIN_ERR_GAMESVR = 4,
        /// <summary>
        /// The value 5 is named with a LOGIN_NOTICE prefix rather than LOGIN_ERR, yet it shares the
        /// same numbering as the error codes.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_NOTICE_REPEAT", Value = 5)] LOGIN_NOTICE_REPEAT = 5,
        /// <summary>
        /// LOGIN_ERR_VERSION, at 6, is the highest value, so the next free number for a new member
        /// is 7.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LOGIN_ERR_VERSION", Value = 6)] LOGIN_ERR_VERSION = 6,
    }

}

#pragma warning restore CS1591, CS0612, CS3021
