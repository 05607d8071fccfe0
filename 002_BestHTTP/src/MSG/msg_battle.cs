/*
 * Declares protobuf-net message contracts for battle traffic. None of the types holds logic:
 * protobuf-net reads their attributes to turn each object graph into tagged fields and back.
 * NotifyBattleBeginMsg is the widest graph, holding lists of PlayerBattleData, msg_FieldHero and
 * msg_FieldGridBuff, which in turn nest HandCardData, msg_BuffData and PosData.
 * msg_EffectResultData nests TargetData and msg_EffectLastData in the same way. Repeated fields
 * are get-only lists that callers fill with Add before encoding and that decoding appends to, and
 * each instance keeps its own extension slot for fields it does not recognise.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace MSG
{
    #region class NotifyBattleBeginMsg
    /// <summary>
    /// Top message of the begin notification. Each of its three lists writes one length-prefixed
    /// block per element under its own tag, so an empty list puts nothing on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NotifyBattleBeginMsg")]
    public  class NotifyBattleBeginMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor while decoding, so
        /// the field initializers below, including the empty lists, run before any field is read.
        /// </summary>
        public NotifyBattleBeginMsg() {}
        
        /// <summary>
        /// The list is readonly and created here, so it is never null. Decoding appends to it
        /// rather than replacing it, so decoding into an instance that already holds players leaves
        /// the old entries at the front.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.PlayerBattleData> _playerDatas = new global::System.Collections.Generic.List<MSG.PlayerBattleData>();
        /// <summary>
        /// Tag 1 with wire type 2 gives key byte 0x0A before every player entry. Three players
        /// produce three separate 0x0A-prefixed blocks in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"playerDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.PlayerBattleData> playerDatas
        {
            get { return _playerDatas; }
        }
  
        /// <summary>
        /// Board heroes go under tag 2 (key byte 0x12), one msg_FieldHero block per element,
        /// decoded back in the order sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_FieldHero> _field_heros = new global::System.Collections.Generic.List<MSG.msg_FieldHero>();
        [global::ProtoBuf.ProtoMember(2, Name = @"field_heros", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_FieldHero> field_heros
        {
            get { return _field_heros; }
        }
  
        /// <summary>
        /// Grid entries use tag 3 (key byte 0x1A). Each entry carries its own position and buff
        /// list, so entries do not depend on one another.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_FieldGridBuff> _field_grids = new global::System.Collections.Generic.List<MSG.msg_FieldGridBuff>();
        [global::ProtoBuf.ProtoMember(3, Name = @"field_grids", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_FieldGridBuff> field_grids
        {
            get { return _field_grids; }
        }
  
        /// <summary>
        /// Sent as a plain varint under tag 4: 300 encodes as 0x20 0xAC 0x02. A negative value
        /// takes ten bytes after the key, because TwosComplement sign-extends it to 64 bits.
        /// </summary>
        private int _msg_idx;
        /// <summary>
        /// With IsRequired false and a DefaultValue of 0, protobuf-net skips the field when it
        /// holds 0, so a receiver cannot tell a sent 0 from an absent one. The same rule holds for
        /// every scalar in this document that carries a DefaultValue.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare. It stays null
        /// until protobuf-net asks for it with createIfMissing true, and what it holds is written
        /// out again on re-encoding, so unknown fields survive a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible member. The helper receives the field by ref, so it can create the
        /// extension lazily and store it in place the first time one is needed.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class PlayerBattleData
    /// <summary>
    /// Per-player snapshot inside NotifyBattleBeginMsg. The three card lists share the HandCardData
    /// type, so only the tag tells the receiver which list an entry belongs to.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerBattleData")]
    public  class PlayerBattleData : global::ProtoBuf.IExtensible
    {
        public PlayerBattleData() {}
        
        /// <summary>
        /// player_id uses tag 1 (key byte 0x08). As a uint varint, any value up to uint.MaxValue
        /// fits in at most five bytes, and 0 is omitted.
        /// </summary>
        private uint player_idField;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(uint))]
        public uint player_id
        {
            get { return player_idField; }
            set { player_idField = value; }
        }

        /// <summary>
        /// Tags here go 1, then 3. The tag numbers, not the property order, are the wire identity,
        /// so both ends must keep them exactly as declared.
        /// </summary>
        private uint _role_hp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"role_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint role_hp
        {
            get { return _role_hp; }
            set { _role_hp = value; }
        }

        /// <summary>
        /// Tag 4 varint. Like the other uint scalars in this class, it reads back as 0 when the
        /// sender left it unset.
        /// </summary>
        private uint _power;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint power
        {
            get { return _power; }
            set { _power = value; }
        }

        /// <summary>
        /// Tag 5, key byte 0x2A per card. Entries decode in the order sent, so list positions match
        /// the sender's.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.HandCardData> _handCards = new global::System.Collections.Generic.List<MSG.HandCardData>();
        [global::ProtoBuf.ProtoMember(5, Name = @"handCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.HandCardData> handCards
        {
            get { return _handCards; }
        }
  
        /// <summary>
        /// Tag 6, key byte 0x32. Same element type as handCards, kept apart only by the tag.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.HandCardData> _useCards = new global::System.Collections.Generic.List<MSG.HandCardData>();
        [global::ProtoBuf.ProtoMember(6, Name = @"useCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.HandCardData> useCards
        {
            get { return _useCards; }
        }
  
        /// <summary>
        /// Tag 7, key byte 0x3A. It is decoded independently of the two card lists above.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.HandCardData> _leftCards = new global::System.Collections.Generic.List<MSG.HandCardData>();
        [global::ProtoBuf.ProtoMember(7, Name = @"leftCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.HandCardData> leftCards
        {
            get { return _leftCards; }
        }
  
        /// <summary>
        /// A bool travels as a varint 0 or 1 under tag 8. true is written as 0x40 0x01 and false is
        /// omitted, so decoding without the field yields false.
        /// </summary>
        private bool _at_right;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"at_right", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool at_right
        {
            get { return _at_right; }
            set { _at_right = value; }
        }

        /// <summary>
        /// Tag 9 varint, key byte 0x48. A value of 0 is never transmitted.
        /// </summary>
        private uint _player_lv;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"player_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint player_lv
        {
            get { return _player_lv; }
            set { _player_lv = value; }
        }

        /// <summary>
        /// Tag 10, key byte 0x50. Being a uint, it cannot carry a negative value.
        /// </summary>
        private uint _camp_id;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"camp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint camp_id
        {
            get { return _camp_id; }
            set { _camp_id = value; }
        }

        /// <summary>
        /// Tag 11 varint. The class does no checks across fields, so role_hp and this value travel
        /// independently of each other.
        /// </summary>
        private uint _role_hpmax;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"role_hpmax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint role_hpmax
        {
            get { return _role_hpmax; }
            set { _role_hpmax = value; }
        }

        /// <summary>
        /// Tag 12 bool, key byte 0x60, sent only when true.
        /// </summary>
        private bool _is_auto_fight;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"is_auto_fight", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_auto_fight
        {
            get { return _is_auto_fight; }
            set { _is_auto_fight = value; }
        }
        /// <summary>
        /// Unknown-field store for this class, filled lazily through the member below, as in
        /// NotifyBattleBeginMsg.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class CardSkinMsg
    /// <summary>
    /// Two-scalar message. An instance with both values at 0 encodes to zero bytes, and decoding
    /// zero bytes yields such an instance.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CardSkinMsg")]
    public  class CardSkinMsg : global::ProtoBuf.IExtensible
    {
        public CardSkinMsg() {}
        
        /// <summary>
        /// Tag 1 varint, key byte 0x08. With id 5 and skin 2, the instance encodes as 08 05 10 02.
        /// </summary>
        private uint idField;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint id
        {
            get { return idField; }
            set { idField = value; }
        }

        /// <summary>
        /// Tag 2 varint, omitted when 0.
        /// </summary>
        private uint _skin;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint skin
        {
            get { return _skin; }
            set { _skin = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class HandCardData
    /// <summary>
    /// Card entry used by the three PlayerBattleData lists and by ResChangeHandCardMsg.handCards.
    /// Its buffs nest one level further down.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"HandCardData")]
    public  class HandCardData : global::ProtoBuf.IExtensible
    {
        public HandCardData() {}
        
        /// <summary>
        /// index travels under tag 1 and is omitted at 0, so a card with index 0 and a card with no
        /// index look the same on the wire.
        /// </summary>
        private uint _index;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }

        /// <summary>
        /// Tag 2 varint, key byte 0x10.
        /// </summary>
        private uint _cardid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cardid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint cardid
        {
            get { return _cardid; }
            set { _cardid = value; }
        }

        /// <summary>
        /// Tag 3 varint, key byte 0x18.
        /// </summary>
        private uint _level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// Tag 4 nested list, with each msg_BuffData length-prefixed after key byte 0x22.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_BuffData> _buffs = new global::System.Collections.Generic.List<MSG.msg_BuffData>();
        [global::ProtoBuf.ProtoMember(4, Name = @"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_BuffData> buffs
        {
            get { return _buffs; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class msg_FieldHero
    /// <summary>
    /// Board hero record: a nested PosData, a set of scalars and a buff list. Every scalar is
    /// dropped from the wire when it holds its default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_FieldHero")]
    public  class msg_FieldHero : global::ProtoBuf.IExtensible
    {
        public msg_FieldHero() {}
        
        /// <summary>
        /// Nested under tag 1. A null pos is not written, and decoding a message without it leaves
        /// pos null, so readers must check it before using row or column. Row 2, column 3 encodes
        /// as 0A 04 08 02 10 03.
        /// </summary>
        private MSG.PosData _pos;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MSG.PosData pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// An int with TwosComplement, so a negative id costs ten bytes, while values below 128
        /// take one.
        /// </summary>
        private int _hero_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }

        /// <summary>
        /// Tag 3 int varint, key byte 0x18.
        /// </summary>
        private int _hero_lv;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"hero_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hero_lv
        {
            get { return _hero_lv; }
            set { _hero_lv = value; }
        }

        /// <summary>
        /// Tag 4 int varint. A value of 0 is omitted and reads back as 0.
        /// </summary>
        private int _hero_hp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"hero_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hero_hp
        {
            get { return _hero_hp; }
            set { _hero_hp = value; }
        }

        /// <summary>
        /// Tag 5 buff list, with key byte 0x2A before each entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_BuffData> _buffs = new global::System.Collections.Generic.List<MSG.msg_BuffData>();
        [global::ProtoBuf.ProtoMember(5, Name = @"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_BuffData> buffs
        {
            get { return _buffs; }
        }

        /// <summary>
        /// A uint under tag 6, unlike the int fields around it. A uint varint never needs the
        /// ten-byte form.
        /// </summary>
        private uint _card_index;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"card_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint card_index
        {
            get { return _card_index; }
            set { _card_index = value; }
        }

        /// <summary>
        /// Tag 7 varint, held as uint as in PlayerBattleData.
        /// </summary>
        private uint player_idField;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint player_id
        {
            get { return player_idField; }
            set { player_idField = value; }
        }

        /// <summary>
        /// Tag 8 varint, key byte 0x40.
        /// </summary>
        private uint _camp_id;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"camp_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint camp_id
        {
            get { return _camp_id; }
            set { _camp_id = value; }
        }

        /// <summary>
        /// The three bool flags under tags 9, 10 and 11 are each sent only when true.
        /// </summary>
        private bool _is_attacked;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"is_attacked", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_attacked
        {
            get { return _is_attacked; }
            set { _is_attacked = value; }
        }

        private bool _is_moved;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"is_moved", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_moved
        {
            get { return _is_moved; }
            set { _is_moved = value; }
        }

        private bool _is_backatked;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"is_backatked", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_backatked
        {
            get { return _is_backatked; }
            set { _is_backatked = value; }
        }

        /// <summary>
        /// Tag 12, key byte 0x60. As an int, it can carry negative values, at ten bytes each.
        /// </summary>
        private int _hero_atk;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"hero_atk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hero_atk
        {
            get { return _hero_atk; }
            set { _hero_atk = value; }
        }

        /// <summary>
        /// Tag 13 int varint, omitted at 0.
        /// </summary>
        private int _skill_cd;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"skill_cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int skill_cd
        {
            get { return _skill_cd; }
            set { _skill_cd = value; }
        }
        /// <summary>
        /// Tag 14, key byte 0x70. Tags up to 15 fit in a one-byte key, so every key in this class
        /// is a single byte.
        /// </summary>
        private int _hero_idx;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"hero_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hero_idx
        {
            get { return _hero_idx; }
            set { _hero_idx = value; }
        }
        /// <summary>
        /// Per-instance unknown-field store, created on first request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class msg_FieldGridBuff
    /// <summary>
    /// Grid buff record: a position plus its buff list, with no scalars. An instance with a null
    /// pos and an empty list encodes to zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_FieldGridBuff")]
    public  class msg_FieldGridBuff : global::ProtoBuf.IExtensible
    {
        public msg_FieldGridBuff() {}
        
        /// <summary>
        /// Nested under tag 1 and skipped when null. After decoding, pos is null if the sender
        /// omitted it.
        /// </summary>
        private MSG.PosData _pos;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MSG.PosData pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// Tag 2 list, key byte 0x12 per entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_BuffData> _buffs = new global::System.Collections.Generic.List<MSG.msg_BuffData>();
        [global::ProtoBuf.ProtoMember(2, Name = @"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_BuffData> buffs
        {
            get { return _buffs; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class msg_BuffData
    /// <summary>
    /// Buff entry shared by HandCardData, msg_FieldHero and msg_FieldGridBuff. It carries an index
    /// and an open list of integers whose meaning this class does not fix.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_BuffData")]
    public  class msg_BuffData : global::ProtoBuf.IExtensible
    {
        public msg_BuffData() {}
        
        /// <summary>
        /// The backing field has a double underscore because the property itself is named _idx. The
        /// wire name under tag 1 is also _idx.
        /// </summary>
        private int __idx;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int _idx
        {
            get { return __idx; }
            set { __idx = value; }
        }

        /// <summary>
        /// Repeated int under tag 2, not packed, so each value gets its own key: {5, 7} encodes as
        /// 10 05 10 07. List elements are written even when 0, and -1 takes ten bytes after its
        /// key.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _ext_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"ext_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> ext_list
        {
            get { return _ext_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class msg_NotifyChangeCard
    /// <summary>
    /// Notification with two int scalars. When both are 0, the encoding is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_NotifyChangeCard")]
    public  class msg_NotifyChangeCard : global::ProtoBuf.IExtensible
    {
        public msg_NotifyChangeCard() {}
        
        /// <summary>
        /// Tag 1 int varint: 30 encodes as 08 1E.
        /// </summary>
        private int _change_card_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"change_card_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int change_card_time
        {
            get { return _change_card_time; }
            set { _change_card_time = value; }
        }

        /// <summary>
        /// msg_idx is tag 2 here, not tag 4 as in NotifyBattleBeginMsg. Tags are fixed per message
        /// type, so fields with the same name need not share a number.
        /// </summary>
        private int _msg_idx;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class ChangeHandCardMsg
    /// <summary>
    /// Carries only a list of uint indexes. An empty list encodes to zero bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ChangeHandCardMsg")]
    public  class ChangeHandCardMsg : global::ProtoBuf.IExtensible
    {
        public ChangeHandCardMsg() {}
        
        /// <summary>
        /// Tag 1, unpacked: indexes 0 and 2 encode as 08 00 08 02. Unlike the scalar fields, list
        /// elements of 0 are still written.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _idxs = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(1, Name = @"idxs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> idxs
        {
            get { return _idxs; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class ResChangeHandCardMsg
    /// <summary>
    /// Response record pairing a player_id with two index lists and a list of HandCardData entries.
    /// Its tags run 1, 2, 3, 5, 6.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ResChangeHandCardMsg")]
    public  class ResChangeHandCardMsg : global::ProtoBuf.IExtensible
    {
        public ResChangeHandCardMsg() {}
        
        /// <summary>
        /// Tag 1 uint varint, omitted at 0.
        /// </summary>
        private uint player_idField;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint player_id
        {
            get { return player_idField; }
            set { player_idField = value; }
        }

        /// <summary>
        /// Tag 2 unpacked uint list, key byte 0x10 per element.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _idxs = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(2, Name = @"idxs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> idxs
        {
            get { return _idxs; }
        }

        /// <summary>
        /// Tag 3, key byte 0x18 per element. Kept apart from idxs only by the tag.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _left_idxs = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(3, Name = @"left_idxs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> left_idxs
        {
            get { return _left_idxs; }
        }
  
        /// <summary>
        /// Tag 5 nested list, key byte 0x2A per card.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.HandCardData> _handCards = new global::System.Collections.Generic.List<MSG.HandCardData>();
        [global::ProtoBuf.ProtoMember(5, Name = @"handCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.HandCardData> handCards
        {
            get { return _handCards; }
        }
  
        /// <summary>
        /// Tag 6, key byte 0x30, omitted when 0.
        /// </summary>
        private int _msg_idx;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class NotifyBattleEndMsg
    /// <summary>
    /// End notification made of three scalars, each dropped from the wire when 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NotifyBattleEndMsg")]
    public  class NotifyBattleEndMsg : global::ProtoBuf.IExtensible
    {
        public NotifyBattleEndMsg() {}
        
        /// <summary>
        /// uint varint under tag 1. Because 0 is not written, a receiver reading win_id 0 cannot
        /// tell whether it was sent.
        /// </summary>
        private uint _win_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"win_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint win_id
        {
            get { return _win_id; }
            set { _win_id = value; }
        }

        /// <summary>
        /// int under tag 2. A negative end_type would take ten bytes after the key.
        /// </summary>
        private int _end_type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"end_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int end_type
        {
            get { return _end_type; }
            set { _end_type = value; }
        }

        /// <summary>
        /// msg_idx is tag 3 in this message, key byte 0x18.
        /// </summary>
        private int _msg_idx;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class TargetData
    /// <summary>
    /// Target descriptor nested in msg_EffectResultData. It mixes uint and int scalars with an
    /// optional PosData.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TargetData")]
    public  class TargetData : global::ProtoBuf.IExtensible
    {
        public TargetData() {}
        
        /// <summary>
        /// Tags 1 to 3 are uint varints, each omitted at 0.
        /// </summary>
        private uint _t_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"t_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint t_type
        {
            get { return _t_type; }
            set { _t_type = value; }
        }

        private uint _t_card_type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"t_card_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint t_card_type
        {
            get { return _t_card_type; }
            set { _t_card_type = value; }
        }

        private uint _t_idx;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"t_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint t_idx
        {
            get { return _t_idx; }
            set { _t_idx = value; }
        }

        /// <summary>
        /// Nested under tag 4 (key byte 0x22). It stays null after decoding when the sender left it
        /// out.
        /// </summary>
        private MSG.PosData _pos;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MSG.PosData pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        /// <summary>
        /// t_id is an int under tag 5, unlike the uint fields above it, so it can carry negative
        /// values.
        /// </summary>
        private int _t_id;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"t_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int t_id
        {
            get { return _t_id; }
            set { _t_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class PosData
    /// <summary>
    /// Grid coordinate shared by msg_FieldHero, msg_FieldGridBuff and TargetData. Row 0, column 0
    /// encodes to zero bytes, but as a nested field it still emits its key and a length of 0 (0A 00
    /// under tag 1), so the parent decodes a non-null PosData.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PosData")]
    public  class PosData : global::ProtoBuf.IExtensible
    {
        public PosData() {}
        
        /// <summary>
        /// Tag 1 varint: row 2 gives 08 02.
        /// </summary>
        private uint _row;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"row", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint row
        {
            get { return _row; }
            set { _row = value; }
        }

        /// <summary>
        /// Tag 2 varint: column 3 gives 10 03.
        /// </summary>
        private uint _column;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"column", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint column
        {
            get { return _column; }
            set { _column = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class msg_EffectLastData
    /// <summary>
    /// Pair of scalars, held as entries of msg_EffectResultData.last.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_EffectLastData")]
    public  class msg_EffectLastData : global::ProtoBuf.IExtensible
    {
        public msg_EffectLastData() {}
        
        /// <summary>
        /// Tag 1 uint varint, omitted at 0.
        /// </summary>
        private uint _last_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"last_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint last_type
        {
            get { return _last_type; }
            set { _last_type = value; }
        }

        /// <summary>
        /// An int under tag 2, so a negative count is representable and costs ten bytes.
        /// </summary>
        private int _times;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
    #region class msg_EffectResultData
    /// <summary>
    /// Effect result: one optional TargetData, a set of scalars and two lists. Its largest tag, 11,
    /// still fits a one-byte key (0x58).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_EffectResultData")]
    public  class msg_EffectResultData : global::ProtoBuf.IExtensible
    {
        public msg_EffectResultData() {}
        
        /// <summary>
        /// Nested TargetData under tag 1, null when not sent. Readers must check it before reaching
        /// target.pos, which may itself be null.
        /// </summary>
        private MSG.TargetData _target;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MSG.TargetData target
        {
            get { return _target; }
            set { _target = value; }
        }

        /// <summary>
        /// Tag 2 uint varint, key byte 0x10.
        /// </summary>
        private uint _e_type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"e_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint e_type
        {
            get { return _e_type; }
            set { _e_type = value; }
        }

        /// <summary>
        /// int under tag 3: an e_value of -5 costs ten bytes after key 0x18.
        /// </summary>
        private int _e_value;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"e_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int e_value
        {
            get { return _e_value; }
            set { _e_value = value; }
        }

        /// <summary>
        /// Tag 4 unpacked int list, key byte 0x20 per element, with zeros still written.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _ext_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name = @"ext_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> ext_list
        {
            get { return _ext_list; }
        }
  
        /// <summary>
        /// Tag 5 nested list of msg_EffectLastData, key byte 0x2A per entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_EffectLastData> _last = new global::System.Collections.Generic.List<MSG.msg_EffectLastData>();
        [global::ProtoBuf.ProtoMember(5, Name = @"last", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_EffectLastData> last
        {
            get { return _last; }
        }

        /// <summary>
        /// player_id is an int here but a uint in the other messages. Both use a plain varint, so
        /// values from 0 to int.MaxValue encode to the same bytes either way.
        /// </summary>
        private int player_idField;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id
        {
            get { return player_idField; }
            set { player_idField = value; }
        }

        /// <summary>
        /// Tags 7 to 10 are int varints, each omitted when 0.
        /// </summary>
        private int _cur_hp;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"cur_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_hp
        {
            get { return _cur_hp; }
            set { _cur_hp = value; }
        }

        private int _add_hp;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"add_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int add_hp
        {
            get { return _add_hp; }
            set { _add_hp = value; }
        }

        private int _cur_atk;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"cur_atk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_atk
        {
            get { return _cur_atk; }
            set { _cur_atk = value; }
        }

        private int _add_atk;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"add_atk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int add_atk
        {
            get { return _add_atk; }
            set { _add_atk = value; }
        }

        /// <summary>
        /// Tag 11 int varint, key byte 0x58.
        /// </summary>
        private int _src_card_id;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"src_card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int src_card_id
        {
            get { return _src_card_id; }
            set { _src_card_id = value; }
        }
        /// <summary>
        /// Per-instance unknown-field store, filled lazily by the member below.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    #endregion
    
}
