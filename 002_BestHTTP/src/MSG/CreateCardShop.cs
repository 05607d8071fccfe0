/*
 * Defines the contracts for creating a shop: CreateCardShopReqMsg holds s_name and shop_type, and
 * msg_CreatePersonShopReq wraps one of those in its required tag 1 and adds give_time and
 * low_sale_cost. CreateCardShopResMsg returns a required errorCode and an optional CardShopData.
 * Each contract keeps undeclared tags in its own extension object.
 */
using ProtoBuf;
using System;

namespace MSG {
	[global::ProtoBuf.ProtoContract(Name = @"CreateCardShopReqMsg")]
	[global::System.Serializable]
	public class CreateCardShopReqMsg : global::ProtoBuf.IExtensible {
		public CreateCardShopReqMsg() { }

		private string _s_name = "";
		/// <summary>
		/// s_name starts as "" and is written only when it is non-empty, because an empty string
		/// equals the declared default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"s_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute("")]
		public string s_name {
			get { return _s_name; }
			set { _s_name = value; }
		}
		private uint _shop_type;
		/// <summary>
		/// shop_type is an unsigned varint at tag 2 and is left out when it is 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"shop_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(uint))]
		public uint shop_type {
			get { return _shop_type; }
			set { _shop_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"msg_CreatePersonShopReq")]
	[global::System.Serializable]
	public class msg_CreatePersonShopReq : global::ProtoBuf.IExtensible {
		public msg_CreatePersonShopReq() {}
		
		private CreateCardShopReqMsg _req;
		/// <summary>
		/// This field is required and is written as a length-prefixed nested message, so it should
		/// be set before serializing. The inner s_name and shop_type sit inside these bytes at
		/// their own tags 1 and 2, separate from this message's tags.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"req", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CreateCardShopReqMsg req {
			get { return _req; }
			set { _req = value; }
		}
		private int _give_time;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"give_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int give_time {
			get { return _give_time; }
			set { _give_time = value; }
		}
		private int _low_sale_cost;
		/// <summary>
		/// low_sale_cost is a signed varint at tag 3. A negative cost takes ten bytes, and a cost
		/// of 0 is not written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"low_sale_cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int low_sale_cost {
			get { return _low_sale_cost; }
			set { _low_sale_cost = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::ProtoBuf.ProtoContract(Name = @"CreateCardShopResMsg")]
	[global::System.Serializable]
	public class CreateCardShopResMsg : global::ProtoBuf.IExtensible {
		public CreateCardShopResMsg() { }

		private uint _errorCode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint errorCode {
			get { return _errorCode; }
			set { _errorCode = value; }
		}
		private CardShopData _shopdata;
		/// <summary>
		/// shopdata stays null when the response carries no tag 2.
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
		/// CREATE_OK is 0 and CREATE_FAIL is 1. errorCode holds these values as a uint, so
		/// comparisons need a cast.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name = @"ERRCODE")]
		public enum ERRCODE {
			
			[global::ProtoBuf.ProtoEnum(Name = @"CREATE_OK", Value = 0)]
			CREATE_OK = 0,
			[global::ProtoBuf.ProtoEnum(Name = @"CREATE_FAIL", Value = 1)]
			CREATE_FAIL = 1
		}
	}
}
