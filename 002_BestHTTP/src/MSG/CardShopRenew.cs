/*
 * Carries the renew exchange for a card shop: CardShopRenewReqMsg sends player_id and a give_time
 * value, and CardShopRenewResMsg answers with a required errorCode and an optional CardShopData.
 * Optional fields that equal their default are left off the wire, so a receiver reads zero or null
 * for them. Each contract keeps undeclared tags in its extension object.
 */
using ProtoBuf;
using System;

namespace MSG {
	[global::ProtoBuf.ProtoContract(Name = @"CardShopRenewReqMsg")]
	[global::System.Serializable]
	public class CardShopRenewReqMsg : global::ProtoBuf.IExtensible {
		public CardShopRenewReqMsg() { }

		private uint _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint player_id {
			get { return _player_id; }
			set { _player_id = value; }
		}
		private int _give_time;
		/// <summary>
		/// give_time is a signed int at tag 2 and is omitted when it is 0. A request sent with
		/// give_time 0 arrives without this field and decodes back to 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"give_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int give_time {
			get { return _give_time; }
			set { _give_time = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"CardShopRenewResMsg")]
	[global::System.Serializable]
	public class CardShopRenewResMsg : global::ProtoBuf.IExtensible {
		public CardShopRenewResMsg() { }
		
		private uint _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint errorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private CardShopData _shopdata;
		/// <summary>
		/// shopdata is null whenever tag 2 is absent from the encoded response, so callers should
		/// check it before reading its members.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"shopdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public CardShopData shopdata {
			get { return _shopdata; }
			set { _shopdata = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// The names are RENEW_OK (0) and RENEW_FAIL (1). errorCode stays a uint, so comparisons
		/// need a cast such as (uint)ERRCODE.RENEW_FAIL.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ERRCODE")]
		public enum ERRCODE {
			
			[global::ProtoBuf.ProtoEnum(Name = @"RENEW_OK", Value = 0)]
			RENEW_OK = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"RENEW_FAIL", Value = 1)]
			RENEW_FAIL = 1
		}
	}
}
