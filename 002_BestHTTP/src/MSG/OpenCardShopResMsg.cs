/*
 * Defines a protobuf-net message with a required uint result code, an optional CardShopData header
 * and a list of CardShopItemData rows. It also has a nested ERRCODE enum that names codes 0 and 1.
 * The item list is created with the object and filled in place on read.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace MSG
{
    
    [global::ProtoBuf.ProtoContract(Name=@"OpenCardShopResMsg")]
    [global::System.Serializable]
    public partial class OpenCardShopResMsg : object, global::ProtoBuf.IExtensible
    {
        
        [global::ProtoBuf.ProtoContract(Name=@"ERRCODE")]
        public enum ERRCODE
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"OPEN_OK", Value=0)]
            OPEN_OK = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"OPEN_FAIL", Value=1)]
            OPEN_FAIL = 1,
        }
  
        /// <summary>
        /// Compare against (uint)ERRCODE.OPEN_OK, which is 0. The class sets no rule linking
        /// errorCode to whether shopdata or the list is filled.
        /// </summary>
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
        /// The default is null, so shopdata is written only when set. After reading a message
        /// without tag 2 it is null, so check for null before use.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shopdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(MSG.CardShopData))]
        public MSG.CardShopData shopdata
        {
            get {
                return this._shopdata;
            }
            set {
                this._shopdata = value;
            }
        }
        
        /// <summary>
        /// Readonly and never null. An empty list means tag 3 was absent, and nothing on the wire
        /// tells that apart from a list sent empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MSG.CardShopItemData> _shopitemdata = new global::System.Collections.Generic.List<MSG.CardShopItemData>();
        [global::ProtoBuf.ProtoMember(3, Name=@"shopitemdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MSG.CardShopItemData> shopitemdata
        {
            get { return this._shopitemdata; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private uint _errorCode;
        private MSG.CardShopData _shopdata;
    }
    
}

#pragma warning restore 1591, 0612, 3021
