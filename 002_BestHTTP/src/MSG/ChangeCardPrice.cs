/*
 * Defines the change-price exchange: ChangeCardPriceReqMsg names a player, a sell_idx and a
 * new_price, and ChangeCardPriceResMsg returns a required errorCode with an optional
 * CardShopItemData. All the request fields are unsigned varints that are dropped from the wire
 * when they are 0. Both contracts keep unknown tags in an extension object.
 */
using ProtoBuf;
using System;

namespace MSG {
	[global::ProtoBuf.ProtoContract(Name = @"ChangeCardPriceReqMsg")]
	[global::System.Serializable]
	public class ChangeCardPriceReqMsg : global::ProtoBuf.IExtensible {
		public ChangeCardPriceReqMsg() { }

		private uint _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint player_id {
			get { return _player_id; }
			set { _player_id = value; }
		}
		private uint _sell_idx;
		/// <summary>
		/// sell_idx is an unsigned varint at tag 2. An index of 0 equals the default, so it is not
		/// written, and the receiver sees it only through the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sell_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint sell_idx {
			get { return _sell_idx; }
			set { _sell_idx = value; }
		}
		private uint _new_price;
		/// <summary>
		/// new_price is also left out when it is 0, so a price of 0 is carried only by the field's
		/// absence and decodes back to 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"new_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint new_price {
			get { return _new_price; }
			set { _new_price = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"ChangeCardPriceResMsg")]
	[global::System.Serializable]
	public class ChangeCardPriceResMsg : global::ProtoBuf.IExtensible {
		public ChangeCardPriceResMsg() { }
		
		private uint _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint errorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private CardShopItemData _shopitemdata;
		/// <summary>
		/// This nested item is length-prefixed under tag 2. It stays null when the response leaves
		/// tag 2 out.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"shopitemdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public CardShopItemData shopitemdata {
			get { return _shopitemdata; }
			set { _shopitemdata = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// CHANGE_PRICE_OK is 0 and CHANGE_PRICE_FAIL is 1. Since errorCode is a uint, comparing it
		/// with these members needs a cast.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ERRCODE")]
		public enum ERRCODE {
			
			[global::ProtoBuf.ProtoEnum(Name = @"CHANGE_PRICE_OK", Value = 0)]
			CHANGE_PRICE_OK = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"CHANGE_PRICE_FAIL", Value = 1)]
			CHANGE_PRICE_FAIL = 1
		}
	}
}
