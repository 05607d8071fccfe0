/*
 * Describes the card shop list exchange: CardShopListReqMsg sends a player_id, and
 * CardShopListResMsg returns a required errorCode plus a repeated list of CardShopData entries.
 * Both contracts keep undeclared tags in their own extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace MSG {
	[global::ProtoBuf.ProtoContract(Name = @"CardShopListReqMsg")]
	[global::System.Serializable]
	public class CardShopListReqMsg : global::ProtoBuf.IExtensible {
		public CardShopListReqMsg() { }

		private uint _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint player_id {
			get { return _player_id; }
			set { _player_id = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"CardShopListResMsg")]
	[global::System.Serializable]
	public class CardShopListResMsg : global::ProtoBuf.IExtensible {
		public CardShopListResMsg() { }
		
		private uint _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint errorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		/// <summary>
		/// The list is created along with the object and has no setter, so decoding adds each tag-2
		/// element to this same instance. It is empty, not null, when no entries arrive, and
		/// merging into an existing instance appends to the entries it already holds.
		/// </summary>
		private readonly List<CardShopData> _shopdata = new List<CardShopData>();
		[global::ProtoBuf.ProtoMember(2, Name = @"shopdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<CardShopData> shopdata {
			get { return _shopdata; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Only LIST_OK (0) and LIST_FAIL (1) are named. Because errorCode is required, even the 0
		/// value is sent.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ERRCODE")]
		public enum ERRCODE {
			
			[global::ProtoBuf.ProtoEnum(Name = @"LIST_OK", Value = 0)]
			LIST_OK = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"LIST_FAIL", Value = 1)]
			LIST_FAIL = 1
		}
	}
}
