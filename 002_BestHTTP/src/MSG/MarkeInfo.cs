/*
 * Defines three market contracts. MarketBuyReqMsg asks for buy_num units of buy_id, with a
 * buy_moneytype and an order_id. msg_SystemShopData holds flush_times, next_flush_time and a list
 * of msg_SystemShopItem, and each item carries a required card_id and price plus an optional
 * is_sell flag. Items are decoded as nested messages inside the shop data's getter-only list, and
 * every contract keeps unknown tags in its own extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
namespace MSG {

	[global::ProtoBuf.ProtoContract(Name = @"MarketBuyReqMsg")]
	[global::System.Serializable]
	public class MarketBuyReqMsg : global::ProtoBuf.IExtensible {
		public MarketBuyReqMsg() { }

		private uint _buy_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"buy_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint buy_id {
			get { return _buy_id; }
			set { _buy_id = value; }
		}
		private uint _buy_num;
		/// <summary>
		/// buy_num is an unsigned varint, and a count of 0 is not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"buy_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint buy_num {
			get { return _buy_num; }
			set { _buy_num = value; }
		}
		private uint _buy_moneytype;
		/// <summary>
		/// buy_moneytype follows the same rule: 0 is omitted on encode and restored as the default
		/// on decode.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"buy_moneytype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint buy_moneytype {
			get { return _buy_moneytype; }
			set { _buy_moneytype = value; }
		}
		private string _order_id = "";
		/// <summary>
		/// order_id is initialised to "" so reads never return null on a new instance. An empty id
		/// is not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"order_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string order_id {
			get { return _order_id; }
			set { _order_id = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name = @"msg_SystemShopData")]
	[global::System.Serializable]
	public class msg_SystemShopData : global::ProtoBuf.IExtensible {
		public msg_SystemShopData() {}
		/// <summary>
		/// This field is declared first but bound to tag 3. Field numbers come from ProtoMember,
		/// not from declaration order, and protobuf-net writes members in tag order, so flush_times
		/// and next_flush_time come before the list. Having no setter, the list is filled in place
		/// and is empty, not null, when no items arrive.
		/// </summary>
		private readonly global::System.Collections.Generic.List<msg_SystemShopItem> _item_list = new global::System.Collections.Generic.List<msg_SystemShopItem>();
		[global::ProtoBuf.ProtoMember(3, Name = @"item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<msg_SystemShopItem> item_list {
			get { return _item_list; }
		}
			
		private int _flush_times;
		/// <summary>
		/// flush_times is a signed varint at tag 1 and is omitted when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"flush_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int flush_times {
			get { return _flush_times; }
			set { _flush_times = value; }
		}
		private int _next_flush_time;
		/// <summary>
		/// next_flush_time is a signed int, so a value above int.MaxValue cannot be stored. It is
		/// not written when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"next_flush_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int next_flush_time {
			get { return _next_flush_time; }
			set { _next_flush_time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"msg_SystemShopItem")]
	[global::System.Serializable]
	public class msg_SystemShopItem : global::ProtoBuf.IExtensible {
		public msg_SystemShopItem() {}
		
		private int _card_id;
		/// <summary>
		/// card_id is required, so it is written on every encode even when it is 0. This lets a
		/// receiver tell an item with card_id 0 apart from an empty item.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"card_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int card_id {
			get { return _card_id; }
			set { _card_id = value; }
		}
		private int _price;
		/// <summary>
		/// price is also required and always written. A negative price is encoded as a ten-byte
		/// varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int price {
			get { return _price; }
			set { _price = value; }
		}
		private bool _is_sell = false;
		/// <summary>
		/// is_sell is a bool written as a varint of 0 or 1. Only true is sent, because false equals
		/// the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"is_sell", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(false)]
		public bool is_sell {
			get { return _is_sell; }
			set { _is_sell = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
