/*
 * Defines a protobuf-net message with a required uint result code, an optional single
 * CardShopItemData row and an optional signed card index. It also has a nested ERRCODE enum that
 * names three codes, 0 to 2.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.ComponentModel;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"SaleCardResMsg")]
    [global::System.Serializable]
    public partial class SaleCardResMsg : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Only names the values; errorCode stays a uint, so a code of 2 matches
        /// (uint)ERRCODE.IN_GROUP.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ERRCODE")]
        public enum ERRCODE
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"SALE_OK", Value=0)]
            SALE_OK = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"SALE_FAIL", Value=1)]
            SALE_FAIL = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"IN_GROUP", Value=2)]
            IN_GROUP = 2,
        }
  
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint errorCode
        {
            get {
                return this._errorCode;
            }
            set {
                this._errorCode = value;
            }
        }
        /// <summary>
        /// Null by default and left out when null, so after a read it is null unless tag 2 was
        /// present.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shopitemdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(MSG.CardShopItemData))]
        public MSG.CardShopItemData shopitemdata
        {
            get {
                return this._shopitemdata;
            }
            set {
                this._shopitemdata = value;
            }
        }
        /// <summary>
        /// The default of 0 is left out, so a card_idx of 0 and a missing one read back the same. A
        /// negative index costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"card_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int card_idx
        {
            get {
                return this._card_idx;
            }
            set {
                this._card_idx = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private uint _errorCode;
        private MSG.CardShopItemData _shopitemdata;
        private int _card_idx;
    }
    
}

#pragma warning restore 1591, 0612, 3021
