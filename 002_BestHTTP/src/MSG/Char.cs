/*
 * Defines protobuf-net contracts for a full character snapshot, for guide progress and for a
 * flags-style enum nested in the snapshot. Each class is a plain property bag. The serializer
 * reads and writes the private backing fields through the public properties. It matches them by
 * the numeric tags in the ProtoMember attributes, not by name. SyncGuideMsg nests msg_GuideData
 * items, each written as a length-prefixed sub-message. Each class also keeps an extension object,
 * so fields with tags it does not declare are kept through a read and a later write.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncCharMsg")]
    public partial class SyncCharMsg : global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// protobuf-net creates the instance through this parameterless constructor before filling
        /// it, so every field keeps its C# default until the wire supplies a value.
        /// </summary>
        public SyncCharMsg() {}
        
        /// <summary>
        /// _name has no initializer, so a new message holds null here until the setter or the
        /// deserializer assigns a string.
        /// </summary>
        private string _name;
        /// <summary>
        /// Fields 1 to 12 are required, so they are written even when they are zero;
        /// DataFormat.Default on a string means a length-prefixed UTF-8 value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _gold;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: 300 takes two bytes (AC 02) after the
        /// one-byte tag 0x10, while any negative value such as -1 is sign-extended to 64 bits and
        /// takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gold
        {
            get { return _gold; }
            set { _gold = value; }
        }
        private int _level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _exp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        private int _diamond;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int diamond
        {
            get { return _diamond; }
            set { _diamond = value; }
        }
        private int _skin;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skin
        {
            get { return _skin; }
            set { _skin = value; }
        }
        private int _card_background;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"card_background", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_background
        {
            get { return _card_background; }
            set { _card_background = value; }
        }
        private int _icon;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        private int _head_frame;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"head_frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int head_frame
        {
            get { return _head_frame; }
            set { _head_frame = value; }
        }
        private int _ticket;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ticket
        {
            get { return _ticket; }
            set { _ticket = value; }
        }
        private int _card_exp;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"card_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int card_exp
        {
            get { return _card_exp; }
            set { _card_exp = value; }
        }
        private int _pedestal;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"pedestal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pedestal
        {
            get { return _pedestal; }
            set { _pedestal = value; }
        }
        private int _first_mask;
        /// <summary>
        /// From field 13 on, the members are optional with a default of 0, so a 0 is not written at
        /// all and a reader that finds the field absent leaves it at 0; a sent zero and an omitted
        /// field look the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"first_mask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int first_mask
        {
            get { return _first_mask; }
            set { _first_mask = value; }
        }
        private int _artifact;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"artifact", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int artifact
        {
            get { return _artifact; }
            set { _artifact = value; }
        }
        private int _vip_last_time;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"vip_last_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int vip_last_time
        {
            get { return _vip_last_time; }
            set { _vip_last_time = value; }
        }
        private int _upload_icon;
        /// <summary>
        /// Tags 16 and 17 no longer fit in one tag byte: (16 &lt;&lt; 3) | 0 = 128 needs two varint
        /// bytes, so these fields cost one byte more than tags 1 to 15.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"upload_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int upload_icon
        {
            get { return _upload_icon; }
            set { _upload_icon = value; }
        }
        private int _create_time;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int create_time
        {
            get { return _create_time; }
            set { _create_time = value; }
        }
        /// <summary>
        /// Holds wire fields whose tags this class does not declare; it stays null until the
        /// serializer or a caller asks for it with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so the extension store is reachable only through an IExtensible
        /// reference; the helper creates the object lazily and stores it through the ref field.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        /// <summary>
        /// The values are distinct powers of two (1, 2, 4), so any set of them can be OR-ed into
        /// one int without overlap: BuyCardPackage | JoinArena gives 5, and 5 &amp; CardUpLevel
        /// gives 0.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"FirstUseFun")]
        public enum FirstUseFun
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"BuyCardPackage", Value=1)]
            BuyCardPackage = 1,
            [global::ProtoBuf.ProtoEnum(Name=@"CardUpLevel", Value=2)]
            CardUpLevel = 2,
            [global::ProtoBuf.ProtoEnum(Name=@"JoinArena", Value=4)]
            JoinArena = 4
        }
        
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_GuideData")]
    public partial class msg_GuideData : global::ProtoBuf.IExtensible
    {
        
        public msg_GuideData() {}
        
        private int _guide_id;
        /// <summary>
        /// guide_id and guide_step are optional with default 0, so a zero step is never written and
        /// a reader cannot tell step 0 from a missing step.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guide_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int guide_id
        {
            get { return _guide_id; }
            set { _guide_id = value; }
        }
        private int _guide_step;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"guide_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int guide_step
        {
            get { return _guide_step; }
            set { _guide_step = value; }
        }
        /// <summary>
        /// The list is created once and has no setter, so deserializing into an existing instance
        /// appends to whatever it already holds; elements are written unpacked, each under its own
        /// field 3 tag.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _fun_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"fun_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> fun_list
        {
            get { return _fun_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncGuideMsg")]
    public partial class SyncGuideMsg : global::ProtoBuf.IExtensible
    {
        
        public SyncGuideMsg() {}
        
        /// <summary>
        /// Each guide entry is written under field 1 as its own length-prefixed msg_GuideData, in
        /// list order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_GuideData> _guide_list = new global::System.Collections.Generic.List<global::MSG.msg_GuideData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"guide_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_GuideData> guide_list
        {
            get { return _guide_list; }
        }
        
        /// <summary>
        /// This fun_list uses field 3 and no member here uses field 2, so a field 2 found on the
        /// wire goes to the extension object rather than to a property.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _fun_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"fun_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> fun_list
        {
            get { return _fun_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
