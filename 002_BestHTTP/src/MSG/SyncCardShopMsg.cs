/*
 * Defines a protobuf-net message that wraps one required CardShopData at tag 1.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"SyncCardShopMsg")]
    [global::System.Serializable]
    public partial class SyncCardShopMsg : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// _shopdata starts as null, so after reading a message without tag 1 this property is
        /// still null. When present, the header is written as a length-delimited entry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"shopdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public MSG.CardShopData shopdata
        {
            get {
                return this._shopdata;
            }
            set {
                this._shopdata = value;
            }
        }
        

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private MSG.CardShopData _shopdata;
    }
    
}

#pragma warning restore 1591, 0612, 3021
