/*
 * Defines a protobuf-net message for a battle's result. It holds a required battle index and
 * winner id, an optional stage id and flag, and a list of BattleCupData records in cup_datas. The
 * list is created with the object and filled in place by the serializer, and the other properties
 * only wrap their backing fields.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"F2W_BattleEndMsg")]
    [global::System.Serializable]
    public partial class F2W_BattleEndMsg : object, global::ProtoBuf.IExtensible
    {
        
        
        /// <summary>
        /// battle_idx is a signed int written as a plain varint, so a negative index costs ten
        /// bytes. It is required, so 0 is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_idx
        {
            get {
                return this._battle_idx;
            }
            set {
                this._battle_idx = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"win_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint win_player_id
        {
            get {
                return this._win_player_id;
            }
            set {
                this._win_player_id = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
        /// Never null. Decoded records are appended to this list, so a second read into the same
        /// instance keeps the records from the first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.BattleCupData> _cup_datas = new global::System.Collections.Generic.List<MSG.BattleCupData>();
        /// <summary>
        /// Each BattleCupData is written as its own length-delimited entry under tag 4; two records
        /// give two such entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name=@"cup_datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.BattleCupData> cup_datas
        {
            get { return this._cup_datas; }
        }

        /// <summary>
        /// No member uses tags 5 or 6; is_enemy_round is tag 7, and its default of false is left
        /// out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_enemy_round", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_enemy_round
        {
            get {
                return this._is_enemy_round;
            }
            set {
                this._is_enemy_round = value;
            }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private int _battle_idx;
        private uint _win_player_id;
        private uint _stage_id;
        private bool _is_enemy_round;
    }
    
}

#pragma warning restore 1591, 0612, 3021
