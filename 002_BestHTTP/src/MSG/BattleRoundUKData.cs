/*
 * Carries two integer lists as protobuf-net fields 2 and 3. Each list is created once and exposed
 * without a setter, and the deserializer fills it by appending.
 */
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleRoundUKData")]
	public partial class BattleRoundUKData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Not packed: each element is written as its own tag-and-varint pair, and a negative value
		/// takes ten bytes under TwosComplement.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _use_list = new global::System.Collections.Generic.List<int>();

		[global::ProtoBuf.ProtoMember(2, Name=@"use_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> use_list
		{
			get { return _use_list; }
		}

		private readonly global::System.Collections.Generic.List<int> _kill_list = new global::System.Collections.Generic.List<int>();

		[global::ProtoBuf.ProtoMember(3, Name=@"kill_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> kill_list
		{
			get { return _kill_list; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
