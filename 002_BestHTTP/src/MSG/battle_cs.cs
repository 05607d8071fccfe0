/*
 * Defines protobuf-net contracts for the match, study, battle start, reconnect, connect and end
 * messages. Each class is a set of optional fields keyed by ProtoMember number. protobuf-net
 * writes only the fields whose values differ from their DefaultValue, and on read it leaves absent
 * fields at their initializers. PlayerVSData is the shared per-player record, embedded as a list
 * in both SyncExpeditionMsg and NotifyStartBattleMsg. Each PlayerVSData in turn holds a list of
 * CardSkinMsg entries, so decoding nests three levels deep. The classes have no behaviour and no
 * shared state, and each keeps its own extension object for unrecognised fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"StartMatchReqMsg")]
    [Serializable]
    public class StartMatchReqMsg : global::ProtoBuf.IExtensible
    {
        public StartMatchReqMsg() {}
        
        private uint _groupid = default(uint);
        /// <summary>
        /// A uint marked TwosComplement is written as a plain unsigned varint. For example, 300
        /// takes two bytes, and values up to 4294967295 round-trip without sign issues.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"groupid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint groupid
        {
            get { return _groupid; }
            set { _groupid = value; }
        }
        private uint _battle_type = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battle_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint battle_type
        {
            get { return _battle_type; }
            set { _battle_type = value; }
        }
        private uint _match_time = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"match_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint match_time
        {
            get { return _match_time; }
            set { _match_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::ProtoBuf.ProtoContract(Name=@"StudyReqMsg")]
    [Serializable]
    public class StudyReqMsg : global::ProtoBuf.IExtensible
    {
        public StudyReqMsg() {}
        
        /// <summary>
        /// study_id is field 1 both in this request and in StudyResMsg below. The two types share
        /// no code, so changing the number in one leaves the other unchanged.
        /// </summary>
        private uint _study_id = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"study_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint study_id
        {
            get { return _study_id; }
            set { _study_id = value; }
        }
        private uint _group_id = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint group_id
        {
            get { return _group_id; }
            set { _group_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::ProtoBuf.ProtoContract(Name=@"StudyResMsg")]
    [Serializable]
    public class StudyResMsg : global::ProtoBuf.IExtensible
    {
        public StudyResMsg() {}
        
        private uint _study_id = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"study_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint study_id
        {
            get { return _study_id; }
            set { _study_id = value; }
        }
        /// <summary>
        /// This string is written as length-delimited UTF-8. The empty-string default is skipped on
        /// write and restored when the field is absent, so a missing field never yields null,
        /// although a caller can still assign null.
        /// </summary>
        private string _player_name = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        private uint _player_lv = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_lv
        {
            get { return _player_lv; }
            set { _player_lv = value; }
        }
        private uint _head_icon = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"head_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint head_icon
        {
            get { return _head_icon; }
            set { _head_icon = value; }
        }
        /// <summary>
        /// head_frame is field 5 here but field 6 in PlayerVSData. Copying it between the two types
        /// must therefore go through the properties, not through raw bytes.
        /// </summary>
        private uint _head_frame = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"head_frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint head_frame
        {
            get { return _head_frame; }
            set { _head_frame = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }



    /// <summary>
    /// This class carries no fields, so a serialized instance is zero bytes long unless retained
    /// extension data is present.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"CancelMatchReqMsg")]
    [Serializable]
    public class CancelMatchReqMsg : global::ProtoBuf.IExtensible
    {
        public CancelMatchReqMsg() {}
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Each entry in the sides lists of SyncExpeditionMsg and NotifyStartBattleMsg is written as a
    /// length-delimited sub-message with the fields below. Adding or renumbering a field here
    /// therefore changes both outer messages at once.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PlayerVSData")]
    [Serializable]
    public class PlayerVSData : global::ProtoBuf.IExtensible
    {
        public PlayerVSData() {}
          
        /// <summary>
        /// This backing field follows a different naming pattern from its neighbours. Serialization
        /// only uses the attributed property and its number.
        /// </summary>
        private uint player_idField = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint player_id
        {
            get { return player_idField; }
            set { player_idField = value; }
        }
        private string _player_name = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        private uint _player_lv = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_lv
        {
            get { return _player_lv; }
            set { _player_lv = value; }
        }
        private uint _player_skin = default(uint);
        /// <summary>
        /// player_skin, player_head, head_frame, pedestal_id and card_back are separate optional
        /// uint fields numbered 4 to 8. Each one left at 0 is omitted, so a record with all of them
        /// at default writes none of them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"player_skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_skin
        {
            get { return _player_skin; }
            set { _player_skin = value; }
        }
        private uint _player_head = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"player_head", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_head
        {
            get { return _player_head; }
            set { _player_head = value; }
        }
        private uint _head_frame = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"head_frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint head_frame
        {
            get { return _head_frame; }
            set { _head_frame = value; }
        }
        private uint _pedestal_id = default(uint);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pedestal_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint pedestal_id
        {
            get { return _pedestal_id; }
            set { _pedestal_id = value; }
        }
        private uint _card_back = default(uint);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"card_back", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint card_back
        {
            get { return _card_back; }
            set { _card_back = value; }
        }
        private uint _match_group = default(uint);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"match_group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint match_group
        {
            get { return _match_group; }
            set { _match_group = value; }
        }
        /// <summary>
        /// This is carried as an ordinary protobuf string. Nothing here encodes or decodes its
        /// contents, so any conversion happens in the code that fills it or reads it.
        /// </summary>
        private string _base64_cards = string.Empty;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"base64_cards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string base64_cards
        {
            get { return _base64_cards; }
            set { _base64_cards = value; }
        }
        private uint _cards_colour = default(uint);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"cards_colour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cards_colour
        {
            get { return _cards_colour; }
            set { _cards_colour = value; }
        }
        
        /// <summary>
        /// Each CardSkinMsg is written as its own field 12 sub-message. The list is readonly and
        /// never null, and decoding into an instance that already has entries appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CardSkinMsg> _card_skins = new global::System.Collections.Generic.List<CardSkinMsg>();
        [global::ProtoBuf.ProtoMember(12, Name=@"card_skins", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CardSkinMsg> card_skins
        {
            get { return _card_skins; }
        }
        
        /// <summary>
        /// Unlike every other numeric field in this file, artifact starts at 10001 instead of 0,
        /// and its DefaultValue matches. So a value of 10001 is not written, a payload without
        /// field 13 decodes to 10001, and an explicit 0 differs from the default and is written. If
        /// only one of the two numbers were changed, a value equal to the new DefaultValue would be
        /// skipped on write and come back as the initializer's value.
        /// </summary>
        private uint _artifact = (uint)10001;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"artifact", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute((uint)10001)]
        public uint artifact
        {
            get { return _artifact; }
            set { _artifact = value; }
        }
        private uint _cards_fight = default(uint);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"cards_fight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint cards_fight
        {
            get { return _cards_fight; }
            set { _cards_fight = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::ProtoBuf.ProtoContract(Name=@"SyncExpeditionMsg")]
    [Serializable]
    public class SyncExpeditionMsg : global::ProtoBuf.IExtensible
    {
        public SyncExpeditionMsg() {}

        /// <summary>
        /// The property is named _state, its backing field is __state, and the contract field name
        /// is also _state. Only the number 1 is used on the wire.
        /// </summary>
        private int __state = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int _state
        {
            get { return __state; }
            set { __state = value; }
        }
        private int _cur_stage = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cur_stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int cur_stage
        {
            get { return _cur_stage; }
            set { _cur_stage = value; }
        }
        private int _tickets = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"tickets", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int tickets
        {
            get { return _tickets; }
            set { _tickets = value; }
        }
        /// <summary>
        /// A bool is written as a varint 0 or 1. false equals the default and is omitted, so false
        /// and an absent field read the same.
        /// </summary>
        private bool _is_award = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_award", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_award
        {
            get { return _is_award; }
            set { _is_award = value; }
        }
        
        /// <summary>
        /// Unlike the cur_cards of SyncArenaMsg, this list holds uint values. Each element is a
        /// separate field 5 varint, and list order is kept.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _cur_cards = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(5, Name=@"cur_cards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> cur_cards
        {
            get { return _cur_cards; }
        }

        /// <summary>
        /// Each PlayerVSData is a nested message under field 6. Entry order survives serialization,
        /// and nothing here limits how many sides there are.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerVSData> _sides = new global::System.Collections.Generic.List<PlayerVSData>();
        [global::ProtoBuf.ProtoMember(6, Name=@"sides", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerVSData> sides
        {
            get { return _sides; }
        }

        private int _change_times = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"change_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int change_times
        {
            get { return _change_times; }
            set { _change_times = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::ProtoBuf.ProtoContract(Name=@"NotifyStartBattleMsg")]
    [Serializable]
    public class NotifyStartBattleMsg : global::ProtoBuf.IExtensible
    {
        public NotifyStartBattleMsg() {}
        
        /// <summary>
        /// ip and port are carried as a string and an int. Nothing here checks their format or
        /// range, so a port outside 0 to 65535 passes through unchanged, and a negative one costs
        /// ten bytes.
        /// </summary>
        private string _ip = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        private int _port = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>
        /// room_id is an int here and in both the reconnect and connect messages below, so a value
        /// decoded from one can be copied to the others without conversion.
        /// </summary>
        private int _room_id = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }
        /// <summary>
        /// battle_type is a uint as in StartMatchReqMsg but under field 4 instead of 2. The two
        /// values decode identically through their properties.
        /// </summary>
        private uint _battle_type = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"battle_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint battle_type
        {
          get { return _battle_type; }
          set { _battle_type = value; }
        }
  
        /// <summary>
        /// This is the same kind of PlayerVSData list as SyncExpeditionMsg.sides, but under field
        /// 5. It starts empty and belongs to this instance alone.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerVSData> _sides = new global::System.Collections.Generic.List<PlayerVSData>();
        [global::ProtoBuf.ProtoMember(5, Name=@"sides", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerVSData> sides
        {
            get { return _sides; }
        }

        /// <summary>
        /// scene_id is a uint while stage_id below is an int. Both are varints on the wire, but
        /// stage_id cannot hold values above 2147483647, and a negative stage_id is written as ten
        /// bytes.
        /// </summary>
        private uint _scene_id = default(uint);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint scene_id
        {
            get { return _scene_id; }
            set { _scene_id = value; }
        }
        private int _stage_id = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int stage_id
        {
            get { return _stage_id; }
            set { _stage_id = value; }
        }
        /// <summary>
        /// This defaults to false and is omitted when false, so a payload without field 8 decodes
        /// as false.
        /// </summary>
        private bool _is_reconnet = default(bool);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"is_reconnet", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_reconnet
        {
            get { return _is_reconnet; }
            set { _is_reconnet = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Its three fields match the first three of NotifyStartBattleMsg in number and type. Bytes of
    /// a NotifyStartBattleMsg would therefore decode into this type with fields 4 to 8 kept in the
    /// extension object. In the other direction, the missing fields stay at their defaults.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"NotifyReconnetBattleMsg")]
    [Serializable]
    public class  NotifyReconnetBattleMsg : global::ProtoBuf.IExtensible
    {
        public  NotifyReconnetBattleMsg() {}
        
        private string _ip = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        private int _port = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
        private int _room_id = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::ProtoBuf.ProtoContract(Name=@"ConnetBattleReqMsg")]
    [Serializable]
    public class  ConnetBattleReqMsg : global::ProtoBuf.IExtensible
    {
        public  ConnetBattleReqMsg() {}
          
        private uint player_idField = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint player_id
        {
            get { return player_idField; }
            set { player_idField = value; }
        }
        private int _room_id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"room_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int room_id
        {
            get { return _room_id; }
            set { _room_id = value; }
        }
        /// <summary>
        /// This optional int is omitted when 0, so a request that sends 0 and one that leaves it
        /// unset look the same to the receiver.
        /// </summary>
        private int _cur_msg_idx = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cur_msg_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_msg_idx
        {
            get { return _cur_msg_idx; }
            set { _cur_msg_idx = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::ProtoBuf.ProtoContract(Name=@"EndBattleReqMsg")]
    [Serializable]
    public class  EndBattleReqMsg : global::ProtoBuf.IExtensible
    {
        public  EndBattleReqMsg() {}
        
        /// <summary>
        /// These are two independent bools. With both false the message serializes to zero bytes,
        /// and nothing here stops is_win and is_restart from both being true.
        /// </summary>
        private bool _is_win = default(bool);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }
        private bool _is_restart = default(bool);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_restart", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_restart
        {
            get { return _is_restart; }
            set { _is_restart = value; }
        }
        /// <summary>
        /// As in every class here, the extension store belongs to the instance and is created only
        /// on demand, so a newly built message carries no extension data until protobuf-net decodes
        /// unknown fields into it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
