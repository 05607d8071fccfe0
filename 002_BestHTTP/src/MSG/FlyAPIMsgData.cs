/*
 * Declares the protobuf-net message contracts for friend lists, player profiles, heartbeats, item
 * inventories and item-use results, so that a ProtoBuf.Serializer can turn each class into
 * protocol-buffer bytes and back. Container messages hold lists of smaller records: friend and
 * search lists hold msg_FriendData, SyncItemMsg holds ItemData, and UseItemResMsg holds
 * RewardConTent, which in turn holds CardConTent. Nested enums such as REWARDMARK, Use and ERRCODE
 * hold named values for integer fields that are typed uint rather than as the enum. Every class
 * keeps an extension object, so fields the code does not declare survive a read-then-write round
 * trip.
 */
namespace MSG
{
	/// <summary>
	/// Wraps a repeated field of GetAnnexResMsg entries under field number 1; an incoming message
	/// with no entries leaves the list empty rather than null.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="GetAllAnnexResMsg")]
	public class GetAllAnnexResMsg : global::ProtoBuf.IExtensible
	{
		public GetAllAnnexResMsg() {}
		
		/// <summary>
		/// The list is readonly and the property has no setter, so protobuf-net fills it by calling
		/// Add on this instance; callers must Clear it before reusing the object, or a second
		/// deserialize appends to the old entries.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MSG.GetAnnexResMsg> _annexArr = new global::System.Collections.Generic.List<MSG.GetAnnexResMsg>();
		/// <summary>
		/// Each element is written as its own length-delimited sub-message tagged 1, so three
		/// entries produce three tag-1 records in the order of the list.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name="annexArr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MSG.GetAnnexResMsg> annexArr
		{
			get { return _annexArr; }
		}

		/// <summary>
		/// Holds data for field numbers that this class does not declare. It stays null until
		/// protobuf-net asks for it while reading an unknown field.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Delegates to Extensible.GetExtensionObject, which creates the store on first use only
		/// when createIfMissing is true and otherwise may return null; the same pattern is repeated
		/// in every class below.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
	
	/// <summary>
	/// Declares no fields of its own, so an instance serializes to an empty message unless unknown
	/// fields were captured; its purpose here is to scope the Code enum.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="FriendError")]
	public class FriendError : global::ProtoBuf.IExtensible
	{
		public FriendError() {}
		
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

			/// <summary>
			/// Holds one named value, 7. A cast such as (FriendError.Code)3 is still a legal C#
			/// value, but it matches no member and prints as the bare number.
			/// </summary>
			[global::ProtoBuf.ProtoContract(Name=@"Code")]
			public enum Code
			{
				
				[global::ProtoBuf.ProtoEnum(Name=@"MAX_FRIENDS_LIMIT", Value=7)]
				MAX_FRIENDS_LIMIT = 7
			}
			
	}
	
	/// <summary>
	/// Holds one player row used by SyncFriendMsg, msg_LikeNamePlayer and msg_RecommendList, with
	/// field numbers 1 to 10. The numbers, not the property names, identify fields on the wire, so
	/// renumbering breaks compatibility with existing peers.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_FriendData")]
	public class msg_FriendData : global::ProtoBuf.IExtensible
	{
		public msg_FriendData() {}
		
		/// <summary>
		/// With IsRequired false and DefaultValue 0, a player_id of 0 is not written at all, and a
		/// reader that finds it missing leaves the field at 0, so a true 0 and an absent field
		/// cannot be told apart.
		/// </summary>
		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}

		/// <summary>
		/// Stored as a plain int with TwosComplement varint encoding; 5 takes one byte, while any
		/// negative value takes ten bytes on the wire.
		/// </summary>
		private int _relation;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="relation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int relation
		{
			get { return _relation; }
			set { _relation = value; }
		}

		/// <summary>
		/// Starts as string.Empty to match DefaultValue(""), so an empty name is skipped on write
		/// and a message without field 3 reads back as "" rather than null.
		/// </summary>
		private string _player_name = string.Empty;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string player_name
		{
			get { return _player_name; }
			set { _player_name = value; }
		}

		/// <summary>
		/// Kept as an int rather than a bool, so any nonzero value survives the round trip
		/// unchanged; callers decide how to read it.
		/// </summary>
		private int _is_online;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="is_online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int is_online
		{
			get { return _is_online; }
			set { _is_online = value; }
		}

		private int _player_icon;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="player_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_icon
		{
			get { return _player_icon; }
			set { _player_icon = value; }
		}

		private int _player_border;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="player_border", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_border
		{
			get { return _player_border; }
			set { _player_border = value; }
		}

		private int _server_id;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int server_id
		{
			get { return _server_id; }
			set { _server_id = value; }
		}

		private int _player_dan;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="player_dan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_dan
		{
			get { return _player_dan; }
			set { _player_dan = value; }
		}

		/// <summary>
		/// Unlike the int fields above it, this field is unsigned; for uint, TwosComplement is a
		/// plain varint, so values above int.MaxValue still encode in five bytes and read back
		/// unchanged.
		/// </summary>
		private uint _last_time;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="last_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint last_time
		{
			get { return _last_time; }
			set { _last_time = value; }
		}

		/// <summary>
		/// Typed uint here, while msg_LookPlayerData.player_lv is an int; copying between the two
		/// needs an explicit cast.
		/// </summary>
		private uint _level;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint level
		{
			get { return _level; }
			set { _level = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
	
	/// <summary>
	/// Combines the friend rows in field 1 with a single count in field 2; fans_num is a separate
	/// integer and is not derived from the number of rows in the list.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SyncFriendMsg")]
	public class SyncFriendMsg : global::ProtoBuf.IExtensible
	{
		public SyncFriendMsg() {}
		
		/// <summary>
		/// The property is named _list and its backing field __list, and the wire name stays
		/// "_list"; as with every list here, reading appends to this one instance.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MSG.msg_FriendData> __list = new global::System.Collections.Generic.List<MSG.msg_FriendData>();
		[global::ProtoBuf.ProtoMember(1, Name="_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MSG.msg_FriendData> _list
		{
			get { return __list; }
		}
			
		/// <summary>
		/// Omitted on the wire when 0, so a reader cannot tell a count of 0 from a message that
		/// never set it.
		/// </summary>
		private int _fans_num;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="fans_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fans_num
		{
			get { return _fans_num; }
			set { _fans_num = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
	
	/// <summary>
	/// Carries only a list of msg_FriendData under field 1. It has the same wire shape as
	/// msg_RecommendList, so bytes from one decode as the other.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_LikeNamePlayer")]
	public class msg_LikeNamePlayer : global::ProtoBuf.IExtensible
	{
		public msg_LikeNamePlayer() {}
		
		private readonly global::System.Collections.Generic.List<MSG.msg_FriendData> _likeNamePlayers = new global::System.Collections.Generic.List<MSG.msg_FriendData>();
		[global::ProtoBuf.ProtoMember(1, Name="likeNamePlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MSG.msg_FriendData> likeNamePlayers
		{
			get { return _likeNamePlayers; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
	
	/// <summary>
	/// Field 1 holds the friend rows; apart from the contract name it matches msg_LikeNamePlayer
	/// and the first field of SyncFriendMsg.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_RecommendList")]
	public class msg_RecommendList : global::ProtoBuf.IExtensible
	{
		public msg_RecommendList() {}
		
		private readonly global::System.Collections.Generic.List<MSG.msg_FriendData> __list = new global::System.Collections.Generic.List<MSG.msg_FriendData>();
		[global::ProtoBuf.ProtoMember(1, Name="_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MSG.msg_FriendData> _list
		{
			get { return __list; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
	
	/// <summary>
	/// Holds a flat player profile with 24 optional int fields numbered 1 to 24 plus a name. Each
	/// field that equals 0 or "" is dropped on write, so a freshly built instance serializes to an
	/// empty message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_LookPlayerData")]
	public class msg_LookPlayerData : global::ProtoBuf.IExtensible
	{
		public msg_LookPlayerData() {}
		
		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}

		private string _player_name = string.Empty;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string player_name
		{
			get { return _player_name; }
			set { _player_name = value; }
		}

		/// <summary>
		/// An int here but a uint in msg_FriendData.level; a negative player_lv would turn into a
		/// large number if it were cast into that field.
		/// </summary>
		private int _player_lv;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="player_lv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_lv
		{
			get { return _player_lv; }
			set { _player_lv = value; }
		}

		private int _player_skin;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="player_skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_skin
		{
			get { return _player_skin; }
			set { _player_skin = value; }
		}

		private int _card_back;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="card_back", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int card_back
		{
			get { return _card_back; }
			set { _card_back = value; }
		}

		private int _head_icon;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="head_icon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int head_icon
		{
			get { return _head_icon; }
			set { _head_icon = value; }
		}

		private int _head_frame;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="head_frame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int head_frame
		{
			get { return _head_frame; }
			set { _head_frame = value; }
		}

		private int _pedestal;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="pedestal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pedestal
		{
			get { return _pedestal; }
			set { _pedestal = value; }
		}

		/// <summary>
		/// season_rank_max, season_win and season_total (fields 9 to 11) are independent integers;
		/// nothing in this class computes one from another.
		/// </summary>
		private int _season_rank_max;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="season_rank_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int season_rank_max
		{
			get { return _season_rank_max; }
			set { _season_rank_max = value; }
		}

		private int _season_win;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="season_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int season_win
		{
			get { return _season_win; }
			set { _season_win = value; }
		}

		private int _season_total;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="season_total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int season_total
		{
			get { return _season_total; }
			set { _season_total = value; }
		}

		/// <summary>
		/// match_career_win and match_career are stored separately; any ratio between them has to
		/// be computed by the caller, which must guard against match_career being 0.
		/// </summary>
		private int _match_career_win;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="match_career_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int match_career_win
		{
			get { return _match_career_win; }
			set { _match_career_win = value; }
		}

		private int _match_career;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="match_career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int match_career
		{
			get { return _match_career; }
			set { _match_career = value; }
		}

		private int _arena_day_win;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="arena_day_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int arena_day_win
		{
			get { return _arena_day_win; }
			set { _arena_day_win = value; }
		}

		private int _arena_total_win;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="arena_total_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int arena_total_win
		{
			get { return _arena_total_win; }
			set { _arena_total_win = value; }
		}

		private int _card_num;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="card_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int card_num
		{
			get { return _card_num; }
			set { _card_num = value; }
		}

		private int _cardskin_num;
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="cardskin_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int cardskin_num
		{
			get { return _cardskin_num; }
			set { _cardskin_num = value; }
		}

		private int _cardtheme_num;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="cardtheme_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int cardtheme_num
		{
			get { return _cardtheme_num; }
			set { _cardtheme_num = value; }
		}

		private int _cardversion_num;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="cardversion_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int cardversion_num
		{
			get { return _cardversion_num; }
			set { _cardversion_num = value; }
		}

		private int _gold_cup_num;
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="gold_cup_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int gold_cup_num
		{
			get { return _gold_cup_num; }
			set { _gold_cup_num = value; }
		}

		private int _follow_num;
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="follow_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int follow_num
		{
			get { return _follow_num; }
			set { _follow_num = value; }
		}

		private int _fans_num;
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name="fans_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fans_num
		{
			get { return _fans_num; }
			set { _fans_num = value; }
		}

		private int _game_state;
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="game_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int game_state
		{
			get { return _game_state; }
			set { _game_state = value; }
		}

		/// <summary>
		/// Held as a signed int, so the largest value that fits is 2147483647; higher values cannot
		/// be stored in this field.
		/// </summary>
		private int _create_time;
		[global::ProtoBuf.ProtoMember(24, IsRequired = false, Name="create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int create_time
		{
			get { return _create_time; }
			set { _create_time = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

	/// <summary>
	/// Holds two optional fields. When is_resp is false and ext_value is 0, nothing is written, and
	/// the message body is zero bytes long.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="HeartBeat")]
	public class HeartBeat : global::ProtoBuf.IExtensible
	{
		public HeartBeat() {}

		/// <summary>
		/// As a bool with DefaultValue false, the field is written only when true, taking two
		/// bytes: the tag and the value 1.
		/// </summary>
		private bool _is_resp = default(bool);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="is_resp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_resp
		{
			get { return _is_resp; }
			set { _is_resp = value; }
		}

		/// <summary>
		/// Written only when nonzero; the negative-value cost of ten bytes applies here too,
		/// because the encoding is TwosComplement.
		/// </summary>
		private int _ext_value = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="ext_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ext_value
		{
			get { return _ext_value; }
			set { _ext_value = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

	/// <summary>
	/// Holds three unsigned counters for one item id, each omitted when 0; SyncItemMsg carries a
	/// list of these.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="ItemData")]
	public class ItemData : global::ProtoBuf.IExtensible
	{
		public ItemData() {}
		private uint _itemid = default(uint);
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="itemid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint itemid
		{
			get { return _itemid; }
			set { _itemid = value; }
		}

		/// <summary>
		/// num and daily_num are separate fields 2 and 3; nothing here ties one to the other or
		/// limits either one.
		/// </summary>
		private uint _num = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint num
		{
			get { return _num; }
			set { _num = value; }
		}

		private uint _daily_num = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="daily_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint daily_num
		{
			get { return _daily_num; }
			set { _daily_num = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

	/// <summary>
	/// Holds one reward entry: a type code, an id, an amount, and an optional list of cards. The
	/// type code is stored as a raw uint, so values outside REWARDMARK still pass through
	/// unchanged.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="RewardConTent")]
	public class RewardConTent : global::ProtoBuf.IExtensible
	{
		public RewardConTent() {}
		/// <summary>
		/// The backing field for rewardtype is declared before the nested enum, but that order does
		/// not matter, because serialization follows the ProtoMember numbers.
		/// </summary>
		private uint _rewardtype = default(uint);
		
		/// <summary>
		/// Named values for rewardtype. Convert with a cast, as in
		/// (uint)RewardConTent.REWARDMARK.REWARD_CARD, which gives 2; no member has the value 0, so
		/// an unset rewardtype matches no name.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"REWARDMARK")]
		public enum REWARDMARK
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_PROP", Value=1)]
			REWARD_PROP = 1,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_CARD", Value=2)]
			REWARD_CARD = 2,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_COIN", Value=3)]
			REWARD_COIN = 3,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_SKIN", Value=4)]
			REWARD_SKIN = 4,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_CARDSKIN", Value=5)]
			REWARD_CARDSKIN = 5,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_SHOPTIME", Value=6)]
			REWARD_SHOPTIME = 6,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_HEADFRAME", Value=7)]
			REWARD_HEADFRAME = 7,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_CARDBACK", Value=8)]
			REWARD_CARDBACK = 8,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_PEDESTAL", Value=9)]
			REWARD_PEDESTAL = 9,
			
			/// <summary>
			/// The numbering jumps from 9 to 13, so casting 10, 11 or 12 to REWARDMARK yields an
			/// unnamed value, and 13 through 17 follow without gaps.
			/// </summary>
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_ARTIFACT", Value=13)]
			REWARD_ARTIFACT = 13,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_ARENA_PRESTIGE", Value=14)]
			REWARD_ARENA_PRESTIGE = 14,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_VIP_EXP", Value=15)]
			REWARD_VIP_EXP = 15,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_SKINSIGN", Value=16)]
			REWARD_SKINSIGN = 16,
			
			[global::ProtoBuf.ProtoEnum(Name=@"REWARD_PEOPLESOUL", Value=17)]
			REWARD_PEOPLESOUL = 17
		}
		

		/// <summary>
		/// Declared uint rather than REWARDMARK, so the reader does not check it against the enum,
		/// and comparisons need a cast on one side.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="rewardtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint rewardtype
		{
			get { return _rewardtype; }
			set { _rewardtype = value; }
		}

		private uint _rewardid = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="rewardid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint rewardid
		{
			get { return _rewardid; }
			set { _rewardid = value; }
		}

		private uint _rewardnum = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="rewardnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint rewardnum
		{
			get { return _rewardnum; }
			set { _rewardnum = value; }
		}

		/// <summary>
		/// A readonly list of CardConTent under field 4. Like the other lists it has no setter, and
		/// it stays empty unless entries arrive on the wire or are added.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MSG.CardConTent> _rewardcard = new global::System.Collections.Generic.List<MSG.CardConTent>();
		[global::ProtoBuf.ProtoMember(4, Name="rewardcard", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MSG.CardConTent> rewardcard
		{
			get { return _rewardcard; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

	/// <summary>
	/// A pair of unsigned values, card_uid and card_skin, each dropped on write when 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="CardConTent")]
	public class CardConTent : global::ProtoBuf.IExtensible
	{
		public CardConTent() {}
		private uint _card_uid = default(uint);
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="card_uid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint card_uid
		{
			get { return _card_uid; }
			set { _card_uid = value; }
		}

		private uint _card_skin = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="card_skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint card_skin
		{
			get { return _card_skin; }
			set { _card_skin = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

	/// <summary>
	/// Field 1 repeats ItemData entries; the order on the wire follows the order of the list, and
	/// duplicate itemid values are kept as separate entries.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="SyncItemMsg")]
	public class SyncItemMsg : global::ProtoBuf.IExtensible
	{
		public SyncItemMsg() {}
		
		private readonly global::System.Collections.Generic.List<MSG.ItemData> _items = new global::System.Collections.Generic.List<MSG.ItemData>();
		[global::ProtoBuf.ProtoMember(1, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MSG.ItemData> items
		{
			get { return _items; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

	/// <summary>
	/// A request with three unsigned fields: an action code, an id-like value in items, and a
	/// count. Each one is omitted when 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="UseItemReqMsg")]
	public class UseItemReqMsg : global::ProtoBuf.IExtensible
	{
		public UseItemReqMsg() {}

		/// <summary>
		/// ITEM_SELL has the value 0, which is also the default for type, so an explicit sell and a
		/// request that never set type produce the same bytes.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"Use")]
		public enum Use
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"ITEM_SELL", Value=0)]
			ITEM_SELL = 0,
			
			[global::ProtoBuf.ProtoEnum(Name=@"ITEM_USE", Value=1)]
			ITEM_USE = 1
		}
		
		/// <summary>
		/// Stored as uint; set it with a cast such as (uint)UseItemReqMsg.Use.ITEM_USE, which
		/// writes the value 1.
		/// </summary>
		private uint _type = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint type
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>
		/// Despite its plural name, this is a single uint, not a list, and it is written only when
		/// nonzero.
		/// </summary>
		private uint _items = default(uint);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="items", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint items
		{
			get { return _items; }
			set { _items = value; }
		}

		private uint _num = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint num
		{
			get { return _num; }
			set { _num = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

	/// <summary>
	/// Holds one result: an error code, a list of reward entries, and a src_id.
	/// msg_lotteryUseItemResMsg groups several of these into a single message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="UseItemResMsg")]
	public class UseItemResMsg : global::ProtoBuf.IExtensible
	{
		public UseItemResMsg() {}

		/// <summary>
		/// USE_SUCCESS is 0, the same as the default of errorCode, so success is never written to
		/// the wire, and a missing field also reads as success.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"ERRCODE")]
		public enum ERRCODE
		{
			
			[global::ProtoBuf.ProtoEnum(Name=@"USE_SUCCESS", Value=0)]
			USE_SUCCESS = 0,
			
			[global::ProtoBuf.ProtoEnum(Name=@"ERR_OTHER", Value=1)]
			ERR_OTHER = 1
		}
		
		private uint _errorCode = default(uint);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="errorCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint errorCode
		{
			get { return _errorCode; }
			set { _errorCode = value; }
		}

		/// <summary>
		/// A repeated RewardConTent under field 2; an error response may still carry entries, since
		/// nothing here links the list to errorCode.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MSG.RewardConTent> _reward = new global::System.Collections.Generic.List<MSG.RewardConTent>();
		[global::ProtoBuf.ProtoMember(2, Name="reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MSG.RewardConTent> reward
		{
			get { return _reward; }
		}

		/// <summary>
		/// Field 3 is independent of the list above it; when it is 0, it is not written, so the
		/// reader sees 0 either way.
		/// </summary>
		private uint _src_id = default(uint);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="src_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint src_id
		{
			get { return _src_id; }
			set { _src_id = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

	/// <summary>
	/// Field 1 repeats full UseItemResMsg entries, each with its own errorCode and reward list, so
	/// a single message can report several outcomes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="msg_lotteryUseItemResMsg")]
	public class msg_lotteryUseItemResMsg : global::ProtoBuf.IExtensible
	{
		public msg_lotteryUseItemResMsg() {}
		
		/// <summary>
		/// Reading appends UseItemResMsg entries in wire order; callers that reuse an instance must
		/// clear this list first.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MSG.UseItemResMsg> _items = new global::System.Collections.Generic.List<MSG.UseItemResMsg>();
		[global::ProtoBuf.ProtoMember(1, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MSG.UseItemResMsg> items
		{
			get { return _items; }
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
