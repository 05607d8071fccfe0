/*
 * Defines the campaign-progress and battle-request contracts. InitBattleListMsg wraps a repeated
 * list of SyncBattleMsg records, and SyncBattleMsg can also be sent on its own.
 * ReqChallengeBattleMsg carries a stage id, a card group and a flag. In SyncBattleMsg only
 * battle_id is required, so every record writes at least that field, even when it is 0. The other
 * fields are left off the wire when they equal their defaults.
 */
using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// Progress of one campaign (MSG_UPDATE_BATTLE_DATA, and the items of InitBattleListMsg).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncBattleMsg")]
    public partial class SyncBattleMsg : global::ProtoBuf.IExtensible
    {
        public SyncBattleMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private uint _battle_id;
        /// <summary>
        /// Because this field is always written, a record for battle 7 with everything else at
        /// default is 08 07. Inside battles that becomes 0A 02 08 07, and a battle id of 0 still
        /// costs 08 00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }
        /// <summary>
        /// This is a signed int written as a plain varint. A value of 0 is omitted, and a reader
        /// then gets 0 again.
        /// </summary>
        private int _curr_stage;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"curr_stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int curr_stage
        {
            get { return _curr_stage; }
            set { _curr_stage = value; }
        }
        /// <summary>
        /// With TwosComplement a negative int is sign-extended to 64 bits before varint encoding.
        /// For example, -1 costs ten bytes after the tag 0x18: nine FF bytes and then 01.
        /// </summary>
        private int _reward_mask;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"reward_mask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int reward_mask
        {
            get { return _reward_mask; }
            set { _reward_mask = value; }
        }
        /// <summary>
        /// The list is not packed, so each element is written with its own tag 0x20. For example,
        /// [3, 2, 0] becomes 20 03 20 02 20 00. A zero inside the list is still written, because
        /// the default-value skip applies only to single fields.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _star_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name=@"star_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> star_list
        {
            get { return _star_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_INIT_BATTLE_LIST: every campaign the player has progress in.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InitBattleListMsg")]
    public partial class InitBattleListMsg : global::ProtoBuf.IExtensible
    {
        public InitBattleListMsg() {}
        
        /// <summary>
        /// Each SyncBattleMsg is a length-delimited entry under tag 0x0A. Entries are appended in
        /// wire order, so the order the sender used is kept. A player with no progress yields an
        /// empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<global::MSG.SyncBattleMsg> _battles = new global::System.Collections.Generic.List<global::MSG.SyncBattleMsg>();
        [global::ProtoBuf.ProtoMember(1, Name=@"battles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<global::MSG.SyncBattleMsg> battles
        {
            get { return _battles; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// MSG_CHALLENGE_BATTLE_REQ / MSG_TRIAL_BATTLE_REQ.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqChallengeBattleMsg")]
    public partial class ReqChallengeBattleMsg : global::ProtoBuf.IExtensible
    {
        public ReqChallengeBattleMsg() {}
        
        /// <summary>
        /// stage_id and card_group both default to 0 and are omitted at that value. For example,
        /// stage 5 with card group 0 sends only 08 05.
        /// </summary>
        private uint _stage_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"stage_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint stage_id
        {
            get { return _stage_id; }
            set { _stage_id = value; }
        }
        private uint _card_group;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"card_group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint card_group
        {
            get { return _card_group; }
            set { _card_group = value; }
        }
        /// <summary>
        /// A false flag is the default and is not written. A true flag goes out as the two bytes 18
        /// 01, and a reader that finds no field 3 gets false.
        /// </summary>
        private bool _no_reconnet;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"no_reconnet", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool no_reconnet
        {
            get { return _no_reconnet; }
            set { _no_reconnet = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
