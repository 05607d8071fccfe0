/*
 * Declares the protobuf-net message shapes for adding or deleting a deck, the reply to that, the
 * card level-up reply and the card break request. protobuf-net reads and writes each member by its
 * ProtoMember number and DataFormat, so member names and their order in the class do not affect
 * the bytes. Optional members equal to their DefaultValue are left off the wire, and a missing
 * member reads back as its field initializer, so a 0 or "" looks the same as an absent field. Each
 * class keeps fields it does not declare in its own extension object.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// MSG_CARDGROUP_MANAGE_REQ: add or delete a deck.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardGroupManageReqMsg")]
    public partial class CardGroupManageReqMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net needs this parameterless constructor to create the instance before it reads
        /// fields into it. Any member not present in the stream keeps its initializer.
        /// </summary>
        public CardGroupManageReqMsg() {}
        
        private uint _Manage;
        /// <summary>
        /// Manage is a plain uint, so a Manage_TYPE value must be cast to uint before it is stored
        /// here. Example: ADD is 0, which equals the default, so it is not written at all and the
        /// reader gets 0 back from the initializer; DEL (1) is written as tag 0x08 followed by
        /// 0x01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Manage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint Manage
        {
            get { return _Manage; }
            set { _Manage = value; }
        }
        private uint _GroupID;
        /// <summary>
        /// A GroupID of 0 is skipped on write for the same reason, so the receiver cannot tell 0
        /// from an omitted id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"GroupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }
        /// <summary>
        /// Initialized to "" so that a name that is unset or omitted reads as empty, not null.
        /// Strings go on the wire length-prefixed as UTF-8.
        /// </summary>
        private string _GroupName = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"GroupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit implementation, so the unknown-field store is reachable only through an
        /// IExtensible reference. Extensible.GetExtensionObject creates the store only when
        /// createIfMissing is true; otherwise it returns the current value, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        /// <summary>
        /// Its values 0 and 1 match the numbers the uint Manage field carries. The enum is not the
        /// type of any member in this class.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"Manage_TYPE")]
        public enum Manage_TYPE
        {
            [global::ProtoBuf.ProtoEnum(Name=@"ADD", Value=0)]
            ADD = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"DEL", Value=1)]
            DEL = 1
        }
    }
    
    /// <summary>
    /// MSG_CARDGROUP_MANAGE_RES: managetype 0 = added, 1 = deleted.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardGroupManageResMsg")]
    public partial class CardGroupManageResMsg : global::ProtoBuf.IExtensible
    {
        public CardGroupManageResMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private uint _errorCode;
        /// <summary>
        /// With IsRequired true and no DefaultValue, errorCode is written even when it is 0. A
        /// success reply therefore has at least the two bytes 0x08 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private uint _managetype;
        /// <summary>
        /// Carries a number in the Manage_TYPE range as a uint. A value of 0 is omitted, so a reply
        /// that lacks this field reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"managetype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint managetype
        {
            get { return _managetype; }
            set { _managetype = value; }
        }
        private uint _GroupID;
        /// <summary>
        /// GroupID is field 3 here but field 2 in the request, because errorCode takes field 1. The
        /// two classes share names, not numbers, so bytes of one cannot be parsed as the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"GroupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }
        private string _GroupName = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"GroupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_UPLEVEL_CARD_RES.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UplevelCardResMsg")]
    public partial class UplevelCardResMsg : global::ProtoBuf.IExtensible
    {
        public UplevelCardResMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private uint _errorCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private uint _CardUUID;
        /// <summary>
        /// Varint encoding: a CardUUID below 128 takes one byte after the tag, and 300 takes two
        /// (0xAC 0x02).
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CardUUID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint CardUUID
        {
            get { return _CardUUID; }
            set { _CardUUID = value; }
        }
        private uint _Level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_BREAK_CARD_REQ: break the listed cards (reply: UseItemResMsg).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BreakCardReqMsg")]
    public partial class BreakCardReqMsg : global::ProtoBuf.IExtensible
    {
        public BreakCardReqMsg() {}
        
        /// <summary>
        /// The list is read-only and its property has only a getter, so protobuf-net adds decoded
        /// items to this instance rather than replacing it. Deserializing into an object that
        /// already holds items appends to them. The list is not packed, so each id costs its own
        /// tag plus varint, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _carduuid = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(1, Name=@"carduuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> carduuid
        {
            get { return _carduuid; }
        }
        private uint _breaktyep;
        /// <summary>
        /// Takes a number from the nested type enum. BREAK_BY_SELF (0) equals the default and is
        /// not sent, while BREAK_ALL (1) is sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"breaktyep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint breaktyep
        {
            get { return _breaktyep; }
            set { _breaktyep = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        [global::ProtoBuf.ProtoContract(Name=@"type")]
        public enum type
        {
            [global::ProtoBuf.ProtoEnum(Name=@"BREAK_BY_SELF", Value=0)]
            BREAK_BY_SELF = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"BREAK_ALL", Value=1)]
            BREAK_ALL = 1
        }
    }
}
