/*
 * Defines protobuf-net contracts for arena state sync and for a card-change request. SyncArenaMsg
 * combines optional int counters with two repeated int lists, and ArenaChangeCardReqMsg pairs one
 * repeated int list with a single int. Each list is created with its owner and exposed only
 * through a getter. Callers therefore add entries in place, and deserialization appends into the
 * same list. Unrecognised fields go into a lazily created per-instance extension object, so they
 * are kept on re-serialization.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"SyncArenaMsg")]
    [Serializable]
    public class SyncArenaMsg : global::ProtoBuf.IExtensible
    {
        public SyncArenaMsg() {}
        
        /// <summary>
        /// Every scalar in this class is optional with a default of 0. protobuf-net omits a 0 on
        /// write and leaves the initializer's 0 when the field is absent, so a receiver sees 0 both
        /// for an explicit zero and for a missing field.
        /// </summary>
        private int _cur_state = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cur_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_state
        {
            get { return _cur_state; }
            set { _cur_state = value; }
        }
        private int _tickets = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tickets", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int tickets
        {
            get { return _tickets; }
            set { _tickets = value; }
        }
        private int _buy_tickets = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"buy_tickets", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int buy_tickets
        {
            get { return _buy_tickets; }
            set { _buy_tickets = value; }
        }
        private int _win_times = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"win_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int win_times
        {
            get { return _win_times; }
            set { _win_times = value; }
        }
        private int _lose_times = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"lose_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int lose_times
        {
            get { return _lose_times; }
            set { _lose_times = value; }
        }
        
        /// <summary>
        /// These repeated ints have no IsPacked, so each element is written as its own field 6
        /// varint: the list [3, 7] becomes two records. List order and duplicates are preserved
        /// through a round trip.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _cur_cards = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(6, Name=@"cur_cards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> cur_cards
        {
            get { return _cur_cards; }
        }
        
        /// <summary>
        /// This list uses the same encoding as cur_cards under field 7. The two lists are
        /// independent, and nothing here checks whether they share values.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _alternative_cards = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(7, Name=@"alternative_cards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> alternative_cards
        {
            get { return _alternative_cards; }
        }
        
        /// <summary>
        /// This is carried as a plain int, and any bit meaning is applied by the code that reads
        /// it. A value with the top bit set is negative in two's complement, so it encodes as ten
        /// bytes.
        /// </summary>
        private int _reward_mask = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"reward_mask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int reward_mask
        {
            get { return _reward_mask; }
            set { _reward_mask = value; }
        }
        private int _total_win = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"total_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int total_win
        {
            get { return _total_win; }
            set { _total_win = value; }
        }
        private int _total_lose = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"total_lose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int total_lose
        {
            get { return _total_lose; }
            set { _total_lose = value; }
        }
        /// <summary>
        /// This is the per-instance store for unrecognised fields, reached only through the
        /// explicit IExtensible implementation below.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::ProtoBuf.ProtoContract(Name=@"ArenaChangeCardReqMsg")]
    [Serializable]
    public class ArenaChangeCardReqMsg : global::ProtoBuf.IExtensible
    {
        public ArenaChangeCardReqMsg() {}
        
        /// <summary>
        /// A sender adds entries to this getter-only list before serializing. An empty list writes
        /// no field 1 at all, so the receiver decodes an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _src_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"src_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> src_list
        {
            get { return _src_list; }
        }
  
        /// <summary>
        /// When this int is left at 0 it is not written, so the receiver cannot tell it from a
        /// request that never set it.
        /// </summary>
        private int _change_one_card = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"change_one_card", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int change_one_card
        {
            get { return _change_one_card; }
            set { _change_one_card = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
