/*
 * Records a season's rank, stars and a login flag as four required TwosComplement ints, so every
 * field is written on each send even when it is zero.
 */
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncRankRecordMsg")]
	public partial class SyncRankRecordMsg : global::ProtoBuf.IExtensible
	{
		private int _season;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int season
		{
			get { return _season; }
			set { _season = value; }
		}
		private int _now_rank;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"now_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int now_rank
		{
			get { return _now_rank; }
			set { _now_rank = value; }
		}
		private int _star;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int star
		{
			get { return _star; }
			set { _star = value; }
		}
		/// <summary>
		/// This is an int, not a bool, so any value can be stored. The class gives no meaning to
		/// particular values.
		/// </summary>
		private int _first_login_flag;
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"first_login_flag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int first_login_flag
		{
			get { return _first_login_flag; }
			set { _first_login_flag = value; }
		}

		/// <summary>
		/// A store for fields outside this contract, created lazily and kept so that re-serializing
		/// does not drop them.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

}
