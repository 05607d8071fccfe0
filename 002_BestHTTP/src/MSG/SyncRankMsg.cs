/*
 * Carries a player's rank state and win/loss counters as a protobuf-net message. Fields 1 to 15
 * are required ints, always written even when zero, followed by two repeated int lists and four
 * optional ints that are omitted when 0. All ints use TwosComplement varints, so a small positive
 * value costs one byte while any negative value costs ten. The class only stores values and checks
 * no relation between them, such as now_rank against max_rank or wins against losses.
 */
using System;
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncRankMsg")]
	public partial class SyncRankMsg : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required, so even a 0 is present in every encoded message.
		/// </summary>
		private int _max_rank;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"max_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int max_rank
		{
			get { return _max_rank; }
			set { _max_rank = value; }
		}
		/// <summary>
		/// Example: now_rank 5 encodes as the tag byte 0x10 (2 &lt;&lt; 3) followed by 0x05, two
		/// bytes in all. A now_rank of -1 would take the tag plus ten bytes.
		/// </summary>
		private int _now_rank;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"now_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int now_rank
		{
			get { return _now_rank; }
			set { _now_rank = value; }
		}
		private int _point;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int point
		{
			get { return _point; }
			set { _point = value; }
		}
		private int _match_point;
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"match_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int match_point
		{
			get { return _match_point; }
			set { _match_point = value; }
		}
		private int _day_win;
		
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"day_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int day_win
		{
			get { return _day_win; }
			set { _day_win = value; }
		}
		private int _day_lose;
		
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"day_lose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int day_lose
		{
			get { return _day_lose; }
			set { _day_lose = value; }
		}
		private int _star;
		
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		/// <summary>
		/// The binary encoding depends only on field number 8, not on the name. Renaming the
		/// property leaves the wire format unchanged, but changing the number breaks compatibility.
		/// </summary>
		private int _wi_streak;
		
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"wi_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int wi_streak
		{
			get { return _wi_streak; }
			set { _wi_streak = value; }
		}
		private int _card_group;
		
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"card_group", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int card_group
		{
			get { return _card_group; }
			set { _card_group = value; }
		}
		private int _week_win;
		
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"week_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int week_win
		{
			get { return _week_win; }
			set { _week_win = value; }
		}
		private int _season_win;
		
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"season_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int season_win
		{
			get { return _season_win; }
			set { _season_win = value; }
		}
		private int _season_lose;
		
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"season_lose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int season_lose
		{
			get { return _season_lose; }
			set { _season_lose = value; }
		}
		private int _total_win;
		
		[global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"total_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int total_win
		{
			get { return _total_win; }
			set { _total_win = value; }
		}
		private int _total_lose;
		
		[global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"total_lose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int total_lose
		{
			get { return _total_lose; }
			set { _total_lose = value; }
		}
		/// <summary>
		/// This is the last required member. Field 15's tag, 15 &lt;&lt; 3 = 120, still fits in one
		/// byte, while fields 16 and up take two-byte tags.
		/// </summary>
		private int _max_wi_streak;
		
		[global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"max_wi_streak", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int max_wi_streak
		{
			get { return _max_wi_streak; }
			set { _max_wi_streak = value; }
		}
		/// <summary>
		/// Repeated and not packed, so each element is sent as its own field-16 entry with a
		/// two-byte tag; a list of three small values costs nine bytes. The list is readonly and
		/// created here, so reading appends into it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _use_cards_times = new global::System.Collections.Generic.List<int>();

		[global::ProtoBuf.ProtoMember(16, Name=@"use_cards_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> use_cards_times
		{
			get { return _use_cards_times; }
		}
		/// <summary>
		/// Same layout as use_cards_times, under field 17. The two lists are independent, and
		/// nothing here keeps their lengths equal.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _use_cards_honor = new global::System.Collections.Generic.List<int>();

		[global::ProtoBuf.ProtoMember(17, Name=@"use_cards_honor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> use_cards_honor
		{
			get { return _use_cards_honor; }
		}
		/// <summary>
		/// From here on the members are optional: 0 is the default, is not written, and is what a
		/// reader gets when the field is absent.
		/// </summary>
		private int _get_reward_mask = default(int);
		
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"get_reward_mask", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int get_reward_mask
		{
			get { return _get_reward_mask; }
			set { _get_reward_mask = value; }
		}
		private int _week_get_good = default(int);
		
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"week_get_good", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int week_get_good
		{
			get { return _week_get_good; }
			set { _week_get_good = value; }
		}
		private int _career_max_rank = default(int);
		
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"career_max_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int career_max_rank
		{
			get { return _career_max_rank; }
			set { _career_max_rank = value; }
		}
		private int _career_rank_reward = default(int);
		
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"career_rank_reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int career_rank_reward
		{
			get { return _career_rank_reward; }
			set { _career_rank_reward = value; }
		}

		/// <summary>
		/// Created on demand to hold fields outside this contract, so re-serializing does not drop
		/// them.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
