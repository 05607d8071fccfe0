/*
 * Defines a protobuf-net message whose only member is a list of CardShopItemData at tag 1. The
 * list is created with the object and appended to during a read.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"SyncCardShopItemMsg")]
    [global::System.Serializable]
    public partial class SyncCardShopItemMsg : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Getter only, so callers change the contents with Add or Clear rather than replacing the
        /// list. An empty list writes no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.CardShopItemData> _shopitemdata = new global::System.Collections.Generic.List<MSG.CardShopItemData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"shopitemdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.CardShopItemData> shopitemdata
        {
            get { return this._shopitemdata; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}

#pragma warning restore 1591, 0612, 3021
