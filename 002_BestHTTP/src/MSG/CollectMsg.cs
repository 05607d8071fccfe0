/*
 * Declares the protobuf-net message shapes for collection progress. CardThemeContent and
 * CardVersionContent each hold an id, a uint of claim flags and a time or progress value, and
 * SyncCardThemeMsg and SyncCardVersionMsg each wrap a list of them as embedded sub-messages. All
 * scalars here are uint varints, and a value of 0 is left off the wire. ItemAwardData declares no
 * fields, so on read every field it meets goes into its extension object, and on write only those
 * stored fields come out again.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// State of one collection theme.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardThemeContent")]
    public partial class CardThemeContent : global::ProtoBuf.IExtensible
    {
        public CardThemeContent() {}
        
        private uint _theme_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"theme_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint theme_id
        {
            get { return _theme_id; }
            set { _theme_id = value; }
        }
        /// <summary>
        /// Same name and type as CardVersionContent.receive_flag but at field 2 instead of 3, so
        /// the two contents cannot be parsed as each other.
        /// </summary>
        private uint _receive_flag;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"receive_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint receive_flag
        {
            get { return _receive_flag; }
            set { _receive_flag = value; }
        }
        /// <summary>
        /// A uint, so it holds 0 to 4294967295. When it is 0 it is not written and reads back as 0.
        /// </summary>
        private uint _time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint time
        {
            get { return _time; }
            set { _time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_SYNC_CARD_THEME / MSG_UPDATE_CARD_THEME.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncCardThemeMsg")]
    public partial class SyncCardThemeMsg : global::ProtoBuf.IExtensible
    {
        public SyncCardThemeMsg() {}
        
        /// <summary>
        /// Each theme is an embedded CardThemeContent under tag 0x0A. The list has only a getter,
        /// so merging into an existing instance appends rather than replaces.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.CardThemeContent> _themes = new global::System.Collections.Generic.List<global::MSG.CardThemeContent>();
        [global::ProtoBuf.ProtoMember(1, Name=@"themes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.CardThemeContent> themes
        {
            get { return _themes; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Progress of one card version; receive_flag holds the claimed rewards as bits.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CardVersionContent")]
    public partial class CardVersionContent : global::ProtoBuf.IExtensible
    {
        public CardVersionContent() {}
        
        private uint _version_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"version_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint version_id
        {
            get { return _version_id; }
            set { _version_id = value; }
        }
        /// <summary>
        /// A uint with no range check in this class; 0 is omitted on the wire.
        /// </summary>
        private uint _version_progress;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"version_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint version_progress
        {
            get { return _version_progress; }
            set { _version_progress = value; }
        }
        /// <summary>
        /// As a uint this field gives room for 32 bits. Example: 5 (binary 101) has bits 0 and 2
        /// set. When all bits are clear the value is 0 and is not written.
        /// </summary>
        private uint _receive_flag;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"receive_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint receive_flag
        {
            get { return _receive_flag; }
            set { _receive_flag = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_SYNC_CARD_VERSION / MSG_UPDATE_CARD_VERSION.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncCardVersionMsg")]
    public partial class SyncCardVersionMsg : global::ProtoBuf.IExtensible
    {
        public SyncCardVersionMsg() {}
        
        /// <summary>
        /// Works like SyncCardThemeMsg.themes: embedded CardVersionContent items in order, appended
        /// to this list when decoded.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.CardVersionContent> _versions = new global::System.Collections.Generic.List<global::MSG.CardVersionContent>();
        [global::ProtoBuf.ProtoMember(1, Name=@"versions", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.CardVersionContent> versions
        {
            get { return _versions; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Item of GetThemeRewardResMsg.itemcontent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ItemAwardData")]
    public partial class ItemAwardData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The only member is the extension store, so a new instance serializes to zero bytes.
        /// </summary>
        public ItemAwardData() {}
        
        /// <summary>
        /// After a read, every field of an ItemAwardData is kept here by field number. Values have
        /// to be fetched through protobuf-net's Extensible helpers, because the class has no
        /// properties for them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
