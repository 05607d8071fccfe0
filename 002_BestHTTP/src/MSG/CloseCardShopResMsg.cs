/*
 * Defines a protobuf-net message that carries one required result code, plus a nested ERRCODE enum
 * that names the codes 0 and 1.
 */
#pragma warning disable 1591, 0612, 3021
using ProtoBuf;
using System;
namespace MSG
{
    [global::ProtoBuf.ProtoContract(Name=@"CloseCardShopResMsg")]
    [global::System.Serializable]
    public partial class CloseCardShopResMsg : object, global::ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// No member of the class has this enum as its type; it only gives names to errorCode
        /// values.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"ERRCODE")]
        public enum ERRCODE
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"CLOSE_OK", Value=0)]
            CLOSE_OK = 0,
            
            [global::ProtoBuf.ProtoEnum(Name=@"CLOSE_FAIL", Value=1)]
            CLOSE_FAIL = 1,
        }
  
        /// <summary>
        /// errorCode is a plain uint, so compare with a cast: errorCode == (uint)ERRCODE.CLOSE_FAIL
        /// is true for 1. Values other than 0 and 1 still read without error.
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
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        private uint _errorCode;
    }
    
}

#pragma warning restore 1591, 0612, 3021
