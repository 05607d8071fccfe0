/*
 * Holds one card's id and level as a protobuf-net message. Both fields are required, so they are
 * always written, even when zero, as plain varints; values under 128 take one byte.
 */
using System;
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleCardData")]
	public partial class BattleCardData : global::ProtoBuf.IExtensible
	{
		private uint _id;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint id
		{
			get { return _id; }
			set { _id = value; }
		}
		private uint _level;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}

		/// <summary>
		/// Extensible.GetExtensionObject creates this on demand when createIfMissing is true. It
		/// keeps fields this contract does not know.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
