/*
 * Declares protobuf-net contracts for request, response and sync messages covering battle actions
 * and results, mouse and UI events, fight-process lists, cards and card groups. Each class is a
 * plain data holder: the serializer creates it through its public parameterless constructor, fills
 * each property by the tag number in its ProtoMember attribute, and writes it back the same way,
 * so tags rather than property names fix the wire layout. Scalar fields carry DefaultValue
 * attributes that match their initial values, which lets protobuf-net skip them when unchanged, so
 * a zero, false or empty string cannot be told apart from an absent field. Repeated fields are
 * get-only lists created up front, and deserialization appends into them. Every class implements
 * IExtensible, so fields with tags it does not declare are kept in a lazily created extension
 * object rather than dropped.
 */
namespace MSG
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;


    #region protobuf classes

    /// <summary>
    /// Bundles player_id, a from position, a target, the results of triggered skills, and several
    /// flags and indices into one message. Tags run 1 to 8 and then 10 to 12, and no member here
    /// declares tag 9, so a field 9 sent by a peer is kept in the extension object instead of
    /// landing in a property.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ActionAttackResMsg")]
    public class ActionAttackResMsg : IExtensible
    {
        public ActionAttackResMsg() { }

        /// <summary>
        /// Backing field for tag 1. A value of 0 equals the declared default and is not written, so
        /// the reader sees 0 whether or not the sender set it.
        /// </summary>
        private uint player_idField;

        [ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint player_id
        {
            get { return player_idField; }
            set { player_idField = value; }
        }

        /// <summary>
        /// Nested message written length-delimited under tag 2. Left null, it is omitted, and after
        /// reading a message without tag 2 it stays null, so callers must check before
        /// dereferencing it.
        /// </summary>
        private PosData _from = null;
        [ProtoMember(2, IsRequired = false, Name = @"from", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PosData from
        {
            get { return _from; }
            set { _from = value; }
        }

        /// <summary>
        /// Follows the same null rule as from: when tag 3 is absent from the wire, this property is
        /// null.
        /// </summary>
        private TargetData _target = null;
        [ProtoMember(3, IsRequired = false, Name = @"target", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TargetData target
        {
            get { return _target; }
            set { _target = value; }
        }

        /// <summary>
        /// Get-only and created once, so it is never null and the serializer fills it by appending.
        /// Each element is written as its own tag-4 entry, and an empty list writes nothing.
        /// Deserializing into an instance that already holds results adds to them rather than
        /// replacing them.
        /// </summary>
        private readonly List<msg_TriggerSkillResult> _results = new List<msg_TriggerSkillResult>();
        [ProtoMember(4, Name = @"results", DataFormat = DataFormat.Default)]
        public List<msg_TriggerSkillResult> results
        {
            get { return _results; }
        }

        private uint _curr_cost;
        [ProtoMember(5, IsRequired = false, Name = @"curr_cost", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint curr_cost
        {
            get { return _curr_cost; }
            set { _curr_cost = value; }
        }

        /// <summary>
        /// Bools use DataFormat.Default, a one-byte varint. Only true is written, because false
        /// matches the default.
        /// </summary>
        private bool _is_attacked;
        [ProtoMember(6, IsRequired = false, Name = @"is_attacked", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_attacked
        {
            get { return _is_attacked; }
            set { _is_attacked = value; }
        }

        private bool _is_moved;
        [ProtoMember(7, IsRequired = false, Name = @"is_moved", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_moved
        {
            get { return _is_moved; }
            set { _is_moved = value; }
        }

        /// <summary>
        /// Signed varint under tag 8. A negative value such as -1 takes ten bytes on the wire,
        /// because TwosComplement sign-extends to 64 bits, while 0 is skipped.
        /// </summary>
        private int _hero_idx = default(int);
        [ProtoMember(8, IsRequired = false, Name = @"hero_idx", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int hero_idx
        {
            get { return _hero_idx; }
            set { _hero_idx = value; }
        }

        private int _from_hero_id = default(int);
        [ProtoMember(10, IsRequired = false, Name = @"from_hero_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int from_hero_id
        {
            get { return _from_hero_id; }
            set { _from_hero_id = value; }
        }

        private uint _skill_id;
        [ProtoMember(11, IsRequired = false, Name = @"skill_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }

        /// <summary>
        /// msg_idx also exists on msg_BattleEndRes, but under tag 10 there. Tags belong to each
        /// class, so the number cannot be copied between contracts.
        /// </summary>
        int _msg_idx;
        [ProtoMember(12, IsRequired = false, Name = @"msg_idx", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        /// <summary>
        /// Holds unknown fields read from the wire. It is created only when GetExtensionObject is
        /// called with createIfMissing true, so a message with no unknown fields carries no extra
        /// object.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit implementation called by protobuf-net. Extensible.GetExtensionObject works
        /// through the ref field, so the lazily created store persists on this instance.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Groups unsigned reward amounts, a win flag, several signed codes and a list of msg_AwardData
    /// items. With all awards at 0, is_win false and the list empty, only non-default fields such
    /// as msg_idx reach the wire, and a reader cannot tell zero rewards from missing ones.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_BattleEndRes")]
    public class msg_BattleEndRes : IExtensible
    {
        public msg_BattleEndRes() { }

        private uint _award_gold;
        [ProtoMember(1, IsRequired = false, Name = @"award_gold", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint award_gold
        {
            get { return _award_gold; }
            set { _award_gold = value; }
        }

        private uint _award_exp;
        [ProtoMember(2, IsRequired = false, Name = @"award_exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint award_exp
        {
            get { return _award_exp; }
            set { _award_exp = value; }
        }

        private uint _award_point;
        [ProtoMember(3, IsRequired = false, Name = @"award_point", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint award_point
        {
            get { return _award_point; }
            set { _award_point = value; }
        }

        private bool _is_win;
        [ProtoMember(4, IsRequired = false, Name = @"is_win", DataFormat = DataFormat.Default)]
        [DefaultValue(false)]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }

        /// <summary>
        /// use_cards_type, the two honor fields and end_type are signed ints whose meanings this
        /// class does not define. Any negative value costs ten bytes under TwosComplement.
        /// </summary>
        private int _use_cards_type;
        [ProtoMember(5, IsRequired = false, Name = @"use_cards_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int use_cards_type
        {
            get { return _use_cards_type; }
            set { _use_cards_type = value; }
        }

        private int _cards_src_honor;
        [ProtoMember(6, IsRequired = false, Name = @"cards_src_honor", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cards_src_honor
        {
            get { return _cards_src_honor; }
            set { _cards_src_honor = value; }
        }

        private int _cards_cur_honor;
        [ProtoMember(7, IsRequired = false, Name = @"cards_cur_honor", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cards_cur_honor
        {
            get { return _cards_cur_honor; }
            set { _cards_cur_honor = value; }
        }

        private int _end_type;
        [ProtoMember(8, IsRequired = false, Name = @"end_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int end_type
        {
            get { return _end_type; }
            set { _end_type = value; }
        }

        /// <summary>
        /// Repeated under tag 9, with the same append-on-read behaviour as
        /// ActionAttackResMsg.results.
        /// </summary>
        private readonly List<msg_AwardData> _award_list = new List<msg_AwardData>();
        [ProtoMember(9, Name = @"award_list", DataFormat = DataFormat.Default)]
        public List<msg_AwardData> award_list
        {
            get { return _award_list; }
        }
        int _msg_idx;
        [ProtoMember(10, IsRequired = false, Name = @"msg_idx", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pair of signed ints under tags 1 and 2. An item whose _id and _num are both 0 serializes to
    /// an empty body, yet it still takes a list slot, because the enclosing list writes one entry
    /// per element.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_AwardData")]
    public class msg_AwardData : IExtensible
    {
        public msg_AwardData() { }

        private int __id = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int _id
        {
            get { return __id; }
            set { __id = value; }
        }

        private int __num = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"_num", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int _num
        {
            get { return __num; }
            set { __num = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// Carries _player_id and _event as varints and three floats as fixed four-byte values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"sync_MouseEvent")]
    public class sync_MouseEvent : IExtensible
    {
        public sync_MouseEvent() { }

        private int __player_id = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"_player_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int _player_id
        {
            get { return __player_id; }
            set { __player_id = value; }
        }

        private int __event = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"_event", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int _event
        {
            get { return __event; }
            set { __event = value; }
        }

        /// <summary>
        /// FixedSize stores each float as a 32-bit IEEE value, so a non-zero _x costs five bytes
        /// including its one-byte tag. A value of 0 matches the default and is skipped.
        /// </summary>
        private float __x = default(float);
        [ProtoMember(3, IsRequired = false, Name = @"_x", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float _x
        {
            get { return __x; }
            set { __x = value; }
        }

        private float __y = default(float);
        [ProtoMember(4, IsRequired = false, Name = @"_y", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float _y
        {
            get { return __y; }
            set { __y = value; }
        }

        private float __z = default(float);
        [ProtoMember(5, IsRequired = false, Name = @"_z", DataFormat = DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float _z
        {
            get { return __z; }
            set { __z = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Shaped like sync_MouseEvent, but carries a variable-length list of ints instead of three
    /// floats.
    /// </summary>
    [Serializable, ProtoContract(Name = @"sync_UiEvent")]
    public class sync_UiEvent : IExtensible
    {
        public sync_UiEvent() { }

        private int __player_id;
        [ProtoMember(1, IsRequired = false, Name = @"_player_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int _player_id
        {
            get { return __player_id; }
            set { __player_id = value; }
        }

        private int __event;
        [ProtoMember(2, IsRequired = false, Name = @"_event", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int _event
        {
            get { return __event; }
            set { __event = value; }
        }

        /// <summary>
        /// Not marked packed, so each element is written with its own tag 3. The values 1, 2, 3
        /// become six bytes, a tag byte plus a one-byte varint for each, while -1 alone takes
        /// eleven.
        /// </summary>
        private readonly List<int> __values = new List<int>();
        [ProtoMember(3, Name = @"_values", DataFormat = DataFormat.TwosComplement)]
        public List<int> _values
        {
            get { return __values; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    // 战斗回放
    [Serializable, ProtoContract(Name = @"FightProcessData")]
    public class FightProcessData : IExtensible
    {
        /// <summary>
        /// The serializer calls this parameterless constructor for each fight_list element before
        /// filling its two fields.
        /// </summary>
        public FightProcessData() { }

        /// <summary>
        /// Signed varint under tag 1. It is the only information in this class about how msg_base64
        /// should be read.
        /// </summary>
        private int _msg_type = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"msg_type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int msg_type
        {
            get { return _msg_type; }
            set { _msg_type = value; }
        }

        /// <summary>
        /// Plain string field, written as length-delimited UTF-8. The class does no encoding or
        /// decoding of its content. Starting at "" matches the DefaultValue, so an empty payload is
        /// not written.
        /// </summary>
        private string _msg_base64 = "";
        [ProtoMember(2, IsRequired = false, Name = @"msg_base64", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string msg_base64
        {
            get { return _msg_base64; }
            set { _msg_base64 = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps a list of FightProcessData. The wire keeps element order, so readers get the entries
    /// in the sequence the sender added them.
    /// </summary>
    [Serializable, ProtoContract(Name = @"msg_ResFightProcess")]
    public class msg_ResFightProcess : IExtensible
    {
        public msg_ResFightProcess() { }

        private readonly List<FightProcessData> _fight_list = new List<FightProcessData>();
        [ProtoMember(1, Name = @"fight_list", DataFormat = DataFormat.Default)]
        public List<FightProcessData> fight_list
        {
            get { return _fight_list; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The type field is a plain uint, not the nested SYNC_TYPE enum, so readers cast it, for
    /// example (SyncCardMsg.SYNC_TYPE)msg.type. A value of 3 becomes UPDATE, while a value above 3
    /// casts without error to an unnamed enum value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SyncCardMsg")]  //卡牌同步
    public class SyncCardMsg : IExtensible
    {
        public SyncCardMsg() { }

        /// <summary>
        /// Because 0 is both the DefaultValue and SYNC_TYPE.INIT, an INIT message sends no type
        /// field at all, and the reader's zero-initialized field yields INIT.
        /// </summary>
        private uint _type;
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Uses the same get-only list pattern. A message with an empty cards list serializes to
        /// just the type field, or to nothing when type is INIT.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SyncCardMsg.CardData> _cards = new global::System.Collections.Generic.List<SyncCardMsg.CardData>();
        [ProtoMember(2, Name = @"cards", DataFormat = DataFormat.Default)]
        public List<SyncCardMsg.CardData> cards
        {
            get { return _cards; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Nested contract with five unsigned varint fields. Nesting it in SyncCardMsg only scopes
        /// its C# name; inside the cards list it is serialized like any standalone message.
        /// </summary>
        [Serializable, ProtoContract(Name = @"CardData")]
        public class CardData : IExtensible
        {
            public CardData() { }

            private uint _uuid;
            [ProtoMember(1, IsRequired = false, Name = @"uuid", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue((uint)0)]
            public uint uuid
            {
                get { return _uuid; }
                set { _uuid = value; }
            }

            private uint _id;
            [ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue((uint)0)]
            public uint id
            {
                get { return _id; }
                set { _id = value; }
            }

            private uint _level;
            [ProtoMember(3, IsRequired = false, Name = @"level", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue((uint)0)]
            public uint level
            {
                get { return _level; }
                set { _level = value; }
            }
            /// <summary>
            /// use_mask is an unsigned varint, and this class defines no bit meanings for it.
            /// </summary>
            private uint _use_mask;
            [ProtoMember(4, IsRequired = false, Name = @"use_mask", DataFormat = DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(uint))]
            public uint use_mask
            {
                get { return _use_mask; }
                set { _use_mask = value; }
            }
            /// <summary>
            /// is_bind is an unsigned integer rather than a bool, so values other than 0 and 1
            /// survive the round trip unchanged.
            /// </summary>
            private uint _is_bind;
            [ProtoMember(5, IsRequired = false, Name = @"is_bind", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue((uint)0)]
            public uint is_bind
            {
                get { return _is_bind; }
                set { _is_bind = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }


        /// <summary>
        /// Named values for SyncCardMsg.type. ProtoEnum maps each name to the number written on the
        /// wire, so renumbering an entry changes what peers decode.
        /// </summary>
        [ProtoContract(Name = @"SYNC_TYPE")]
        public enum SYNC_TYPE
        {
            [ProtoEnum(Name = @"INIT", Value = 0)]
            INIT = 0,
            [ProtoEnum(Name = @"ADD", Value = 1)]
            ADD = 1,
            [ProtoEnum(Name = @"DEL", Value = 2)]
            DEL = 2,
            [ProtoEnum(Name = @"UPDATE", Value = 3)]
            UPDATE = 3
        }

    }

    /// <summary>
    /// Shared record for a card group. It appears in SyncCardGroupMsg lists and as the single Group
    /// of UpdateCardGroupResMsg, so changing its tags affects both.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CardGroupData")]   //卡牌组合
    public class CardGroupData : IExtensible
    {
        public CardGroupData() { }

        private uint _GroupID;
        [ProtoMember(1, IsRequired = false, Name = @"GroupID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }

        private string _GroupName = "";
        [ProtoMember(2, IsRequired = false, Name = @"GroupName", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }

        /// <summary>
        /// Card UUIDs sent as repeated unsigned varints. Order and duplicates are kept exactly as
        /// added, because the list does no checking.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _CardUUID = new global::System.Collections.Generic.List<uint>();
        [ProtoMember(3, Name = @"CardUUID", DataFormat = DataFormat.TwosComplement)]
        public List<uint> CardUUID
        {
            get { return _CardUUID; }
        }

        /// <summary>
        /// Free-form string. The class neither parses it nor relates it to CardUUID.
        /// </summary>
        private string _recommend_cards = "";
        [ProtoMember(4, IsRequired = false, Name = @"recommend_cards", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string recommend_cards
        {
            get { return _recommend_cards; }
            set { _recommend_cards = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The list is the only field. An instance with no groups encodes to zero bytes, which the
    /// reader turns back into an empty Group list rather than null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SyncCardGroupMsg")]  //卡组同步
    public class SyncCardGroupMsg : IExtensible
    {
        public SyncCardGroupMsg() { }

        private readonly global::System.Collections.Generic.List<CardGroupData> _Group = new global::System.Collections.Generic.List<CardGroupData>();
        [ProtoMember(1, Name = @"Group", DataFormat = DataFormat.Default)]
        public List<CardGroupData> Group
        {
            get { return _Group; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Request carrying a GroupID and a GroupName. A GroupID of 0 is omitted on the wire and read
    /// back as 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CardGroupNameReqMsg")]  //卡组改名
    public class CardGroupNameReqMsg : IExtensible
    {
        public CardGroupNameReqMsg() { }

        private uint _GroupID;
        [ProtoMember(1, IsRequired = false, Name = @"GroupID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }

        private string _GroupName = "";
        [ProtoMember(2, IsRequired = false, Name = @"GroupName", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply echoing GroupID and GroupName, with a uint errorCode that maps onto the nested ERRCODE
    /// enum.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CardGroupNameResMsg")]  //卡组改名返回
    public class CardGroupNameResMsg : IExtensible
    {
        public CardGroupNameResMsg() { }

        /// <summary>
        /// Success is NAME_OK, which is 0 and therefore the default, so a successful reply carries
        /// no errorCode field. A reader must treat a missing field as NAME_OK.
        /// </summary>
        private uint _errorCode;
        [ProtoMember(1, IsRequired = false, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private uint _GroupID;
        [ProtoMember(2, IsRequired = false, Name = @"GroupID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }

        private string _GroupName = "";
        [ProtoMember(3, IsRequired = false, Name = @"GroupName", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string GroupName
        {
            get { return _GroupName; }
            set { _GroupName = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// Codes 1 to 4 are failures. Casting the uint errorCode works by number; for example, 3
        /// gives LENGTH_ERROR.
        /// </summary>
        [ProtoContract(Name = @"ERRCODE")]
        public enum ERRCODE
        {
            [ProtoEnum(Name = @"NAME_OK", Value = 0)]
            NAME_OK = 0,
            [ProtoEnum(Name = @"GROUP_REPEAT", Value = 1)]
            GROUP_REPEAT = 1,
            [ProtoEnum(Name = @"ERROR_NAME", Value = 2)]
            ERROR_NAME = 2,              //卡组名称中包含非法字符
            [ProtoEnum(Name = @"LENGTH_ERROR", Value = 3)]
            LENGTH_ERROR = 3,             //卡组名称字节长度过长
            [ProtoEnum(Name = @"ERR_OTHER", Value = 4)]
            ERR_OTHER = 4,
        }
    }

    /// <summary>
    /// Carries GroupID, the full CardUUID list and recommend_cards. CardGroupData uses tags 1 to 4
    /// with GroupName at 2, while here CardUUID is 2 and recommend_cards is 3, so bytes of one
    /// cannot be read as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"UpdateCardGroupReqMsg")]  //卡组调整
    public class UpdateCardGroupReqMsg : IExtensible
    {
        public UpdateCardGroupReqMsg() { }

        private uint _GroupID;
        [ProtoMember(1, IsRequired = false, Name = @"GroupID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint GroupID
        {
            get { return _GroupID; }
            set { _GroupID = value; }
        }

        private readonly global::System.Collections.Generic.List<uint> _CardUUID = new global::System.Collections.Generic.List<uint>();
        [ProtoMember(2, Name = @"CardUUID", DataFormat = DataFormat.TwosComplement)]
        public List<uint> CardUUID
        {
            get { return _CardUUID; }
        }

        private string _recommend_cards = "";
        [ProtoMember(3, IsRequired = false, Name = @"recommend_cards", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string recommend_cards
        {
            get { return _recommend_cards; }
            set { _recommend_cards = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with an errorCode and an optional CardGroupData. Group stays null whenever tag 2 is
    /// absent from the wire.
    /// </summary>
    [Serializable, ProtoContract(Name = @"UpdateCardGroupResMsg")]  //卡组调整返回
    public class UpdateCardGroupResMsg : IExtensible
    {
        public UpdateCardGroupResMsg() { }

        /// <summary>
        /// As with the rename reply, UPDATE_OK is 0, so success sends no errorCode.
        /// </summary>
        private uint _errorCode;
        [ProtoMember(1, IsRequired = false, Name = @"errorCode", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private CardGroupData _Group = null;
        [ProtoMember(2, IsRequired = false, Name = @"Group", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public CardGroupData Group
        {
            get { return _Group; }
            set { _Group = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// This ERRCODE is separate from CardGroupNameResMsg.ERRCODE. The two share ERR_OTHER = 4
        /// but differ at 1 to 3, so a code must be cast to the enum of the message it came from.
        /// </summary>
        [ProtoContract(Name = @"ERRCODE")]
        public enum ERRCODE
        {
            [ProtoEnum(Name = @"UPDATE_OK", Value = 0)]
            UPDATE_OK = 0,
            [ProtoEnum(Name = @"CARD_REEAT", Value = 1)]
            CARD_REEAT = 1,
            [ProtoEnum(Name = @"NUM_LIMIT", Value = 2)]
            NUM_LIMIT = 2,
            [ProtoEnum(Name = @"COLOUR_ERROR", Value = 3)]
            COLOUR_ERROR = 3,
            [ProtoEnum(Name = @"ERR_OTHER", Value = 4)]
            ERR_OTHER = 4
        }
    }

    /// <summary>
    /// Single-field request that names one card by uuid. A uuid of 0 produces an empty message
    /// body.
    /// </summary>
    [Serializable, ProtoContract(Name = @"UplevelCardReqMsg")]  //卡牌升级
    public class UplevelCardReqMsg : IExtensible
    {
        public UplevelCardReqMsg() { }

        private uint _uuid;
        [ProtoMember(1, IsRequired = false, Name = @"uuid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue((uint)0)]
        public uint uuid
        {
            get { return _uuid; }
            set { _uuid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    #endregion

}
