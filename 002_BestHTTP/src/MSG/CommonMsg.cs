using System;
using System.Collections.Generic;
namespace MSG
{
    // Field numbers in this file were assigned once, in the order the callers use the fields; the game
    // and the server stand-in share these classes, so a number must not change.
    
    /// <summary>
    /// Body of requests that carry no data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EmptyMsg")]
    public partial class EmptyMsg : global::ProtoBuf.IExtensible
    {
        public EmptyMsg() {}
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// One int, used by many requests and replies.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_IntValue")]
    public partial class msg_IntValue : global::ProtoBuf.IExtensible
    {
        public msg_IntValue() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private int __value;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int _value
        {
            get { return __value; }
            set { __value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// A list of ints: heartbeat [socketType, 1|2], reward and selection requests, card lists.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_IntValues")]
    public partial class msg_IntValues : global::ProtoBuf.IExtensible
    {
        public msg_IntValues() {}
        
        private readonly global::System.Collections.Generic.List<int> __value = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> _value
        {
            get { return __value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// One string: searches, names, codes, GM text.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_StringValue")]
    public partial class msg_StringValue : global::ProtoBuf.IExtensible
    {
        public msg_StringValue() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private string __value;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string _value
        {
            get { return __value; }
            set { __value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Error code of a module (team, expedition, study, redeem code).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NotifyErrorMsg")]
    public partial class NotifyErrorMsg : global::ProtoBuf.IExtensible
    {
        public NotifyErrorMsg() {}
        
        /// <summary>
        /// Required: the handler reads the reply at once, and a body left empty by defaults would come out null.
        /// </summary>
        private int _err_code;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"err_code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int err_code
        {
            get { return _err_code; }
            set { _err_code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
