/*
 * Defines protobuf-net message contracts for lottery and promotion data. The classes hold values
 * only: protobuf-net reads and writes them by ProtoMember number and calls no other code here.
 * SyncLotteryData wraps a repeated list of msg_lotteryData, so decoding it builds one nested
 * object per entry and appends each one to that list. Each class keeps its own extension object,
 * where protobuf-net stores fields it does not recognise so that they survive a read-and-write
 * round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MSG
{
    /// <summary>
    /// The contract name is the message name in the schema, but on the wire only the ProtoMember
    /// numbers identify fields. Renumbering a member therefore breaks compatibility with the peer,
    /// while renaming a property does not.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"msg_lotteryData")]
    [Serializable]
    public class msg_lotteryData : global::ProtoBuf.IExtensible
    {
        public msg_lotteryData() {}
        
        private int _daily_count = default(int);
        /// <summary>
        /// This optional int is written as a two's-complement varint. A value equal to the
        /// DefaultValue of 0 is skipped on write, and a payload without field 1 leaves the
        /// initializer's 0, so an explicit 0 and an absent field read the same. A negative value
        /// such as -1 still round-trips, but it costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"daily_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int daily_count
        {
            get { return _daily_count; }
            set { _daily_count = value; }
        }
        private int _luck_count = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"luck_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int luck_count
        {
            get { return _luck_count; }
            set { _luck_count = value; }
        }
        private int _activity_id = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"activity_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int activity_id
        {
            get { return _activity_id; }
            set { _activity_id = value; }
        }
        /// <summary>
        /// This holds the unknown fields retained by protobuf-net. It stays null until
        /// GetExtensionObject is called with createIfMissing true, which creates it on demand.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::ProtoBuf.ProtoContract(Name=@"SyncLotteryData")]
    [Serializable]
    public class SyncLotteryData : global::ProtoBuf.IExtensible
    {
        public SyncLotteryData() {}
        
        /// <summary>
        /// The list is readonly and created with the instance, so it is never null and callers fill
        /// it with Add. Decoding appends each entry, so merging a second payload into the same
        /// instance adds to the existing entries. Each element is written as its own field 1
        /// sub-message, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_lotteryData> _list = new global::System.Collections.Generic.List<msg_lotteryData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_lotteryData> list
        {
            get { return _list; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::ProtoBuf.ProtoContract(Name=@"msg_PromotionData")]
    [Serializable]
    public class msg_PromotionData : global::ProtoBuf.IExtensible
    {
        public msg_PromotionData() {}
        
        private int _promotion_id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"promotion_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int promotion_id
        {
            get { return _promotion_id; }
            set { _promotion_id = value; }
        }
        private int _reward_state = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int reward_state
        {
            get { return _reward_state; }
            set { _reward_state = value; }
        }
        private int _Promotion_num = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Promotion_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int Promotion_num
        {
            get { return _Promotion_num; }
            set { _Promotion_num = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// This class has no data members, so an instance serializes to an empty payload unless it
    /// holds retained extension fields. The nested enum only supplies named numeric codes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"msg_Promotion_ERR")]
    [Serializable]
    public class msg_Promotion_ERR : global::ProtoBuf.IExtensible
    {
        public msg_Promotion_ERR() {}
        

        [global::ProtoBuf.ProtoContract(Name=@"CODE_TYPE")]
        public enum CODE_TYPE
        {
            
            /// <summary>
            /// Enum members travel as their numbers, so these assignments must match the peer's
            /// schema. ERROR_OK is 0, which is also the value of a default-initialized variable of
            /// this enum type.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR_OK", Value=0)]
            ERROR_OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"READY_BINDING", Value=1)]
            READY_BINDING = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"REWARD_READY", Value=2)]
            REWARD_READY = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"ERROR_PLAYER", Value=3)]
            ERROR_PLAYER = 3
        }
        
        private global::ProtoBuf.IExtension extensionObject;
    
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
