/*
 * Carries a season id with start, end and current times. All four use ZigZag encoding, so negative
 * numbers stay short.
 */
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SyncSeasonMsg")]
	public partial class SyncSeasonMsg : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// ZigZag maps 0, -1, 1 and -2 to 0, 1, 2 and 3. So a season_id of -1 sends the single byte
		/// 1, and 1 sends 2.
		/// </summary>
		private int _season_id;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"season_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int season_id
		{
			get { return _season_id; }
			set { _season_id = value; }
		}
		
		private long _start_time;
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"start_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long start_time
		{
			get { return _start_time; }
			set { _start_time = value; }
		}
		
		private long _over_time;
		
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"over_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public long over_time
		{
			get { return _over_time; }
			set { _over_time = value; }
		}
		
		/// <summary>
		/// Optional with default 0: a curr_time of 0 is not written, and an absent field reads back
		/// as 0, so the two cases look the same.
		/// </summary>
		private long _curr_time = default(long);
		
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"curr_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long curr_time
		{
			get { return _curr_time; }
			set { _curr_time = value; }
		}

		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
