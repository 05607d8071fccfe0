/*
 * Defines a protobuf-net message that holds a list of msg_ShopingRecord at tag 1. The list is
 * created with the object and filled in place on read.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"msg_syncShopingRecord")]
    [global::System.Serializable]
    public partial class msg_syncShopingRecord : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Each record is written as its own length-delimited entry, so a list of three records
        /// gives three tag-1 entries. A read appends to the records already present.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.msg_ShopingRecord> _records = new global::System.Collections.Generic.List<MSG.msg_ShopingRecord>();
        [global::ProtoBuf.ProtoMember(1, Name=@"records", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.msg_ShopingRecord> records
        {
            get { return this._records; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}

#pragma warning restore 1591, 0612, 3021
