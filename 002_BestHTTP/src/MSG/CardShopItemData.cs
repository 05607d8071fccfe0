/*
 * Defines the protobuf-net message for one item row in the card shop. It has four required uint
 * members and two optional ones. Lists of these rows travel in OpenCardShopResMsg and
 * SyncCardShopItemMsg, and a single row travels in SaleCardResMsg.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.ComponentModel;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"CardShopItemData")]
    [global::System.Serializable]
    public partial class CardShopItemData : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// SaleCardReqMsg uses the same names, but there sell_idx is tag 2 and item_id is tag 3.
        /// Since the tags differ between the two classes, each one must be read with its own
        /// contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sell_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint sell_idx
        {
            get {
                return this._sell_idx;
            }
            set {
                this._sell_idx = value;
            }
        }
        
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint item_id
        {
            get {
                return this._item_id;
            }
            set {
                this._item_id = value;
            }
        }
        
        /// <summary>
        /// itemprice is a uint, so the price can't be negative here. SaleCardReqMsg calls the
        /// matching member item_price.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemprice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint itemprice
        {
            get {
                return this._itemprice;
            }
            set {
                this._itemprice = value;
            }
        }
        
        /// <summary>
        /// This field is required, so 0 is still written: key byte 0x20 followed by one zero byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"publicitytime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint publicitytime
        {
            get {
                return this._publicitytime;
            }
            set {
                this._publicitytime = value;
            }
        }
        
        /// <summary>
        /// is_special is a uint, not a bool, so any value can arrive on the wire. Its default of 0
        /// is left out.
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
        
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"card_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint card_level
        {
            get {
                return this._card_level;
            }
            set {
                this._card_level = value;
            }
        }
        
        /// <summary>
        /// Holds fields with tags this class does not declare, so they survive a read and a later
        /// write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private uint _sell_idx;
        private uint _item_id;
        private uint _itemprice;
        private uint _publicitytime;
        private uint _is_special;
        private uint _card_level;
    }
    
}

#pragma warning restore 1591, 0612, 3021
