/*
 * Defines a protobuf-net message of seven optional fields: five uints (player_id, sell_idx,
 * item_id, item_price, is_special) and two signed ints (card_id, card_lv). Every field has a zero
 * default, so only non-zero values reach the wire, and a message of all zeros serializes to zero
 * bytes.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.ComponentModel;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"SaleCardReqMsg")]
    [global::System.Serializable]
    public partial class SaleCardReqMsg : object, global::ProtoBuf.IExtensible
    {
        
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
        /// sell_idx, item_id, item_price and is_special line up by name with sell_idx, item_id,
        /// itemprice and is_special in CardShopItemData. The tags differ, though: 2, 3, 4 and 5
        /// here against 1, 2, 3 and 5 there.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sell_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint sell_idx
        {
            get {
                return this._sell_idx;
            }
            set {
                this._sell_idx = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint item_id
        {
            get {
                return this._item_id;
            }
            set {
                this._item_id = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"item_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint item_price
        {
            get {
                return this._item_price;
            }
            set {
                this._item_price = value;
            }
        }
        
        /// <summary>
        /// A uint here, as in CardShopItemData, so any value fits; only 0 is left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_special", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint is_special
        {
            get {
                return this._is_special;
            }
            set {
                this._is_special = value;
            }
        }
        
        /// <summary>
        /// card_id and card_lv are signed ints, while the matching card fields in other classes
        /// here are uints. A negative value is written as a ten-byte varint, and 0 is left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int card_id
        {
            get {
                return this._card_id;
            }
            set {
                this._card_id = value;
            }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"card_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int card_lv
        {
            get {
                return this._card_lv;
            }
            set {
                this._card_lv = value;
            }
        }
        /// <summary>
        /// Holds fields with tags this class does not declare, so they are kept through a read and
        /// a later write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private uint _player_id;
        private uint _sell_idx;
        private uint _item_id;
        private uint _item_price;
        private uint _is_special;
        private int _card_id;
        private int _card_lv;
    }
    
}

#pragma warning restore 1591, 0612, 3021
