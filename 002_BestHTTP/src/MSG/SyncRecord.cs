/*
 * Lists currency change records: msg_SyncRecord holds an ordered list of msg_RecordData entries,
 * each with a money type, a change amount and a source code. All three entry fields are optional
 * ints defaulting to 0, so zeros are not written. An all-zero entry encodes as an empty message
 * but still counts as one element of the list. The nested SrcType enum names the source codes, yet
 * src_type is declared as int, so the serializer never checks it against the enum.
 */
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_RecordData")]
	public partial class msg_RecordData : global::ProtoBuf.IExtensible
	{
		private int _money_type = default(int);
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"money_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int money_type
		{
			get { return _money_type; }
			set { _money_type = value; }
		}
		/// <summary>
		/// A negative change_value is allowed but costs ten bytes as a TwosComplement varint; for
		/// example, -50 takes ten bytes while 50 takes one.
		/// </summary>
		private int _change_value = default(int);
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"change_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int change_value
		{
			get { return _change_value; }
			set { _change_value = value; }
		}
		/// <summary>
		/// To compare with SrcType, cast first, for example (SrcType)src_type. A value such as 25
		/// casts without error but matches no named member.
		/// </summary>
		private int _src_type = default(int);
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"src_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int src_type
		{
			get { return _src_type; }
			set { _src_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Values run from 0 to 19 without gaps. _Other is 0, which is also src_type's default, so
		/// an omitted src_type reads back as _Other when cast.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"SrcType")]
		public enum SrcType
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"_Other", Value=0)]
			_Other = 0,
			[global::ProtoBuf.ProtoEnum(Name=@"_Task", Value=1)]
			_Task = 1,
			[global::ProtoBuf.ProtoEnum(Name=@"_Battle", Value=2)]
			_Battle = 2,
			[global::ProtoBuf.ProtoEnum(Name=@"_UseItem", Value=3)]
			_UseItem = 3,
			[global::ProtoBuf.ProtoEnum(Name=@"_ShopBuy", Value=4)]
			_ShopBuy = 4,
			[global::ProtoBuf.ProtoEnum(Name=@"_ShopDraw", Value=5)]
			_ShopDraw = 5,
			[global::ProtoBuf.ProtoEnum(Name=@"_CardUpLv", Value=6)]
			_CardUpLv = 6,
			[global::ProtoBuf.ProtoEnum(Name=@"_CardBreak", Value=7)]
			_CardBreak = 7,
			[global::ProtoBuf.ProtoEnum(Name=@"_SellCard", Value=8)]
			_SellCard = 8,
			[global::ProtoBuf.ProtoEnum(Name=@"_Recharge", Value=9)]
			_Recharge = 9,
			[global::ProtoBuf.ProtoEnum(Name=@"_CupReward", Value=10)]
			_CupReward = 10,
			[global::ProtoBuf.ProtoEnum(Name=@"_Collection", Value=11)]
			_Collection = 11,
			[global::ProtoBuf.ProtoEnum(Name=@"_MacthReward", Value=12)]
			_MacthReward = 12,
			[global::ProtoBuf.ProtoEnum(Name=@"_ArenaReward", Value=13)]
			_ArenaReward = 13,
			[global::ProtoBuf.ProtoEnum(Name=@"_Mail", Value=14)]
			_Mail = 14,
			[global::ProtoBuf.ProtoEnum(Name=@"_Init", Value=15)]
			_Init = 15,
			[global::ProtoBuf.ProtoEnum(Name=@"_SignReward", Value=16)]
			_SignReward = 16,
			[global::ProtoBuf.ProtoEnum(Name=@"_GiftCode", Value=17)]
			_GiftCode = 17,
			[global::ProtoBuf.ProtoEnum(Name=@"_ActivityTask", Value=18)]
			_ActivityTask = 18,
			[global::ProtoBuf.ProtoEnum(Name=@"_Max", Value=19)]
			_Max = 19
		}

	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_SyncRecord")]
	public partial class msg_SyncRecord : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Field 1 is named _list on the wire, and the backing field adds another underscore.
		/// Elements are not packed: each is written as its own length-prefixed message, and reading
		/// appends to this list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<msg_RecordData> __list = new global::System.Collections.Generic.List<msg_RecordData>();
		[global::ProtoBuf.ProtoMember(1, Name=@"_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_RecordData> _list
		{
			get { return __list; }
		}

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
