/*
 * Defines a protobuf-net message with one required player id and eight optional fields. These hold
 * a player's level, appearance ids, stage, a card payload carried as a string, and a battle index.
 * Each property only reads or writes its backing field. The string fields start as the empty
 * string to match their DefaultValue, so missing strings read back as empty rather than null.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.ComponentModel;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"G2F_BattleStartMsg")]
    [global::System.Serializable]
    public partial class G2F_BattleStartMsg : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Required, so it is written even when 0, while every other member here is left out when
        /// it equals its default.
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
        /// The default is the empty string, so an empty player_name is left out. The _player_name
        /// initializer then makes a missing one read back as empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string player_name
        {
            get {
                return this._player_name;
            }
            set {
                this._player_name = value;
            }
        }
        /// <summary>
        /// Level, skin, head, pedestal and stage are all uints with default 0, so only the non-zero
        /// ones add bytes to the message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_lv
        {
            get {
                return this._player_lv;
            }
            set {
                this._player_lv = value;
            }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"player_skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_skin
        {
            get {
                return this._player_skin;
            }
            set {
                this._player_skin = value;
            }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"player_head", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint player_head
        {
            get {
                return this._player_head;
            }
            set {
                this._player_head = value;
            }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"pedestal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint pedestal
        {
            get {
                return this._pedestal;
            }
            set {
                this._pedestal = value;
            }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint stage_id
        {
            get {
                return this._stage_id;
            }
            set {
                this._stage_id = value;
            }
        }
        /// <summary>
        /// Carried as an ordinary UTF-8 string with a length prefix. This class neither encodes nor
        /// checks its contents.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"base64_cards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string base64_cards
        {
            get {
                return this._base64_cards;
            }
            set {
                this._base64_cards = value;
            }
        }
        /// <summary>
        /// Here battle_idx is optional with default 0, while in F2W_BattleEndMsg it is required at
        /// tag 1. Both are signed ints, so a value of 0 is left out of this message but always
        /// written in that one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"battle_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int battle_idx
        {
            get {
                return this._battle_idx;
            }
            set {
                this._battle_idx = value;
            }
        }
        

        /// <summary>
        /// Unknown-field store, filled during a read and written back on the next serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private uint _player_id;
        /// <summary>
        /// Both string fields start as string.Empty, so a newly built message and one read without
        /// these fields both hold an empty string.
        /// </summary>
        private string _player_name = string.Empty;
        private uint _player_lv;
        private uint _player_skin;
        private uint _player_head;
        private uint _pedestal;
        private uint _stage_id;
        private string _base64_cards = string.Empty;
        private int _battle_idx;
    }
    
}

#pragma warning restore 1591, 0612, 3021
