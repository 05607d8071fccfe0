/*
 * Wraps a player id, an integer type and an optional raw byte payload in one protobuf-net message.
 * The class never parses msgData, so its contents are opaque here.
 */
using System;
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ServerMsg")]
	public partial class ServerMsg : global::ProtoBuf.IExtensible
	{
		private uint _player_id;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private int _msgType;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"msgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int msgType
		{
			get { return _msgType; }
			set { _msgType = value; }
		}
		/// <summary>
		/// The default is null, so an unset payload is omitted. A non-null array is written as a
		/// length-delimited field.
		/// </summary>
		private byte[] _msgData = default(byte[]);
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"msgData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(byte[]))]
		public byte[] msgData
		{
			get { return _msgData; }
			set { _msgData = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
