/*
 * Announces a battle start with an index, an optional scene id and the list of PlayerMatchData
 * entries for the participants.
 */
using System;
namespace MSG
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"W2F_BattleStartMsg")]
	public partial class W2F_BattleStartMsg : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Declared first but numbered 3. The wire layout follows field numbers, not declaration
		/// order, and readers accept fields in any order. Each player is a separate length-prefixed
		/// message, appended on read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<PlayerMatchData> _players = new global::System.Collections.Generic.List<PlayerMatchData>();

		[global::ProtoBuf.ProtoMember(3, Name=@"players", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<PlayerMatchData> players
		{
			get { return _players; }
		}

		private int _battle_idx;
		
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battle_idx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int battle_idx
		{
			get { return _battle_idx; }
			set { _battle_idx = value; }
		}
		/// <summary>
		/// A value of 0 is omitted and reads back as 0, so a scene id of 0 cannot be told apart
		/// from an unsent one.
		/// </summary>
		private int _scene_id = default(int);
		
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int scene_id
		{
			get { return _scene_id; }
			set { _scene_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
