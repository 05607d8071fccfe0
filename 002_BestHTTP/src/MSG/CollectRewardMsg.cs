/*
 * Defines two protobuf-net request and response pairs with one shared shape. Each request names a
 * target by uint ids. Each response returns a uint errorCode plus a list of ItemAwardData entries
 * written as nested messages under field 2. Every scalar is optional with default 0, so a zero
 * never reaches the wire and reads back as 0.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetThemeRewardReqMsg")]
    public partial class GetThemeRewardReqMsg : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// The constructor leaves theme_id at 0, which is also the value omitted on write, so a
        /// request with no theme set serializes to no bytes apart from any extension fields.
        /// </summary>
        public GetThemeRewardReqMsg() {}
        
        private uint _theme_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"theme_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint theme_id
        {
            get { return _theme_id; }
            set { _theme_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetThemeRewardResMsg")]
    public partial class GetThemeRewardResMsg : global::ProtoBuf.IExtensible
    {
        public GetThemeRewardResMsg() {}
        
        private uint _errorCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private readonly global::System.Collections.Generic.List<global::MSG.ItemAwardData> _itemcontent = new global::System.Collections.Generic.List<global::MSG.ItemAwardData>();
        /// <summary>
        /// This read-only list is appended to during deserialization; with an empty list and a 0
        /// errorCode the whole response serializes to an empty message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"itemcontent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.ItemAwardData> itemcontent
        {
            get { return _itemcontent; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetVersionRewardReqMsg")]
    public partial class GetVersionRewardReqMsg : global::ProtoBuf.IExtensible
    {
        public GetVersionRewardReqMsg() {}
        
        private uint _version_id;
        /// <summary>
        /// version_id and version_progress are independent optional fields, so sending a progress
        /// of 0 looks the same on the wire as not sending it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"version_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint version_id
        {
            get { return _version_id; }
            set { _version_id = value; }
        }
        private uint _version_progress;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"version_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint version_progress
        {
            get { return _version_progress; }
            set { _version_progress = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetVersionRewardResMsg")]
    public partial class GetVersionRewardResMsg : global::ProtoBuf.IExtensible
    {
        
        public GetVersionRewardResMsg() {}
        
        private uint _errorCode;
        /// <summary>
        /// No enum in this file names the error values; a 0 is not written, so a missing field 1
        /// reads as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private readonly global::System.Collections.Generic.List<global::MSG.ItemAwardData> _itemcontent = new global::System.Collections.Generic.List<global::MSG.ItemAwardData>();
        /// <summary>
        /// Same tag and element type as GetThemeRewardResMsg.itemcontent, so both responses carry
        /// rewards in the same layout.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"itemcontent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.ItemAwardData> itemcontent
        {
            get { return _itemcontent; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
