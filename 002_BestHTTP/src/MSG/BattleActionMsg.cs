/*
 * Defines the protobuf-net contracts for battle turns: requests to call a card, move, attack, use
 * a card or end the turn, and the replies and notifications for round begin, round end, each
 * action and action errors. The replies nest shared pieces. Each reply holds a list of
 * msg_TriggerSkillResult, which in turn holds its own effect list, and also a flat effects list.
 * NotifyRoundBeginMsg adds one PlayerRoundData per player. The classes hold data only; the
 * serializer matches fields by ProtoMember number, never by property name. Five messages carry a
 * required msg_idx and one a required errType; every other scalar is optional and is left off the
 * wire when it equals its default.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// One triggered skill and the effects it produced.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_TriggerSkillResult")]
    public partial class msg_TriggerSkillResult : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net creates an instance through this constructor before it reads any field. A
        /// field missing from the bytes keeps its initial value, so it reads back as 0, null or an
        /// empty list rather than failing.
        /// </summary>
        public msg_TriggerSkillResult() {}
        
        /// <summary>
        /// Declared int here, while the other messages in this document use uint for player_id.
        /// Under TwosComplement a negative value is written as a ten-byte varint, and 0 equals the
        /// default, so it is not written at all.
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
        /// Tag 2. A reader that finds no tag 2 leaves this at 0, so a skill id of 0 cannot be told
        /// apart from a skill id that was never sent.
        /// </summary>
        private uint _skill_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }
        /// <summary>
        /// A null message field is not written. A result sent without a target therefore arrives
        /// with target null, and readers must check it before using it.
        /// </summary>
        private global::MSG.TargetData _target = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.TargetData target
        {
            get { return _target; }
            set { _target = value; }
        }
        /// <summary>
        /// Repeated tag 4 with no IsRequired, so an empty list writes nothing. The list is created
        /// with the object and the property has no setter, so callers fill it with Add. The
        /// deserializer appends each incoming element to this same instance.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> _result = new global::System.Collections.Generic.List<global::MSG.msg_EffectResultData>();
        [global::ProtoBuf.ProtoMember(4, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> result
        {
            get { return _result; }
        }
        /// <summary>
        /// Keeps any fields whose tags this class does not declare, so a message from a wider
        /// schema can be read and written back without losing them. GetExtensionObject creates the
        /// holder only when createIfMissing is true; otherwise it may return null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// One player's state at the start of a round.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerRoundData")]
    public partial class PlayerRoundData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The serializer uses this constructor for every PlayerRoundData it reads out of
        /// NotifyRoundBeginMsg.playerDatas.
        /// </summary>
        public PlayerRoundData() {}
        
        /// <summary>
        /// Unsigned varint, so values run from 0 to 4294967295. For example, 300 is written as the
        /// two bytes 0xAC 0x02, and 0 is omitted because it equals the default.
        /// </summary>
        private uint _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Like the other optional scalars here, 0 is the default and is not written. A round in
        /// which power is 0 sends no tag 2, and the reader sees 0.
        /// </summary>
        private uint _power;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint power
        {
            get { return _power; }
            set { _power = value; }
        }
        /// <summary>
        /// Tag 3, an unsigned varint. It cannot carry a negative amount; a value of 0 reads back
        /// the same as one that was never sent.
        /// </summary>
        private uint _add_cost;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"add_cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint add_cost
        {
            get { return _add_cost; }
            set { _add_cost = value; }
        }
        /// <summary>
        /// Tags 4 and 5 are separate repeated fields. Each list keeps its own element order on the
        /// wire, and each reads back empty, never null, when nothing was sent for it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.HandCardData> _addCards = new global::System.Collections.Generic.List<global::MSG.HandCardData>();
        [global::ProtoBuf.ProtoMember(4, Name=@"addCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.HandCardData> addCards
        {
            get { return _addCards; }
        }
        private readonly global::System.Collections.Generic.List<global::MSG.HandCardData> _dropCards = new global::System.Collections.Generic.List<global::MSG.HandCardData>();
        [global::ProtoBuf.ProtoMember(5, Name=@"dropCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.HandCardData> dropCards
        {
            get { return _dropCards; }
        }
        /// <summary>
        /// Same unknown-field holder as in msg_TriggerSkillResult. It stays null until the
        /// serializer or a caller asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_NOTIFY_ROUND_BEGIN / MSG_SYNC_CUR_ROUND_DATA.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NotifyRoundBeginMsg")]
    public partial class NotifyRoundBeginMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts with empty playerDatas, results and effects lists and a msg_idx of 0, which the
        /// reader overwrites from tag 7.
        /// </summary>
        public NotifyRoundBeginMsg() {}
        
        /// <summary>
        /// Tag 1, an unsigned varint. Omitted when 0, so a reader cannot tell player 0 from an
        /// absent player_id.
        /// </summary>
        private uint _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Unsigned, so it cannot go below zero. A value of 0 is skipped when written, and the
        /// reader sees 0 either way.
        /// </summary>
        private uint _left_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint left_time
        {
            get { return _left_time; }
            set { _left_time = value; }
        }
        /// <summary>
        /// One entry per PlayerRoundData, written and read back in list order. Nothing in this
        /// class prevents two entries from sharing a player_id or forces one entry per player.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.PlayerRoundData> _playerDatas = new global::System.Collections.Generic.List<global::MSG.PlayerRoundData>();
        [global::ProtoBuf.ProtoMember(3, Name=@"playerDatas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.PlayerRoundData> playerDatas
        {
            get { return _playerDatas; }
        }
        /// <summary>
        /// Each skill result carries its own nested effect list. The effects list below holds
        /// effect results that sit outside any skill result, so a reader has to walk both lists to
        /// see every effect.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> _results = new global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult>();
        [global::ProtoBuf.ProtoMember(4, Name=@"results", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> results
        {
            get { return _results; }
        }
        private readonly global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> _effects = new global::System.Collections.Generic.List<global::MSG.msg_EffectResultData>();
        [global::ProtoBuf.ProtoMember(5, Name=@"effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> effects
        {
            get { return _effects; }
        }
        /// <summary>
        /// A bool under DataFormat.Default is written as varint 1 when true. False is the default
        /// and is omitted, so the flag is only on the wire when it is set.
        /// </summary>
        private bool _is_enemy_drop_hp;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_enemy_drop_hp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_enemy_drop_hp
        {
            get { return _is_enemy_drop_hp; }
            set { _is_enemy_drop_hp = value; }
        }
        /// <summary>
        /// Required: every handler passes it to ProxyRoom.SetCurMsgIdx as soon as the reply arrives.
        /// </summary>
        private int _msg_idx;
        /// <summary>
        /// IsRequired = true makes protobuf-net write tag 7 even when msg_idx is 0. There is no
        /// DefaultValueAttribute, unlike the optional fields above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        /// <summary>
        /// Unknown-field holder for this notification, created on demand by GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_NOTIFY_ROUND_END.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NotifyRoundEndMsg")]
    public partial class NotifyRoundEndMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Has no player id or timer. The message holds only skill results, loose effects and
        /// msg_idx, so its tags start at 1 with results.
        /// </summary>
        public NotifyRoundEndMsg() {}
        
        /// <summary>
        /// Tag 1 here, but tag 4 in NotifyRoundBeginMsg. The same list of msg_TriggerSkillResult
        /// sits under a different number in each message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> _results = new global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult>();
        [global::ProtoBuf.ProtoMember(1, Name=@"results", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> results
        {
            get { return _results; }
        }
        /// <summary>
        /// Effect results not attached to any entry in results. The list is empty, not null, when
        /// none arrive.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> _effects = new global::System.Collections.Generic.List<global::MSG.msg_EffectResultData>();
        [global::ProtoBuf.ProtoMember(2, Name=@"effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> effects
        {
            get { return _effects; }
        }
        /// <summary>
        /// Required: every handler passes it to ProxyRoom.SetCurMsgIdx as soon as the reply arrives.
        /// </summary>
        private int _msg_idx;
        /// <summary>
        /// msg_idx has a different tag in each message: 7, 3, 10, 11 and 9 in file order. Code must
        /// read it through each type's property and cannot rely on one shared tag number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACTION_CALL_REQ: summon the hand card at index onto callpos.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActionCallReqMsg")]
    public partial class ActionCallReqMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// All three fields start at their defaults: index 0, with callpos and target null.
        /// </summary>
        public ActionCallReqMsg() {}
        
        /// <summary>
        /// Unsigned, so a hand index cannot be negative. Index 0 equals the default and is not
        /// written, so a request for the first card sends no tag 1, yet the reader still gets 0.
        /// </summary>
        private uint _index;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Optional message. It is left null, and nothing is sent for tag 2, unless the caller
        /// assigns a PosData.
        /// </summary>
        private global::MSG.PosData _callpos = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"callpos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.PosData callpos
        {
            get { return _callpos; }
            set { _callpos = value; }
        }
        /// <summary>
        /// Optional. A call with no target leaves this null, and the reader gets null rather than
        /// an empty TargetData.
        /// </summary>
        private global::MSG.TargetData _target = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.TargetData target
        {
            get { return _target; }
            set { _target = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACTION_CALL_RES.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActionCallResMsg")]
    public partial class ActionCallResMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The reader fills this from the reply bytes. Any tag that is missing leaves its field at
        /// 0, null or an empty list.
        /// </summary>
        public ActionCallResMsg() {}
        
        /// <summary>
        /// Tag 1, an unsigned varint, omitted when 0.
        /// </summary>
        private uint _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// card_id, card_lv and card_idx are independent unsigned tags 2 to 4. Each is dropped from
        /// the wire when 0, so a level of 0 and a missing level read back alike.
        /// </summary>
        private uint _card_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint card_id
        {
            get { return _card_id; }
            set { _card_id = value; }
        }
        private uint _card_lv;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"card_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint card_lv
        {
            get { return _card_lv; }
            set { _card_lv = value; }
        }
        private uint _card_idx;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"card_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint card_idx
        {
            get { return _card_idx; }
            set { _card_idx = value; }
        }
        /// <summary>
        /// Tag 5 here, while ActionCallReqMsg sends callpos as tag 2. Only the property name
        /// matches; the bytes of the two messages do not line up.
        /// </summary>
        private global::MSG.PosData _callpos = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"callpos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.PosData callpos
        {
            get { return _callpos; }
            set { _callpos = value; }
        }
        /// <summary>
        /// A signed int under TwosComplement. A negative index such as -1 is written as ten bytes
        /// rather than one, and 0 is the default and is omitted.
        /// </summary>
        private int _hero_idx;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hero_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int hero_idx
        {
            get { return _hero_idx; }
            set { _hero_idx = value; }
        }
        /// <summary>
        /// An unsigned varint. For example, 7 is written as a single byte; 0 is not written at all.
        /// </summary>
        private uint _curr_cost;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"curr_cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint curr_cost
        {
            get { return _curr_cost; }
            set { _curr_cost = value; }
        }
        /// <summary>
        /// Tag 8. Each msg_TriggerSkillResult inside brings its own effect list, and the flat
        /// effects list follows at tag 9.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> _results = new global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult>();
        [global::ProtoBuf.ProtoMember(8, Name=@"results", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> results
        {
            get { return _results; }
        }
        private readonly global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> _effects = new global::System.Collections.Generic.List<global::MSG.msg_EffectResultData>();
        [global::ProtoBuf.ProtoMember(9, Name=@"effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> effects
        {
            get { return _effects; }
        }
        /// <summary>
        /// Required: every handler passes it to ProxyRoom.SetCurMsgIdx as soon as the reply arrives.
        /// </summary>
        private int _msg_idx;
        /// <summary>
        /// Required, so tag 10 is always written, even when the index is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        /// <summary>
        /// Unknown-field holder, null until requested with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACTION_MOVE_REQ.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActionMoveReqMsg")]
    public partial class ActionMoveReqMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both positions start null and are only written once the caller assigns them.
        /// </summary>
        public ActionMoveReqMsg() {}
        
        /// <summary>
        /// from and to are independent optional messages. Either can arrive null if the sender left
        /// it unset, so handlers must check both.
        /// </summary>
        private global::MSG.PosData _from = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"from", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.PosData from
        {
            get { return _from; }
            set { _from = value; }
        }
        private global::MSG.PosData _to = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"to", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.PosData to
        {
            get { return _to; }
            set { _to = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACTION_MOVE_RES.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActionMoveResMsg")]
    public partial class ActionMoveResMsg : global::ProtoBuf.IExtensible
    {
        public ActionMoveResMsg() {}
        
        /// <summary>
        /// Starts with the three hero indexes at 0, both flags false and both lists empty.
        /// </summary>
        private uint _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Tags 2 and 3 here, while ActionMoveReqMsg uses tags 1 and 2. The positions are matched
        /// by property, not by tag number.
        /// </summary>
        private global::MSG.PosData _from = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"from", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.PosData from
        {
            get { return _from; }
            set { _from = value; }
        }
        private global::MSG.PosData _to = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"to", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.PosData to
        {
            get { return _to; }
            set { _to = value; }
        }
        /// <summary>
        /// hero_idx, from_hero_id and to_hero_idx are separate signed tags 4 to 6. Each is omitted
        /// at 0, and a negative value takes ten bytes on the wire.
        /// </summary>
        private int _hero_idx;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"hero_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int hero_idx
        {
            get { return _hero_idx; }
            set { _hero_idx = value; }
        }
        private int _from_hero_id;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"from_hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int from_hero_id
        {
            get { return _from_hero_id; }
            set { _from_hero_id = value; }
        }
        private int _to_hero_idx;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"to_hero_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int to_hero_idx
        {
            get { return _to_hero_idx; }
            set { _to_hero_idx = value; }
        }
        /// <summary>
        /// is_moved and is_attacked are independent flags, each omitted when false. Nothing here
        /// ties them together, so a reply may set both, one or neither.
        /// </summary>
        private bool _is_moved;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_moved", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_moved
        {
            get { return _is_moved; }
            set { _is_moved = value; }
        }
        private bool _is_attacked;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"is_attacked", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_attacked
        {
            get { return _is_attacked; }
            set { _is_attacked = value; }
        }
        /// <summary>
        /// Tag 9. It is empty rather than null when no skill fired, so iterating it needs no null
        /// check.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> _results = new global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult>();
        [global::ProtoBuf.ProtoMember(9, Name=@"results", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> results
        {
            get { return _results; }
        }
        /// <summary>
        /// Tag 10. These effect results are not attached to any skill result in the results list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> _effects = new global::System.Collections.Generic.List<global::MSG.msg_EffectResultData>();
        [global::ProtoBuf.ProtoMember(10, Name=@"effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> effects
        {
            get { return _effects; }
        }
        /// <summary>
        /// Required: every handler passes it to ProxyRoom.SetCurMsgIdx as soon as the reply arrives.
        /// </summary>
        private int _msg_idx;
        /// <summary>
        /// Required tag 11, always written, including when the value is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACTION_ATTACK_REQ (reply: ActionAttackResMsg).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActionAttackReqMsg")]
    public partial class ActionAttackReqMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The serializer creates the request here; from and target stay null until they are
        /// assigned.
        /// </summary>
        public ActionAttackReqMsg() {}
        
        /// <summary>
        /// Optional position. It is left off the wire when null, and the reader then sees null.
        /// </summary>
        private global::MSG.PosData _from = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"from", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.PosData from
        {
            get { return _from; }
            set { _from = value; }
        }
        /// <summary>
        /// Tag 2, the same TargetData type that the call and use messages send.
        /// </summary>
        private global::MSG.TargetData _target = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.TargetData target
        {
            get { return _target; }
            set { _target = value; }
        }
        /// <summary>
        /// 0 is the default and is omitted. An attack sent without setting skill_id therefore reads
        /// back the same as one sent with skill 0.
        /// </summary>
        private uint _skill_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACTION_USE_REQ: use the hand card at index.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActionUseReqMsg")]
    public partial class ActionUseReqMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// index starts at 0 and target starts null.
        /// </summary>
        public ActionUseReqMsg() {}
        
        /// <summary>
        /// Unsigned hand index, omitted when 0. The first card in the hand is requested by sending
        /// no tag 1 at all.
        /// </summary>
        private uint _index;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Optional. It reads back null when the request was sent without a target.
        /// </summary>
        private global::MSG.TargetData _target = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.TargetData target
        {
            get { return _target; }
            set { _target = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACTION_USE_RES.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActionUseResMsg")]
    public partial class ActionUseResMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Fields start at their defaults, and the serializer overwrites each one it finds in the
        /// bytes.
        /// </summary>
        public ActionUseResMsg() {}
        
        private uint _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Named cardid here and card_id in ActionCallResMsg. The wire uses only tag numbers, so
        /// the two names affect code and not the bytes.
        /// </summary>
        private uint _cardid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cardid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cardid
        {
            get { return _cardid; }
            set { _cardid = value; }
        }
        /// <summary>
        /// level and idx are unsigned tags 3 and 4. Each reads 0 when it was not sent.
        /// </summary>
        private uint _level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        private uint _idx;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint idx
        {
            get { return _idx; }
            set { _idx = value; }
        }
        /// <summary>
        /// Tag 5, optional. The reader gets null when the reply carries no target.
        /// </summary>
        private global::MSG.TargetData _target = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public global::MSG.TargetData target
        {
            get { return _target; }
            set { _target = value; }
        }
        /// <summary>
        /// Tag 6, an unsigned varint. It is skipped when 0, so a cost of 0 arrives as an absent
        /// field.
        /// </summary>
        private uint _curr_cost;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"curr_cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint curr_cost
        {
            get { return _curr_cost; }
            set { _curr_cost = value; }
        }
        /// <summary>
        /// Tag 7. Each entry holds its own effect list inside it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> _results = new global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult>();
        [global::ProtoBuf.ProtoMember(7, Name=@"results", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_TriggerSkillResult> results
        {
            get { return _results; }
        }
        /// <summary>
        /// Tag 8. This list holds effects outside the skill results, so a reader walks both lists
        /// to see every effect.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> _effects = new global::System.Collections.Generic.List<global::MSG.msg_EffectResultData>();
        [global::ProtoBuf.ProtoMember(8, Name=@"effects", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.msg_EffectResultData> effects
        {
            get { return _effects; }
        }
        /// <summary>
        /// Required: every handler passes it to ProxyRoom.SetCurMsgIdx as soon as the reply arrives.
        /// </summary>
        private int _msg_idx;
        /// <summary>
        /// Required tag 9, written even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int msg_idx
        {
            get { return _msg_idx; }
            set { _msg_idx = value; }
        }
        /// <summary>
        /// Holder for unknown fields, created lazily by GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_ACTION_END_REQ: end the turn.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActionEndReqMsg")]
    public partial class ActionEndReqMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Declares no fields, so a serialized instance is zero bytes. It carries meaning only
        /// through which message it is.
        /// </summary>
        public ActionEndReqMsg() {}
        
        /// <summary>
        /// The only state this class holds. It stays null unless unknown fields arrive or a caller
        /// requests the holder with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_NOTIFY_ACTION_ERR: an ACTION_ERR_TYPE value.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NotifyActionErrMsg")]
    public partial class NotifyActionErrMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// errType starts at 0 and is overwritten from tag 1 when the message is read.
        /// </summary>
        public NotifyActionErrMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private uint _errType;
        /// <summary>
        /// Because the field is required, even errType 0 is written as two bytes: the key 0x08 (tag
        /// 1, varint) followed by 0x00. A value of 5 is written as 0x08 0x05.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errType
        {
            get { return _errType; }
            set { _errType = value; }
        }
        /// <summary>
        /// Unknown-field holder, the same as on every other message in this document.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
