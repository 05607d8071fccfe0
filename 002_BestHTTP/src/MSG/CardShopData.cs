/*
 * Defines the protobuf-net message for a card shop's header data, used as the shopdata member of
 * OpenCardShopResMsg and SyncCardShopMsg. Four members, tags 1 to 4, are required. The other six
 * are optional and carry defaults. Each property only reads or writes its private backing field,
 * and the store behind GetExtensionObject keeps any tags this class does not know through a read
 * and a later write.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.ComponentModel;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"CardShopData")]
    [global::System.Serializable]
    public partial class CardShopData : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Required members are written on every serialization, even when the value is 0. Unlike
        /// the optional members, they have no DefaultValue to compare against.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint player_id
        {
            get {
                return this._player_id;
            }
            set {
                this._player_id = value;
            }
        }
        
        /// <summary>
        /// This required string has no initializer, so s_name is null on a new object until it is
        /// set or read from the wire. On the wire it is UTF-8 text with a length prefix.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"s_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string s_name
        {
            get {
                return this._s_name;
            }
            set {
                this._s_name = value;
            }
        }
        
        /// <summary>
        /// card_type is carried as a bare uint. This class names no set of allowed values for it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"card_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint card_type
        {
            get {
                return this._card_type;
            }
            set {
                this._card_type = value;
            }
        }
        
        /// <summary>
        /// A uint varint takes at most five bytes, for values up to 4294967295.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint end_time
        {
            get {
                return this._end_time;
            }
            set {
                this._end_time = value;
            }
        }
        
        /// <summary>
        /// The default is the empty string, which matches the _merchant_name initializer. So an
        /// empty name is not written, and a missing one reads back as empty rather than null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"merchant_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string merchant_name
        {
            get {
                return this._merchant_name;
            }
            set {
                this._merchant_name = value;
            }
        }
        /// <summary>
        /// The icon, count, id, border and level members that follow are all uints with default 0,
        /// so any of them left at 0 adds no bytes to the message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"merchant_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint merchant_icon
        {
            get {
                return this._merchant_icon;
            }
            set {
                this._merchant_icon = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"card_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint card_num
        {
            get {
                return this._card_num;
            }
            set {
                this._card_num = value;
            }
        }
        
        /// <summary>
        /// The Name text is the schema name, while tag 8 is what the binary format uses. Renaming
        /// the C# property alone leaves the wire format unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"sepcial_card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint sepcial_card_id
        {
            get {
                return this._sepcial_card_id;
            }
            set {
                this._sepcial_card_id = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"merchant_iconBorder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint merchant_iconBorder
        {
            get {
                return this._merchant_iconBorder;
            }
            set {
                this._merchant_iconBorder = value;
            }
        }
        /// <summary>
        /// protobuf-net orders its output by tag, not by where a member is declared.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"sepcial_card_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint sepcial_card_lv
        {
            get {
                return this._sepcial_card_lv;
            }
            set {
                this._sepcial_card_lv = value;
            }
        }
        
        /// <summary>
        /// Unknown-field store, filled during a read and written back out on the next
        /// serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private uint _player_id;
        /// <summary>
        /// Unlike _merchant_name, _s_name has no initializer, so it stays null on a newly built
        /// object.
        /// </summary>
        private string _s_name;
        private uint _card_type;
        private uint _end_time;
        private string _merchant_name = string.Empty;
        private uint _merchant_icon;
        private uint _card_num;
        private uint _sepcial_card_id;
        private uint _merchant_iconBorder;
        private uint _sepcial_card_lv;
    }
    
}

#pragma warning restore 1591, 0612, 3021
