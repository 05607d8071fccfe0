/*
 * Protocol buffer contracts that protobuf-net reads and writes for teams. A team record, a member
 * record and a history record are the row types, and three Sync messages each wrap one repeated
 * tag-1 list of one row type. Requests are separate small messages: the create and change messages
 * carry editable team fields, and the common request carries a CHILD_TYPE selector plus generic
 * string, integer and player slots. Scalars are optional int or string fields that are left off
 * the wire when they equal 0 or the empty string, so a receiver cannot tell a default from an
 * absent field. Error and record kinds are nested enums whose numbers are their wire values.
 */
using System;
using System.Collections.Generic;

namespace MSG {
    /// <summary>
    /// Row type for one team. Tags run 1 to 8 and then 10 to 12. A field 9 arriving on the wire
    /// matches no member, so it is held in extensionObject rather than dropped.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_TeamData")]
    public class msg_TeamData: global::ProtoBuf.IExtensible {
        public msg_TeamData() { }
        
        private int _team_id;

        /// <summary>
        /// TwosComplement on a signed int writes a plain varint. A team_id of 5 takes one byte, but
        /// any negative value is sign-extended to ten bytes. Zero is not written at all because of
        /// the DefaultValue below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_id {
            get { return _team_id; }
            set { _team_id = value; }
        }
        /// <summary>
        /// Initialised to string.Empty to match DefaultValue(""), so a fresh instance and one
        /// decoded without tag 2 both read as empty rather than null. The setter stores whatever it
        /// is given, including null.
        /// </summary>
        private string _team_name = string.Empty;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"team_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string team_name {
            get { return _team_name; }
            set { _team_name = value; }
        }
        private int _team_logo;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"team_logo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_logo {
            get { return _team_logo; }
            set { _team_logo = value; }
        }
        private int _team_condition;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"team_condition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_condition {
            get { return _team_condition; }
            set { _team_condition = value; }
        }
        private int _team_leader_id;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"team_leader_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_leader_id {
            get { return _team_leader_id; }
            set { _team_leader_id = value; }
        }
        private string _team_content = string.Empty;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"team_content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string team_content {
            get { return _team_content; }
            set { _team_content = value; }
        }
        private int _team_level;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"team_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_level {
            get { return _team_level; }
            set { _team_level = value; }
        }
        /// <summary>
        /// create_time is held as a 32-bit signed int. No unit or conversion is applied here; the
        /// value is passed through as decoded.
        /// </summary>
        private int _create_time;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int create_time {
            get { return _create_time; }
            set { _create_time = value; }
        }
        private string _team_leader_name = string.Empty;

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"team_leader_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string team_leader_name {
            get { return _team_leader_name; }
            set { _team_leader_name = value; }
        }
        /// <summary>
        /// team_member_num is a count sent alongside the record. Nothing in this type ties it to
        /// the length of any member list.
        /// </summary>
        private int _team_member_num;

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"team_member_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_member_num {
            get { return _team_member_num; }
            set { _team_member_num = value; }
        }
        private int _team_leader_dan;

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"team_leader_dan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_leader_dan {
            get { return _team_leader_dan; }
            set { _team_leader_dan = value; }
        }
        /// <summary>
        /// Lazily created store for unknown tags, such as tag 9 above. protobuf-net reaches it
        /// through GetExtensionObject and writes its contents back out when the object is
        /// serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// This is an explicit interface implementation, so it can be called only through an
        /// IExtensible reference. With createIfMissing false it returns the field as it stands,
        /// which is null until something has been stored.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Create request with only a name (tag 1) and a logo number (tag 2). An empty name is omitted
    /// entirely, so the receiver sees the same bytes as when no name is set.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_CreateTeam")]
    public class msg_CreateTeam: global::ProtoBuf.IExtensible {
        public msg_CreateTeam() { }
        
        private string _team_name = string.Empty;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"team_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string team_name {
            get { return _team_name; }
            set { _team_name = value; }
        }
        private int _team_logo;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"team_logo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_logo {
            get { return _team_logo; }
            set { _team_logo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wraps the team rows under tag 1. An empty list writes nothing, so an empty SyncTeamMsg
    /// serializes to zero bytes, apart from any kept extension data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SyncTeamMsg")]
    public class SyncTeamMsg: global::ProtoBuf.IExtensible {
        public SyncTeamMsg() { }
        
        /// <summary>
        /// The list is readonly and has only a getter, so callers fill it with Add and cannot
        /// replace it. Decoding into an existing instance appends, so a reused instance must be
        /// cleared first to hold only the new rows.
        /// </summary>
        private readonly global::System.Collections.Generic.List<msg_TeamData> __list = new global::System.Collections.Generic.List<msg_TeamData>();

        [global::ProtoBuf.ProtoMember(1, Name = @"_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<msg_TeamData> _list {
            get { return __list; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Row type for one team member, using every tag from 1 to 12. All scalars are optional and
    /// default to 0 or the empty string.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_TeamMemberData")]
    public class msg_TeamMemberData: global::ProtoBuf.IExtensible {
        public msg_TeamMemberData() { }
        
        /// <summary>
        /// team_id is carried in each member row, so one member list can hold rows with different
        /// team ids. Nothing in this type checks that they match.
        /// </summary>
        private int _team_id;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_id {
            get { return _team_id; }
            set { _team_id = value; }
        }
        private int _player_id;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _member_type;

        /// <summary>
        /// member_type is a plain int with no enum bound to it, so any value decodes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"member_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int member_type {
            get { return _member_type; }
            set { _member_type = value; }
        }
        private int _joint_time;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"joint_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int joint_time {
            get { return _joint_time; }
            set { _joint_time = value; }
        }
        private int _member_points;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"member_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int member_points {
            get { return _member_points; }
            set { _member_points = value; }
        }
        /// <summary>
        /// A player_name is written as a length-delimited UTF-8 string under tag 6 and is omitted
        /// when empty.
        /// </summary>
        private string _player_name = string.Empty;

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_name {
            get { return _player_name; }
            set { _player_name = value; }
        }
        private int _server_id;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int server_id {
            get { return _server_id; }
            set { _server_id = value; }
        }
        private int _head_icon;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"head_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int head_icon {
            get { return _head_icon; }
            set { _head_icon = value; }
        }
        private int _head_frame;

        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"head_frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int head_frame {
            get { return _head_frame; }
            set { _head_frame = value; }
        }
        private int _season_dan;

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"season_dan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int season_dan {
            get { return _season_dan; }
            set { _season_dan = value; }
        }
        private int _player_lv;

        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"player_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_lv {
            get { return _player_lv; }
            set { _player_lv = value; }
        }
        private int _last_time;

        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"last_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int last_time {
            get { return _last_time; }
            set { _last_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same single-list shape as SyncTeamMsg, with member rows under tag 1. Repeated entries keep
    /// their list order on the wire and on decode.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SyncTeamMemberMsg")]
    public class SyncTeamMemberMsg: global::ProtoBuf.IExtensible {
        public SyncTeamMemberMsg() { }
        
        /// <summary>
        /// Readonly, getter-only and appended to on decode, like the team list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_TeamMemberData> __list = new global::System.Collections.Generic.List<MSG.msg_TeamMemberData>();

        [global::ProtoBuf.ProtoMember(1, Name = @"_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_TeamMemberData> _list {
            get { return __list; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Change request with tags 1 to 3. A logo of 0 and an unset logo produce the same bytes, as do
    /// an empty and an unset team_content. For example, team_logo 0, team_condition 3 and
    /// team_content "" serialize to just the two bytes 10 03.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_ChangeTeamDataReq")]
    public class msg_ChangeTeamDataReq: global::ProtoBuf.IExtensible {
        public msg_ChangeTeamDataReq() { }
        
        private int _team_logo;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"team_logo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_logo {
            get { return _team_logo; }
            set { _team_logo = value; }
        }
        private int _team_condition;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"team_condition", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team_condition {
            get { return _team_condition; }
            set { _team_condition = value; }
        }
        private string _team_content = string.Empty;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"team_content", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string team_content {
            get { return _team_content; }
            set { _team_content = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// This class declares no fields of its own, so an instance is empty on the wire apart from
    /// kept extension data. Its purpose here is to scope the nested CODE_TYPE enum.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_TEAM_ERR")]
    public class msg_TEAM_ERR: global::ProtoBuf.IExtensible {
        public msg_TEAM_ERR() { }
        
        /// <summary>
        /// ProtoEnum Value equals the C# value for all 25 members, so a raw int and the enum
        /// convert by a plain cast.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"CODE_TYPE")]
        public enum CODE_TYPE {
            /// <summary>
            /// ERROR_OK is 0 and the other codes run from 1 to 24 without gaps, so an int can be
            /// range-checked against 0 to 24 before casting.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"ERROR_OK", Value = 0)]
            ERROR_OK = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"SAME_NAME", Value = 1)]
            SAME_NAME = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"INVALID_NAME", Value = 2)]
            INVALID_NAME = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"DIAMOND_LIMIT", Value = 3)]
            DIAMOND_LIMIT = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"TICKET_LIMIT", Value = 4)]
            TICKET_LIMIT = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"NONSUPPORT_MONEY_TYPE", Value = 5)]
            NONSUPPORT_MONEY_TYPE = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"NONE_NAME", Value = 6)]
            NONE_NAME = 6,

            [global::ProtoBuf.ProtoEnum(Name = @"WORD_LIMITE", Value = 7)]
            WORD_LIMITE = 7,

            [global::ProtoBuf.ProtoEnum(Name = @"NO_PERMISSION", Value = 8)]
            NO_PERMISSION = 8,

            [global::ProtoBuf.ProtoEnum(Name = @"ERROR_CHOICE", Value = 9)]
            ERROR_CHOICE = 9,

            [global::ProtoBuf.ProtoEnum(Name = @"WAIT_LIST", Value = 10)]
            WAIT_LIST = 10,

            [global::ProtoBuf.ProtoEnum(Name = @"FULL_PEOPLE", Value = 11)]
            FULL_PEOPLE = 11,

            [global::ProtoBuf.ProtoEnum(Name = @"NOT_EXIST", Value = 12)]
            NOT_EXIST = 12,

            [global::ProtoBuf.ProtoEnum(Name = @"HAVE_TEAM", Value = 13)]
            HAVE_TEAM = 13,

            [global::ProtoBuf.ProtoEnum(Name = @"NUM_LIMITE", Value = 14)]
            NUM_LIMITE = 14,

            [global::ProtoBuf.ProtoEnum(Name = @"TIME_LIMITE", Value = 15)]
            TIME_LIMITE = 15,

            [global::ProtoBuf.ProtoEnum(Name = @"NO_TEAM_MEMBER", Value = 16)]
            NO_TEAM_MEMBER = 16,

            [global::ProtoBuf.ProtoEnum(Name = @"YOU_NOHAVE_TEAM", Value = 17)]
            YOU_NOHAVE_TEAM = 17,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_NOT_ALLOW", Value = 18)]
            TEAM_NOT_ALLOW = 18,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_REMOVE", Value = 19)]
            TEAM_REMOVE = 19,

            [global::ProtoBuf.ProtoEnum(Name = @"INVITATION_TIMES_LIMITE", Value = 20)]
            INVITATION_TIMES_LIMITE = 20,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_LEADER_ERROR", Value = 21)]
            TEAM_LEADER_ERROR = 21,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_NORMAL_ERROR", Value = 22)]
            TEAM_NORMAL_ERROR = 22,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_LEADER_LIMITE", Value = 23)]
            TEAM_LEADER_LIMITE = 23,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_MEMBER_NOONLINE", Value = 24)]
            TEAM_MEMBER_NOONLINE = 24,
        }

        /// <summary>
        /// Holds unknown tags for this otherwise empty message, which makes it the only content
        /// such a message can carry through a read and rewrite.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// History row. msg_type is declared as int rather than RecordType, so senders cast a
    /// RecordType to int and readers cast back. An int outside the RecordType range still decodes
    /// without error.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_TeamRecord")]
    public class msg_TeamRecord: global::ProtoBuf.IExtensible {
        public msg_TeamRecord() { }
        
        [global::ProtoBuf.ProtoContract(Name = @"RecordType")]
        public enum RecordType {
            /// <summary>
            /// RecordType runs from 0 to 6. JOIN_TEAM is 0, so a record of that kind writes no
            /// msg_type field, and a reader gets 0 from the field default.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"JOIN_TEAM", Value = 0)]
            JOIN_TEAM = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"ESC_TEAM", Value = 1)]
            ESC_TEAM = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"INVITATION_TEAM", Value = 2)]
            INVITATION_TEAM = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"REMOVE_TEAM", Value = 3)]
            REMOVE_TEAM = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"ASSISTANT_CORRECT", Value = 4)]
            ASSISTANT_CORRECT = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"ASSISTANT_CANCEL", Value = 5)]
            ASSISTANT_CANCEL = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"LEADER_CORRECT", Value = 6)]
            LEADER_CORRECT = 6,
        }

        private int _msg_type;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"msg_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int msg_type {
            get { return _msg_type; }
            set { _msg_type = value; }
        }
        /// <summary>
        /// Two free-text slots with tags 2 and 3. Each defaults to the empty string and is omitted
        /// when empty.
        /// </summary>
        private string _team_record_1 = string.Empty;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"team_record_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string team_record_1 {
            get { return _team_record_1; }
            set { _team_record_1 = value; }
        }
        private string _team_record_2 = string.Empty;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"team_record_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string team_record_2 {
            get { return _team_record_2; }
            set { _team_record_2 = value; }
        }
        private int _time;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int time {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// Id keeps its capital letter in both the property and the wire name. The name is used for
        /// schema output; the binary form uses only the number 5.
        /// </summary>
        private int _Id;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Id {
            get { return _Id; }
            set { _Id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Record list wrapper with the same tag-1 list shape as the other Sync messages.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SyncTeamRecoredMsg")]
    public class SyncTeamRecoredMsg: global::ProtoBuf.IExtensible {
        public SyncTeamRecoredMsg() { }
        
        /// <summary>
        /// Readonly and getter-only. Decoding into an existing instance appends records after any
        /// already present.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_TeamRecord> __list = new global::System.Collections.Generic.List<MSG.msg_TeamRecord>();

        [global::ProtoBuf.ProtoMember(1, Name = @"_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_TeamRecord> _list {
            get { return __list; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// General team request. msg_type picks one of fifteen CHILD_TYPE kinds, and the remaining four
    /// tags carry a string, an int, a player id and a player name. The code sets no rule on which
    /// slots each kind fills.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"msg_TeamCommonReq")]
    public class msg_TeamCommonReq: global::ProtoBuf.IExtensible {
        public msg_TeamCommonReq() { }
        
        /// <summary>
        /// CHILD_TYPE values run from 0 to 14 with no gaps, and each ProtoEnum Value matches the C#
        /// value.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"CHILD_TYPE")]
        public enum CHILD_TYPE {
            [global::ProtoBuf.ProtoEnum(Name = @"OWN_TEAM_DATA_REQ", Value = 0)]
            OWN_TEAM_DATA_REQ = 0,

            [global::ProtoBuf.ProtoEnum(Name = @"MEMBER_REQ", Value = 1)]
            MEMBER_REQ = 1,

            [global::ProtoBuf.ProtoEnum(Name = @"APPLY_JOIN", Value = 2)]
            APPLY_JOIN = 2,

            [global::ProtoBuf.ProtoEnum(Name = @"REMOVE_MEMBER", Value = 3)]
            REMOVE_MEMBER = 3,

            [global::ProtoBuf.ProtoEnum(Name = @"ESC_TEAM", Value = 4)]
            ESC_TEAM = 4,

            [global::ProtoBuf.ProtoEnum(Name = @"DISSOLUTION", Value = 5)]
            DISSOLUTION = 5,

            [global::ProtoBuf.ProtoEnum(Name = @"MEMBER_CHANGE", Value = 6)]
            MEMBER_CHANGE = 6,

            [global::ProtoBuf.ProtoEnum(Name = @"MEMBER_LIST", Value = 7)]
            MEMBER_LIST = 7,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_LIST", Value = 8)]
            TEAM_LIST = 8,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_SEARCH", Value = 9)]
            TEAM_SEARCH = 9,

            [global::ProtoBuf.ProtoEnum(Name = @"APPLY_LIST_REQ", Value = 10)]
            APPLY_LIST_REQ = 10,

            [global::ProtoBuf.ProtoEnum(Name = @"APPLY_LIST_CHANGE", Value = 11)]
            APPLY_LIST_CHANGE = 11,

            [global::ProtoBuf.ProtoEnum(Name = @"CLEAN_APPLY_LIST_REQ", Value = 12)]
            CLEAN_APPLY_LIST_REQ = 12,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_NAME_CHANGE_REQ", Value = 13)]
            TEAM_NAME_CHANGE_REQ = 13,

            [global::ProtoBuf.ProtoEnum(Name = @"TEAM_INVITATION", Value = 14)]
            TEAM_INVITATION = 14,
        }

        /// <summary>
        /// Starts at OWN_TEAM_DATA_REQ, value 0, matching the DefaultValue below, so such a request
        /// omits tag 1. A new msg_TeamCommonReq() with nothing set serializes to zero bytes, and
        /// decoding zero bytes gives back OWN_TEAM_DATA_REQ.
        /// </summary>
        private MSG.msg_TeamCommonReq.CHILD_TYPE _msg_type = MSG.msg_TeamCommonReq.CHILD_TYPE.OWN_TEAM_DATA_REQ;

        /// <summary>
        /// An enum with TwosComplement is written as the varint of its number. For example,
        /// TEAM_SEARCH goes out as key 08 followed by 09.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"msg_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MSG.msg_TeamCommonReq.CHILD_TYPE.OWN_TEAM_DATA_REQ)]
        public MSG.msg_TeamCommonReq.CHILD_TYPE msg_type {
            get { return _msg_type; }
            set { _msg_type = value; }
        }
        /// <summary>
        /// str_value defaults to the empty string and is left out when empty.
        /// </summary>
        private string _str_value = string.Empty;

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"str_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string str_value {
            get { return _str_value; }
            set { _str_value = value; }
        }
        /// <summary>
        /// int_value and player_id are separate tags, 3 and 4. For example, int_value 7 and
        /// player_id 1001 encode as 18 07 then 20 E9 07, since 1001 needs two varint bytes.
        /// </summary>
        private int _int_value;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"int_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int int_value {
            get { return _int_value; }
            set { _int_value = value; }
        }
        private int _player_id;

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int player_id {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// player_name is tag 5, a length-delimited UTF-8 string. For example, a name of "ab" is
        /// written as 2A 02 61 62, and an empty name writes nothing.
        /// </summary>
        private string _player_name = string.Empty;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_name {
            get { return _player_name; }
            set { _player_name = value; }
        }
        /// <summary>
        /// Lazily created store for unknown tags, written back out on the next serialization of
        /// this request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
