#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"BattleCupData")]
    [global::System.Serializable]
    public partial class BattleCupData : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Tag 1 is written as a plain varint. IsRequired is false and the default is 0, so a
        /// player_id of 0 is not written at all, and a reader gets the same 0 from the field's
        /// initial value. A value of 300 is written as key byte 0x08 followed by the bytes 0xAC
        /// 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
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
        /// The list is readonly and created with the object, so it is never null. The serializer
        /// appends each decoded round to this same instance rather than assigning a new list, so
        /// reading into an existing object adds to the rounds already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.BattleRoundUKData> _rounds = new global::System.Collections.Generic.List<MSG.BattleRoundUKData>();
        /// <summary>
        /// Tag 2 is repeated. Each element is written as its own length-delimited entry under the
        /// same tag, and an empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"rounds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.BattleRoundUKData> rounds
        {
            // With no setter, callers change the contents through Add, Clear and similar calls;
            // they cannot swap in another list.
            get { return this._rounds; }
        }
  
        /// <summary>
        /// This is a signed int with TwosComplement. A negative value such as -1 is sign-extended
        /// to 64 bits and takes ten bytes on the wire, while values from 0 to 127 take one byte. No
        /// member uses tag 3, so the tags run 1, 2, then 4 through 12.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"enemy_drop_HpMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int enemy_drop_HpMax
        {
            get {
                return this._enemy_drop_HpMax;
            }
            set {
                this._enemy_drop_HpMax = value;
            }
        }
        
        /// <summary>
        /// The zero default means a value of 0 and an absent field read back the same. The class
        /// cannot tell an explicit 0 from a value that was never sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"role_hp2full_minhp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int role_hp2full_minhp
        {
            get {
                return this._role_hp2full_minhp;
            }
            set {
                this._role_hp2full_minhp = value;
            }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"role_end_hp_per", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int role_end_hp_per
        {
            get {
                return this._role_end_hp_per;
            }
            set {
                this._role_end_hp_per = value;
            }
        }

        /// <summary>
        /// DataFormat.Default on a bool writes a one-byte varint, 0 or 1. False is the declared
        /// default, so it is left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_attack_diamond", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_attack_diamond
        {
            get {
                return this._is_attack_diamond;
            }
            set {
                this._is_attack_diamond = value;
            }
        }
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"useup_cost_round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int useup_cost_round
        {
            get {
                return this._useup_cost_round;
            }
            set {
                this._useup_cost_round = value;
            }
        }
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"all_cost_pos_round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int all_cost_pos_round
        {
            get {
                return this._all_cost_pos_round;
            }
            set {
                this._all_cost_pos_round = value;
            }
        }
        /// <summary>
        /// Tag 10 gives key byte 0x50, which is 10 shifted left by 3 with wire type 0. Every tag in
        /// this class is below 16, so every key fits in one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"hero_max_attack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int hero_max_attack
        {
            get {
                return this._hero_max_attack;
            }
            set {
                this._hero_max_attack = value;
            }
        }
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"hero_life_round_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int hero_life_round_max
        {
            get {
                return this._hero_life_round_max;
            }
            set {
                this._hero_life_round_max = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"all_kind_hero_life", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int all_kind_hero_life
        {
            get {
                return this._all_kind_hero_life;
            }
            set {
                this._all_kind_hero_life = value;
            }
        }
        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare, so they can be
        /// written back out when the object is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This explicit IExtensible member is called by protobuf-net.
        /// Extensible.GetExtensionObject creates the store only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        /// <summary>
        /// The backing fields start at their type defaults, and these match every DefaultValue
        /// above. So a new object and one read from an empty message hold the same values.
        /// </summary>
        private uint _player_id;
        private int _enemy_drop_HpMax;
        private int _role_hp2full_minhp;
        private int _role_end_hp_per;
        private bool _is_attack_diamond;
        private int _useup_cost_round;
        private int _all_cost_pos_round;
        private int _hero_max_attack;
        private int _hero_life_round_max;
        private int _all_kind_hero_life;
    }
    
}

#pragma warning restore 1591, 0612, 3021
