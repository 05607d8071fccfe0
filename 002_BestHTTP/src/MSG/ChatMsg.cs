/*
 * Declares the protobuf-net message shapes for chat. msg_ChatData carries one line with sender,
 * target, time and avatar fields, and SyncChatRecordMsg groups several lines under one _type.
 * msg_Lights_RES carries a notice id with a list of integer arguments and two strings. Most of the
 * numeric members are signed int written with TwosComplement, that is, as plain varints, so any
 * negative value takes ten bytes on the wire. _type is required in msg_ChatData and in
 * SyncChatRecordMsg, so it is written even when 0; the optional members are dropped when they
 * equal 0 or "".
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// One chat line (MSG_CHAT_REQ, MSG_RES_CHAT_DATA, SyncChatRecordMsg items).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_ChatData")]
    public partial class msg_ChatData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Members keep their initializers (0 or "") until protobuf-net reads a field for them.
        /// </summary>
        public msg_ChatData() {}
        
        /// <summary>
        /// A player_id of 0 is not sent. A negative id such as -1 takes ten varint bytes, because
        /// TwosComplement does not ZigZag-encode.
        /// </summary>
        private int _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Written as a length-prefixed UTF-8 string; an empty name equals the default and is
        /// omitted.
        /// </summary>
        private string _player_name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private int __type;
        /// <summary>
        /// Field 3, written as tag 0x18 and then the varint, and present even when the value is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int _type
        {
            get { return __type; }
            set { __type = value; }
        }
        /// <summary>
        /// The text of the line, sent as a length-prefixed string. When it is empty it is left out,
        /// and it reads back as "".
        /// </summary>
        private string __centent = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"_centent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string _centent
        {
            get { return __centent; }
            set { __centent = value; }
        }
        /// <summary>
        /// A signed int like player_id: 0 is omitted and negative values cost ten bytes.
        /// </summary>
        private int _to_id;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"to_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int to_id
        {
            get { return _to_id; }
            set { _to_id = value; }
        }
        /// <summary>
        /// The only unsigned scalar in msg_ChatData. It holds 0 to 4294967295 and needs at most
        /// five varint bytes.
        /// </summary>
        private uint _chat_time;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"chat_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint chat_time
        {
            get { return _chat_time; }
            set { _chat_time = value; }
        }
        private int _head_frame;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"head_frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int head_frame
        {
            get { return _head_frame; }
            set { _head_frame = value; }
        }
        /// <summary>
        /// Like head_frame, this is a signed int whose 0 value is not sent, so a reader sees 0 for
        /// both "unset" and "zero".
        /// </summary>
        private int _head_icon;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"head_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int head_icon
        {
            get { return _head_icon; }
            set { _head_icon = value; }
        }
        /// <summary>
        /// A value of 0 is left off the wire. The receiver reads an omitted share_type as 0.
        /// </summary>
        private int _share_type;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"share_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int share_type
        {
            get { return _share_type; }
            set { _share_type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_SYNC_CHAT_RECORD: the history of one channel.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncChatRecordMsg")]
    public partial class SyncChatRecordMsg : global::ProtoBuf.IExtensible
    {
        public SyncChatRecordMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private int __type;
        /// <summary>
        /// Field 1 here (tag 0x08) but field 3 in msg_ChatData; the same name means a different
        /// wire position in each class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int _type
        {
            get { return __type; }
            set { __type = value; }
        }
        /// <summary>
        /// Each chat line is embedded as a length-delimited msg_ChatData under tag 0x12. Items keep
        /// their order, and because the list has only a getter, decoding into an existing instance
        /// appends to it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_ChatData> _chat_list = new global::System.Collections.Generic.List<global::MSG.msg_ChatData>();
        [global::ProtoBuf.ProtoMember(2, Name=@"chat_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_ChatData> chat_list
        {
            get { return _chat_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_LIGHTS_LIST_RES: one scrolling notice (LightsConfig row and its arguments).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_Lights_RES")]
    public partial class msg_Lights_RES : global::ProtoBuf.IExtensible
    {
        public msg_Lights_RES() {}
        
        /// <summary>
        /// A signed int; 0 is not sent, and negative values cost ten bytes.
        /// </summary>
        private int _lights_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"lights_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int lights_id
        {
            get { return _lights_id; }
            set { _lights_id = value; }
        }
        private string _player_name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        /// <summary>
        /// Repeated ints that are not packed: every argument carries its own tag, and order is
        /// preserved on read. Example: the list [3, -1] encodes as 0x18 0x03 followed by 0x18 and
        /// ten bytes for -1.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _parameter_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"parameter_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> parameter_list
        {
            get { return _parameter_list; }
        }
        /// <summary>
        /// An empty string equals the default and is not written. The reader then gets "" from the
        /// initializer.
        /// </summary>
        private string _server_des = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"server_des", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string server_des
        {
            get { return _server_des; }
            set { _server_des = value; }
        }
        /// <summary>
        /// Holds fields this contract does not declare; it is created lazily through
        /// Extensible.GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
