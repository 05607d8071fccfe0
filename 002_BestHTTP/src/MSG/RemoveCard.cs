/*
 * Defines the remove-card exchange: RemoveCardReqMsg names a player and a sell_idx, and
 * RemoveCardResMsg returns a required errorCode with an optional CardShopItemData. Request fields
 * equal to 0 are omitted and read back as 0. Both contracts keep unknown tags in an extension
 * object.
 */
using ProtoBuf;
using System;

namespace MSG {
	[global::ProtoBuf.ProtoContract(Name = @"RemoveCardReqMsg")]
	[global::System.Serializable]
	public class RemoveCardReqMsg : global::ProtoBuf.IExtensible {
		public RemoveCardReqMsg() { }

		private uint _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint player_id {
			get { return _player_id; }
			set { _player_id = value; }
		}
		private uint _sell_idx;
		/// <summary>
		/// sell_idx is an unsigned varint at tag 2. An index of 0 is not written, so it decodes
		/// only through the default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sell_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint sell_idx {
			get { return _sell_idx; }
			set { _sell_idx = value; }
		}

		/// <summary>
		/// This starts as null and is created on demand when protobuf-net calls GetExtensionObject
		/// with createIfMissing set to true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"RemoveCardResMsg")]
	[global::System.Serializable]
	public class RemoveCardResMsg : global::ProtoBuf.IExtensible {
		public RemoveCardResMsg() { }
		
		private uint _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint errorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private CardShopItemData _shopitemdata;
		/// <summary>
		/// shopitemdata is null when tag 2 is absent. It is written length-prefixed when set.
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
		/// REMOVE_OK is 0 and REMOVE_FAIL is 1. Because errorCode is a uint, comparisons with these
		/// members need a cast.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ERRCODE")]
		public enum ERRCODE {
			
			[global::ProtoBuf.ProtoEnum(Name = @"REMOVE_OK", Value = 0)]
			REMOVE_OK = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"REMOVE_FAIL", Value = 1)]
			REMOVE_FAIL = 1
		}
	}
}
