/*
 * Reports a battle's outcome: a required win flag and point value, plus an optional battle type,
 * nested cup data, colour, enemy card count and enemy-round flag. Each optional field is left off
 * the wire when it holds its default.
 */
using System;
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"msg_W2G_BattleEnd")]
	public partial class msg_W2G_BattleEnd : global::ProtoBuf.IExtensible
	{
		private bool _is_win;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool is_win
		{
			get { return _is_win; }
			set { _is_win = value; }
		}
		/// <summary>
		/// Required int, so even a negative point value is always written, and it takes ten bytes
		/// as a TwosComplement varint.
		/// </summary>
		private int _point;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}
		private uint _battle_type = default(uint);
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battle_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint battle_type
		{
			get { return _battle_type; }
			set { _battle_type = value; }
		}
		/// <summary>
		/// A nested BattleCupData message that is null by default, so nothing is sent when it is
		/// unset. A reader that gets no field 4 leaves it null, so callers must check before use.
		/// </summary>
		private BattleCupData _cup_data = default(BattleCupData);
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cup_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(BattleCupData))]
		public BattleCupData cup_data
		{
			get { return _cup_data; }
			set { _cup_data = value; }
		}
		/// <summary>
		/// Declared as int here, while PlayerMatchData declares cards_colour as uint. For
		/// non-negative values the two produce the same varint on the wire.
		/// </summary>
		private int _cards_colour = default(int);
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"cards_colour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int cards_colour
		{
			get { return _cards_colour; }
			set { _cards_colour = value; }
		}
		private int _enemy_use_cards = default(int);
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"enemy_use_cards", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int enemy_use_cards
		{
			get { return _enemy_use_cards; }
			set { _enemy_use_cards = value; }
		}
		/// <summary>
		/// The default is false, so only true is sent.
		/// </summary>
		private bool _is_enemy_round = default(bool);
		
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_enemy_round", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_enemy_round
		{
			get { return _is_enemy_round; }
			set { _is_enemy_round = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
