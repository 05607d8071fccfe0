/*
 * Defines the protobuf-net request and response for buying a coupon: the request sends a uint
 * index, and the response returns a uint errorCode and a uint give_coupon. All three fields are
 * optional with default 0, so zero values are left off the wire and read back as 0.
 */
using System;
namespace MSG
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyCouponReqMsg")]
    public partial class BuyCouponReqMsg : global::ProtoBuf.IExtensible
    {
        
        public BuyCouponReqMsg() {}
        
        private uint _index;
        /// <summary>
        /// An index of 0 cannot be told apart from an unset index on the wire, since neither writes
        /// field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint index
        {
            get { return _index; }
            set { _index = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BuyCouponResMsg")]
    public partial class BuyCouponResMsg : global::ProtoBuf.IExtensible
    {
        
        public BuyCouponResMsg() {}
        
        private uint _errorCode;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }
        private uint _give_coupon;
        /// <summary>
        /// give_coupon is a varint under tag 2: a value of 200 takes the tag byte 0x10 followed by
        /// two bytes, C8 01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"give_coupon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(uint))]
        public uint give_coupon
        {
            get { return _give_coupon; }
            set { _give_coupon = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
