/*
 * Carries a request to change a card shop's s_name and card_type for a player, and a response
 * holding a required errorCode and an optional CardShopData. Default values (0 or the empty
 * string) are omitted on encode and restored on decode. Unknown tags are kept in each contract's
 * extension object.
 */
using ProtoBuf;
using System;

namespace MSG {
	[global::ProtoBuf.ProtoContract(Name = @"ChangeCardShopDataReqMsg")]
	[global::System.Serializable]
	public class ChangeCardShopDataReqMsg : global::ProtoBuf.IExtensible {
		public ChangeCardShopDataReqMsg() { }

		private uint _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint player_id {
			get { return _player_id; }
			set { _player_id = value; }
		}
		private string _s_name = "";
		/// <summary>
		/// The field starts as the empty string, so a fresh instance never returns null. An empty
		/// s_name matches the DefaultValue and is therefore not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"s_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string s_name {
			get { return _s_name; }
			set { _s_name = value; }
		}
		private uint _card_type;
		/// <summary>
		/// card_type is an unsigned varint at tag 3, and a value of 0 is skipped when encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"card_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint card_type {
			get { return _card_type; }
			set { _card_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"ChangeCardShopDataResMsg")]
	[global::System.Serializable]
	public class ChangeCardShopDataResMsg : global::ProtoBuf.IExtensible {
		public ChangeCardShopDataResMsg() { }
		
		private uint _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint errorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private CardShopData _shopdata;
		/// <summary>
		/// shopdata is null when tag 2 is absent from the decoded response.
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
		/// CHANGE_OK is 0 and CHANGE_FAIL is 1, and any other number still decodes into errorCode
		/// as is.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ERRCODE")]
		public enum ERRCODE {
			
			[global::ProtoBuf.ProtoEnum(Name = @"CHANGE_OK", Value = 0)]
			CHANGE_OK = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"CHANGE_FAIL", Value = 1)]
			CHANGE_FAIL = 1
		}
	}
}
