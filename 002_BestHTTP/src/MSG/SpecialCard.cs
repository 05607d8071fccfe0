/*
 * Defines the special-card exchange: SpecialCardReqMsg names a player and a sell_idx, and
 * SpecialCardResMsg returns a required errorCode with an optional CardShopItemData. Zero-valued
 * request fields are left off the wire. Each contract keeps unknown tags in its own extension
 * object.
 */
using ProtoBuf;
using System;

namespace MSG {
	[global::ProtoBuf.ProtoContract(Name = @"SpecialCardReqMsg")]
	[global::System.Serializable]
	public class SpecialCardReqMsg : global::ProtoBuf.IExtensible {
		public SpecialCardReqMsg() { }

		private uint _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint player_id {
			get { return _player_id; }
			set { _player_id = value; }
		}
		private uint _sell_idx;
		/// <summary>
		/// sell_idx is an unsigned varint at tag 2, and a value of 0 is omitted on encode.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sell_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint sell_idx {
			get { return _sell_idx; }
			set { _sell_idx = value; }
		}

		/// <summary>
		/// This holds any fields whose tags are not declared here. It stays null until
		/// createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"SpecialCardResMsg")]
	[global::System.Serializable]
	public class SpecialCardResMsg : global::ProtoBuf.IExtensible {
		public SpecialCardResMsg() { }
		
		private uint _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint errorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private CardShopItemData _shopitemdata;
		/// <summary>
		/// shopitemdata stays null when the response omits tag 2, so check it before use.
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
		/// SPECIAL_OK is 0 and SPECIAL_FAIL is 1. errorCode is a uint, so compare it through a cast
		/// such as (uint)ERRCODE.SPECIAL_OK.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ERRCODE")]
		public enum ERRCODE {
			
			[global::ProtoBuf.ProtoEnum(Name = @"SPECIAL_OK", Value = 0)]
			SPECIAL_OK = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"SPECIAL_FAIL", Value = 1)]
			SPECIAL_FAIL = 1
		}
	}
}
