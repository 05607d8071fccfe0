/*
 * Describes one player entering a match as a protobuf-net message, with three required fields
 * written every time and the rest optional. Each optional member carries a DefaultValue matching
 * its initializer, so a member left at 0, false or an empty string is omitted on the wire and
 * restored to that same default when read. Field numbers run from 1 to 15 with 6 unused, so any
 * data tagged 6 lands in the extension object rather than in a member.
 */
using System;
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerMatchData")]
	public partial class PlayerMatchData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required, so it is written even when 0.
		/// </summary>
		private uint _player_id;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		/// <summary>
		/// Has no initializer, so it stays null until set, unlike player_name. The string is
		/// carried as-is and never decoded here.
		/// </summary>
		private string _base64_cards;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"base64_cards", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string base64_cards
		{
			get { return _base64_cards; }
			set { _base64_cards = value; }
		}
		private uint _battle_type;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"battle_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint battle_type
		{
			get { return _battle_type; }
			set { _battle_type = value; }
		}
		/// <summary>
		/// Starts as an empty string, and the matching DefaultValue means an empty name is not
		/// written. A reader that gets no field 4 keeps the empty string.
		/// </summary>
		private string _player_name = string.Empty;
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string player_name
		{
			get { return _player_name; }
			set { _player_name = value; }
		}
		/// <summary>
		/// As with the other optional uint members below, a value of 0 cannot be told apart from a
		/// missing field after a round trip.
		/// </summary>
		private uint _player_lv = default(uint);
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"player_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint player_lv
		{
			get { return _player_lv; }
			set { _player_lv = value; }
		}
		private uint _player_skin = default(uint);
		
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"player_skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint player_skin
		{
			get { return _player_skin; }
			set { _player_skin = value; }
		}
		private uint _player_head = default(uint);
		
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"player_head", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint player_head
		{
			get { return _player_head; }
			set { _player_head = value; }
		}
		private uint _pedestal = default(uint);
		
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"pedestal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint pedestal
		{
			get { return _pedestal; }
			set { _pedestal = value; }
		}
		private uint _match_group = default(uint);
		
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"match_group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint match_group
		{
			get { return _match_group; }
			set { _match_group = value; }
		}
		private uint _match_lv = default(uint);
		
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"match_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint match_lv
		{
			get { return _match_lv; }
			set { _match_lv = value; }
		}
		private uint _match_point = default(uint);
		
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"match_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint match_point
		{
			get { return _match_point; }
			set { _match_point = value; }
		}
		private uint _cards_colour = default(uint);
		
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"cards_colour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint cards_colour
		{
			get { return _cards_colour; }
			set { _cards_colour = value; }
		}
		/// <summary>
		/// When true it is encoded as a one-byte varint; false matches the default and is omitted.
		/// </summary>
		private bool _is_robot = default(bool);
		
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"is_robot", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_robot
		{
			get { return _is_robot; }
			set { _is_robot = value; }
		}
		/// <summary>
		/// This is the highest field number here. Its tag is 15 &lt;&lt; 3 = 120, which is below
		/// 128, so the tag still fits in one byte; field 16 would need two.
		/// </summary>
		private uint _camp = default(uint);
		
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint camp
		{
			get { return _camp; }
			set { _camp = value; }
		}
		/// <summary>
		/// Created lazily by Extensible.GetExtensionObject. It holds unrecognised fields, such as
		/// tag 6, so they survive re-serialization.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
