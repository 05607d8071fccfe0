using MSG;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 个人信息: portrait, name, id, level and creation date; the player's own or the viewed player's.
/// </summary>
public class MessagePanel : UISinglePanel
{
    public Transform HeadFrameParent;
    public Text PlayerName;
    public Text PlayerId;
    public Text Level;
    public Text CreateTime;
    public Button HeadBtn;
    public Button RenameBtn;

    private HeadAndFrameItem _headFrame;

    public override void OnLoad()
    {
        base.OnLoad();
        _headFrame = ToolUtils.CreateItem<HeadAndFrameItem>(HeadFrameParent.gameObject);
    }

    public void SetData(PersonDataType perType, msg_LookPlayerData friendData)
    {
        bool self = perType == PersonDataType.ViewOwnInformation || friendData == null;
        SyncCharMsg syncChar = Singleton<ProxyUser>.Instance.SyncCharMsg;
        string playerId = self ? Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id : friendData.player_id.ToString();
        PlayerName.text = self ? syncChar.name : friendData.player_name;
        PlayerId.text = playerId;
        Level.text = (self ? syncChar.level : friendData.player_lv).ToString();
        CreateTime.text = ToolUtils.GetDataTime(self ? syncChar.create_time : friendData.create_time).ToString("yyyy-MM-dd");
        // The head and rename buttons change one's own character, so another player's profile has none.
        HeadBtn.enabled = self;
        RenameBtn.gameObject.SetActive(self);
        if (_headFrame != null)
        {
            _headFrame.SetData(self ? syncChar.icon : friendData.head_icon, self ? syncChar.head_frame : friendData.head_frame, playerId);
        }
    }
}
