/*
 * Defines the protobuf-net messages for character appearance and name. These are an appearance
 * sync, change and buy request and response pairs, a rename pair, and a batch of single stat
 * updates. The change pair both carry lists of ImageData, a type and id pair written as a nested
 * length-prefixed message. The response classes carry a uint errorCode next to a nested ERRCODE
 * enum with int values, so comparisons need a cast. UpdateCharMsg batches UpdateChar entries, each
 * naming one kind through UPDATE_CHAR_TYPE with an int value.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LookData")]
    public partial class LookData : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// protobuf-net builds the object through this constructor and then assigns looktype and
        /// appends to lookid as fields arrive.
        /// </summary>
        public LookData() {}
        
        private uint _looktype;
        /// <summary>
        /// looktype is required, so it is written even when 0; as a uint with TwosComplement it is
        /// a plain varint, so values up to 127 take one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"looktype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint looktype
        {
            get { return _looktype; }
            set { _looktype = value; }
        }
        /// <summary>
        /// The serializer appends each incoming id to this read-only list, so wire order is kept;
        /// ids are written unpacked, one tag per element, so ten ids cost at least twenty bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _lookid = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(2, Name=@"lookid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> lookid
        {
            get { return _lookid; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncLookMsg")]
    public partial class SyncLookMsg : global::ProtoBuf.IExtensible
    {
        
        public SyncLookMsg() {}
        
        /// <summary>
        /// One LookData per entry under field 1; an empty list writes nothing, so an empty
        /// SyncLookMsg serializes to no bytes apart from any stored extension fields.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.LookData> _charlook = new global::System.Collections.Generic.List<global::MSG.LookData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"charlook", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.LookData> charlook
        {
            get { return _charlook; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ImageData")]
    public partial class ImageData : global::ProtoBuf.IExtensible
    {
        
        public ImageData() {}
        
        private uint _look_type;
        /// <summary>
        /// Both ImageData fields are required and written even at 0, so the pair (0, 0) still takes
        /// four bytes inside its parent: two one-byte tags and two one-byte zeros.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"look_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint look_type
        {
            get { return _look_type; }
            set { _look_type = value; }
        }
        private uint _look_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"look_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint look_id
        {
            get { return _look_id; }
            set { _look_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeCharLookReqMsg")]
    public partial class ChangeCharLookReqMsg : global::ProtoBuf.IExtensible
    {
        
        public ChangeCharLookReqMsg() {}
        
        /// <summary>
        /// The request and the response share the ImageData element type, so entries can move
        /// between the two change_list properties without conversion.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.ImageData> _change_list = new global::System.Collections.Generic.List<global::MSG.ImageData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"change_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.ImageData> change_list
        {
            get { return _change_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeCharLookResMsg")]
    public partial class ChangeCharLookResMsg : global::ProtoBuf.IExtensible
    {
        
        public ChangeCharLookResMsg() {}
        
        private uint _errorCode;
        /// <summary>
        /// errorCode is a required uint while ERRCODE has int values, so a check reads errorCode ==
        /// (uint)ERRCODE.CHANGE_OK; because the field is required, a 0 success code is still
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private readonly global::System.Collections.Generic.List<global::MSG.ImageData> _change_list = new global::System.Collections.Generic.List<global::MSG.ImageData>();
        /// <summary>
        /// The list sits at field 2 here but at field 1 in ChangeCharLookReqMsg, because field 1 of
        /// this class carries errorCode.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"change_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.ImageData> change_list
        {
            get { return _change_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        [global::ProtoBuf.ProtoContract(Name=@"ERRCODE")]
        public enum ERRCODE
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_OK", Value=0)]
            CHANGE_OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_FAIL", Value=1)]
            CHANGE_FAIL = 1
        }
        
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyCharLookReqMsg")]
    public partial class BuyCharLookReqMsg : global::ProtoBuf.IExtensible
    {
        
        public BuyCharLookReqMsg() {}
        
        private uint _look_type;
        /// <summary>
        /// All three request fields are optional with default 0, so a field left at 0 is omitted
        /// and the reader sees 0 either way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"look_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint look_type
        {
            get { return _look_type; }
            set { _look_type = value; }
        }
        private uint _look_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"look_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint look_id
        {
            get { return _look_id; }
            set { _look_id = value; }
        }
        private uint _buy_moneytype;
        /// <summary>
        /// buy_moneytype is sent as a bare uint; no enum in this file names its values.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"buy_moneytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint buy_moneytype
        {
            get { return _buy_moneytype; }
            set { _buy_moneytype = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyCharLookResMsg")]
    public partial class BuyCharLookResMsg : global::ProtoBuf.IExtensible
    {
        
        public BuyCharLookResMsg() {}
        
        private uint _errorCode;
        /// <summary>
        /// Unlike ChangeCharLookResMsg, errorCode is optional here: BUY_OK is 0, so a successful
        /// response leaves out field 1 entirely, and reading an empty message yields BUY_OK.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private uint _look_type;
        /// <summary>
        /// look_type and look_id reuse the request's field names, but at tags 2 and 3 instead of 1
        /// and 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"look_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint look_type
        {
            get { return _look_type; }
            set { _look_type = value; }
        }
        private uint _look_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"look_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint look_id
        {
            get { return _look_id; }
            set { _look_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        [global::ProtoBuf.ProtoContract(Name=@"ERRCODE")]
        public enum ERRCODE
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_OK", Value=0)]
            BUY_OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_FAIL", Value=1)]
            BUY_FAIL = 1
        }
        
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeCharNameReqMsg")]
    public partial class ChangeCharNameReqMsg : global::ProtoBuf.IExtensible
    {
        
        public ChangeCharNameReqMsg() {}
        
        /// <summary>
        /// _char_name starts as an empty string rather than null, matching DefaultValue(""), so an
        /// unset or empty name is left off the wire and reads back as empty.
        /// </summary>
        private string _char_name = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"char_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string char_name
        {
            get { return _char_name; }
            set { _char_name = value; }
        }
        private uint _buy_moneytype;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buy_moneytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint buy_moneytype
        {
            get { return _buy_moneytype; }
            set { _buy_moneytype = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChangeCharNameResMsg")]
    public partial class ChangeCharNameResMsg : global::ProtoBuf.IExtensible
    {
        
        public ChangeCharNameResMsg() {}
        
        private uint _errorCode;
        /// <summary>
        /// Required here, so CHANGE_OK (0) is still written, unlike BuyCharLookResMsg, where a 0 is
        /// dropped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private string _char_name = string.Empty;
        /// <summary>
        /// The response returns char_name and buy_moneytype under tags 2 and 3, one above the
        /// request's tags 1 and 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"char_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string char_name
        {
            get { return _char_name; }
            set { _char_name = value; }
        }
        private uint _buy_moneytype;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"buy_moneytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint buy_moneytype
        {
            get { return _buy_moneytype; }
            set { _buy_moneytype = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        /// <summary>
        /// Seven codes from 0 to 6; errorCode is a uint, so compare with a cast such as errorCode
        /// == (uint)ERRCODE.INVALID_NAME, which is 2.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ERRCODE")]
        public enum ERRCODE
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"CHANGE_OK", Value=0)]
            CHANGE_OK = 0,
            [global::ProtoBuf.ProtoEnum(Name=@"SAME_NAME", Value=1)]
            SAME_NAME = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"INVALID_NAME", Value=2)]
            INVALID_NAME = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"DIAMOND_LIMIT", Value=3)]
            DIAMOND_LIMIT = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"TICKET_LIMIT", Value=4)]
            TICKET_LIMIT = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"NONSUPPORT_MONEY_TYPE", Value=5)]
            NONSUPPORT_MONEY_TYPE = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"NONE_NAME", Value=6)]
            NONE_NAME = 6
        }
        
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpdateChar")]
    public partial class UpdateChar : global::ProtoBuf.IExtensible
    {
        
        public UpdateChar() {}
        
        /// <summary>
        /// __type defaults to 0, which no UPDATE_CHAR_TYPE member uses, so a new UpdateChar holds
        /// no listed kind until _type is assigned; being required, it is always written.
        /// </summary>
        private UpdateChar.UPDATE_CHAR_TYPE __type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public UpdateChar.UPDATE_CHAR_TYPE _type
        {
            get { return __type; }
            set { __type = value; }
        }
        private int __value;
        /// <summary>
        /// _value is optional with default 0, so an update carrying 0 sends no field 2 and the
        /// reader still sees 0; negative values take ten bytes because TwosComplement sign-extends
        /// them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int _value
        {
            get { return __value; }
            set { __value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        /// <summary>
        /// The members run from 1 to 15 without gaps and none is 0; each one names the kind that an
        /// UpdateChar entry carries.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"UPDATE_CHAR_TYPE")]
        public enum UPDATE_CHAR_TYPE
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"GOLD", Value=1)]
            GOLD = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"LEVEL", Value=2)]
            LEVEL = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"EXP", Value=3)]
            EXP = 3,
            [global::ProtoBuf.ProtoEnum(Name=@"DIAMOND", Value=4)]
            DIAMOND = 4,
            [global::ProtoBuf.ProtoEnum(Name=@"TICKET", Value=5)]
            TICKET = 5,
            [global::ProtoBuf.ProtoEnum(Name=@"CARD_EXP", Value=6)]
            CARD_EXP = 6,
            [global::ProtoBuf.ProtoEnum(Name=@"SKIN", Value=7)]
            SKIN = 7,
            [global::ProtoBuf.ProtoEnum(Name=@"CARD_BG", Value=8)]
            CARD_BG = 8,
            [global::ProtoBuf.ProtoEnum(Name=@"ICON", Value=9)]
            ICON = 9,
            [global::ProtoBuf.ProtoEnum(Name=@"HEAD_FRAME", Value=10)]
            HEAD_FRAME = 10,
            [global::ProtoBuf.ProtoEnum(Name=@"PEDESTAL", Value=11)]
            PEDESTAL = 11,
            [global::ProtoBuf.ProtoEnum(Name=@"FIRST_USE", Value=12)]
            FIRST_USE = 12,
            [global::ProtoBuf.ProtoEnum(Name=@"ARTIFACT", Value=13)]
            ARTIFACT = 13,
            [global::ProtoBuf.ProtoEnum(Name=@"VIP_TIME", Value=14)]
            VIP_TIME = 14,
            [global::ProtoBuf.ProtoEnum(Name=@"UPLOAD_ICON", Value=15)]
            UPLOAD_ICON = 15,
            
        }
        
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpdateCharMsg")]
    public partial class UpdateCharMsg : global::ProtoBuf.IExtensible
    {
        
        public UpdateCharMsg() {}
        
        /// <summary>
        /// Each entry is written as one nested UpdateChar under field 1 and read back by appending,
        /// so a reader sees the entries in the order the sender added them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.UpdateChar> __list = new global::System.Collections.Generic.List<global::MSG.UpdateChar>();
        [global::ProtoBuf.ProtoMember(1, Name=@"_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.UpdateChar> _list
        {
            get { return __list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
