/*
 * Models an integer-to-integer map as a repeated list of key/value pair messages: msg_IntMap owns
 * the list and each IntMapElement carries one pair. Nothing enforces unique keys, so duplicates
 * survive a round trip, and any lookup must decide which one wins.
 */
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IntMapElement")]
	public partial class IntMapElement : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Both members are optional with default 0, so a zero key or value is left off the wire
		/// and reads back as 0. A pair of 0 and 0 encodes as an empty element.
		/// </summary>
		private int _key = default(int);
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int key
		{
			get { return _key; }
			set { _key = value; }
		}
		private int _value = default(int);
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int value
		{
			get { return _value; }
			set { _value = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_IntMap")]
	public partial class msg_IntMap : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Order is kept as written. The deserializer appends, so reading into an instance that
		/// already holds elements adds to them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<IntMapElement> _element = new global::System.Collections.Generic.List<IntMapElement>();
		[global::ProtoBuf.ProtoMember(1, Name=@"element", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<IntMapElement> element
		{
			get { return _element; }
		}

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
