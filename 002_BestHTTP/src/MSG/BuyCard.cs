/*
 * Defines the protobuf-net contracts for buying a card: BuyCardReqMsg and msg_BuyCardReq carry a
 * request keyed by player_id, and BuyCardResMsg carries the outcome and the purchased card's
 * details. Each property is bound to a fixed wire tag by ProtoMember, so renumbering a tag breaks
 * compatibility with the other side, while renaming a C# property does not. Every class keeps
 * fields with tags it does not declare in its own extension object, so those fields can survive a
 * decode followed by a re-encode.
 */
using ProtoBuf;
using System;

namespace MSG {
	[global::ProtoBuf.ProtoContract(Name = @"BuyCardReqMsg")]
	[global::System.Serializable]
	public class BuyCardReqMsg : global::ProtoBuf.IExtensible {
		/// <summary>
		/// The serializer needs a public parameterless constructor to create the object before it
		/// fills in fields from the wire.
		/// </summary>
		public BuyCardReqMsg() { }

		private uint _player_id;
		/// <summary>
		/// Tag 1 is written as a varint, and because the member is optional with a zero default,
		/// protobuf-net leaves it out when it is 0. After decoding, a player_id of 0 and a missing
		/// player_id look the same.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint player_id {
			get { return _player_id; }
			set { _player_id = value; }
		}
		private uint _sell_idx;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sell_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint sell_idx {
			get { return _sell_idx; }
			set { _sell_idx = value; }
		}
		private int _own_gold;
		/// <summary>
		/// This is a signed int in TwosComplement varint form, so values 0 to 127 take one byte,
		/// but a negative value such as -1 takes ten bytes on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"own_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int own_gold {
			get { return _own_gold; }
			set { _own_gold = value; }
		}

		/// <summary>
		/// This holds fields whose tags this contract does not declare. It stays null until
		/// protobuf-net asks for it with createIfMissing set to true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"msg_BuyCardReq")]
	[global::System.Serializable]
	public class msg_BuyCardReq : global::ProtoBuf.IExtensible {
		public msg_BuyCardReq() { }

		private uint _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint player_id {
			get { return _player_id; }
			set { _player_id = value; }
		}
		private CardShopItemData _card_item;
		/// <summary>
		/// This nested message is written length-prefixed under tag 2. When card_item is null the
		/// field is skipped, and when tag 2 is absent the decoded value stays null.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"card_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public CardShopItemData card_item {
			get { return _card_item; }
			set { _card_item = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"BuyCardResMsg")]
	[global::System.Serializable]
	public class BuyCardResMsg : global::ProtoBuf.IExtensible {
		public BuyCardResMsg() { }
		
		private uint _errorCode;
		/// <summary>
		/// Because errorCode is required, it is written on every encode even when it is 0. This way
		/// a BUY_OK result reaches the receiver as an explicit field.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint errorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private uint _cardid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cardid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint cardid {
			get { return _cardid; }
			set { _cardid = value; }
		}
		private int _card_lv;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"card_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int card_lv {
			get { return _card_lv; }
			set { _card_lv = value; }
		}
		private int _consume_gold;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"consume_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int consume_gold {
			get { return _consume_gold; }
			set { _consume_gold = value; }
		}
		private int _shop_id;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int shop_id {
			get { return _shop_id; }
			set { _shop_id = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// errorCode is typed as uint, not as this enum, so comparing the two needs a cast:
		/// (uint)ERRCODE.IS_SELLED gives 3. A code outside 0 to 4 still decodes into errorCode as a
		/// plain number.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ERRCODE")]
		public enum ERRCODE {
			
			[global::ProtoBuf.ProtoEnum(Name = @"BUY_OK", Value = 0)]
			BUY_OK = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"BUY_FAIL", Value = 1)]
			BUY_FAIL = 1,
			[global::ProtoBuf.ProtoEnum(Name = @"IS_ENDED", Value = 2)]
			IS_ENDED = 2,
			[global::ProtoBuf.ProtoEnum(Name = @"IS_SELLED", Value = 3)]
			IS_SELLED = 3,
			[global::ProtoBuf.ProtoEnum(Name = @"PUBLIC_TIME", Value = 4)]
			PUBLIC_TIME = 4
		}
	}
}
