/*
 * Holds only the ERRCODE enum. The message itself has no fields and serializes to zero bytes apart
 * from any extension data.
 */
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_Errorcode")]
	public partial class msg_Errorcode : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		[global::ProtoBuf.ProtoContract(Name=@"ERRCODE")]
		public enum ERRCODE
		{
			
			/// <summary>
			/// Success is 0, which matches the default of an unset enum value.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name=@"REQUEST_SUCCESS", Value=0)]
			REQUEST_SUCCESS = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"REQUEST_FAIL", Value=1)]
			REQUEST_FAIL = 1
		}

	}
}
