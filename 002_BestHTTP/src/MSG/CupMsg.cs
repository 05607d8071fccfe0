/*
 * Defines the protobuf-net contracts for the cup list reply. CupListResMsg holds a repeated field
 * of CupData records, and each record has four optional unsigned fields. On serialize, each
 * CupData is written as its own length-delimited entry under field 1. On read, a new CupData is
 * added to cupList for each entry. A field equal to its default of zero is not written, so a
 * reader cannot tell a zero value from a missing one.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// State of one achievement cup; last_time in seconds.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CupData")]
    public partial class CupData : global::ProtoBuf.IExtensible
    {
        public CupData() {}
        
        /// <summary>
        /// This is a varint under tag byte 0x08, and the DefaultValue of 0 means a zero id is
        /// skipped. For example, a CupData with only cup_id = 5 set serializes to the two bytes 08
        /// 05.
        /// </summary>
        private uint _cup_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cup_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cup_id
        {
            get { return _cup_id; }
            set { _cup_id = value; }
        }
        private uint _cup_state;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cup_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cup_state
        {
            get { return _cup_state; }
            set { _cup_state = value; }
        }
        private uint _cup_progress;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cup_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cup_progress
        {
            get { return _cup_progress; }
            set { _cup_progress = value; }
        }
        /// <summary>
        /// The type is ulong rather than uint, so a seconds count above 4294967295 still
        /// round-trips. Zero is omitted like the other fields.
        /// </summary>
        private ulong _last_time;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"last_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(ulong))]
        public ulong last_time
        {
            get { return _last_time; }
            set { _last_time = value; }
        }
        /// <summary>
        /// On read, protobuf-net keeps any fields this class does not know here and writes them
        /// back on serialize, so those fields survive a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_CUP_LIST_RES.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CupListResMsg")]
    public partial class CupListResMsg : global::ProtoBuf.IExtensible
    {
        public CupListResMsg() {}
        
        /// <summary>
        /// The list is readonly and has only a getter, so protobuf-net fills it by adding to the
        /// existing list and it is never null. An empty cup list puts no bytes on the wire. Merging
        /// a second reply into the same object appends its cups after the ones already held.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.CupData> _cupList = new global::System.Collections.Generic.List<global::MSG.CupData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"cupList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.CupData> cupList
        {
            get { return _cupList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
