/*
 * Turns one team record into a time label and a line of text. SetData formats the record's time
 * through ToolUtils and builds the text in GetContent. GetContent picks a localized template by
 * msg_type and fills it with one or two of the record's fields.
 */
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class TeamDynamicItem : UIItemBase<MSG.msg_TeamRecord>
{
	public Text time;
	public Text content;
	private string _dynamicId;
	
	/// <summary>
	/// The listener and load overrides only call the base class and add no behaviour of their own.
	/// </summary>
	protected override void AddListener()
	{
		base.AddListener();
	}

	protected override void ReleaseListener()
	{
		base.ReleaseListener();
	}

	protected override void OnLoad()
	{
		base.OnLoad();
	}

	public override void SetData(MSG.msg_TeamRecord data)
	{
		base.SetData(data);
		time.text = ToolUtils.getOffLineTime(_data.time);
		content.text = GetContent();
	}

	public string GetContent()
	{
        // Each type uses its own template and fields; REMOVE_TEAM uses only team_record_2.
        if (_data.msg_type == (int)MSG.msg_TeamRecord.RecordType.JOIN_TEAM) 
            return string.Format(TextUtil.JOIN_TEAM, _data.team_record_1);
        if (_data.msg_type == (int)MSG.msg_TeamRecord.RecordType.ESC_TEAM) 
			return string.Format(TextUtil.ESC_TEAM, _data.team_record_1);
        if (_data.msg_type == (int)MSG.msg_TeamRecord.RecordType.INVITATION_TEAM)
            return string.Format(TextUtil.INVITATION_TEAM, _data.team_record_1,_data.team_record_2);
        if (_data.msg_type == (int)MSG.msg_TeamRecord.RecordType.REMOVE_TEAM) 
			return string.Format(TextUtil.REMOVE_TEAM, _data.team_record_2);
        if (_data.msg_type == (int)MSG.msg_TeamRecord.RecordType.ASSISTANT_CORRECT)
			return string.Format(TextUtil.ASSISTANT_CORRECT, _data.team_record_1);
        if (_data.msg_type == (int)MSG.msg_TeamRecord.RecordType.ASSISTANT_CANCEL)
			return string.Format(TextUtil.ASSISTANT_CANCEL, _data.team_record_1, _data.team_record_2);
        if (_data.msg_type ==(int)MSG.msg_TeamRecord.RecordType.LEADER_CORRECT)
			return string.Format(TextUtil.LEADER_CORRECT, _data.team_record_1, _data.team_record_2);
		// Any msg_type not listed gives an empty line rather than an error.
		return string.Empty;
	}
}
