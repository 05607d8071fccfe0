/*
 * Drives the main screen's bottom bar, which shows red dots for tasks and achievements and a
 * one-line view of the latest system chat message. Init sets the dots and shows the last stored
 * world message. Afterwards the task, achievement and single-chat messages keep the bar current
 * while the listeners are registered.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainBottomPanel : UISinglePanel
{
    [Header("任务红点")]
    public GameObject TaskHintObj;
    [Header("成就红点")]
    public GameObject AchievementHintObj;
    [Header("聊天角色")]
    public Text ChatName;
    [Header("聊天内容")]
    public Text ChatContent;
    [Header("最大字符数")]
    public int ChatMaxContent = 120;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_TASK.MSG_TASK_UPDATE.ToString(), _TaskTip);
        Messenger.AddListener(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_UPDATE.ToString(), _AchievementTip);
        Messenger.AddListener<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_ONE_CHAT.ToString(), UpdateChatDisplay);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_TASK.MSG_TASK_UPDATE.ToString(), _TaskTip);
        Messenger.RemoveListener(MSG_ACHIEVEMENT.MSG_ACHIEVEMENT_UPDATE.ToString(), _AchievementTip);
        Messenger.RemoveListener<MSG.msg_ChatData>(MSG_UI.MSG_UI_RES_ONE_CHAT.ToString(), UpdateChatDisplay);
    }

    public override void Init()
    {
        base.Init();
        _TaskTip();
        _AchievementTip();
        // ChatName is optional and checked before use, while ChatContent is assumed to be
        // assigned.
        if (ChatName)
            ChatName.text = string.Empty;
        ChatContent.text = string.Empty;

        UpdateChatDisplay(Singleton<ProxyChat>.Instance.GetLastChatData(MSG.ChatType.CT_World));
    }

    private void _TaskTip()
    {
        bool isActive = Singleton<ProxyTask>.Instance.IsTip();
        TaskHintObj.SetActive(isActive);
    }

    private void _AchievementTip()
    {
        // The achievement dot also lights up when the collection proxy reports a reward.
        bool isActive = Singleton<ProxyAchievement>.Instance.IsRewardTip() || Singleton<ProxyCollect>.Instance.IsRewardTip();
        AchievementHintObj.SetActive(isActive);
    }

    private void UpdateChatDisplay(MSG.msg_ChatData chatData)
    {
        if (chatData == null || chatData._type != 1)///聊天内容为空或者不为系统显示的时候不显示
            return;
        string chatStr = string.Empty;
        //系统
        chatStr = string.Format("<color=#00F4EB>{0} :</color>", chatData.player_name);
        string content = chatData._centent;
        // When ToolUtils.CalculatePlaces counts more than ChatMaxContent, the text is cut at the
        // index GetStrIndex returns for that limit and "..." is appended.
        int count = ToolUtils.CalculatePlaces(content);
        if (count > ChatMaxContent)
        {
            content = content.Remove(ToolUtils.GetStrIndex(content, ChatMaxContent)) + "...";
        }
        if (ChatName)
            ChatName.text = ToolUtils.FilterWord(chatStr);
        if (chatData != null && chatData.share_type == 1)
        {
            // Shared messages show a link built from the untruncated content instead of the text
            // itself.
            CreateLink(chatData.player_name, chatData._centent);
        }
        else
        {
            ChatContent.text = ToolUtils.FilterWord(content);
        }
    }

    public void Invoke_RankUI()
    {
        Singleton<UIManager>.Instance.OpenUI(UIType.RankUI);
    }

    /// <summary>
    /// 制造链接
    /// </summary>
    /// <param name="playname"></param>
    /// <param name="GroupName"></param>
    private void CreateLink(string playname, string GroupName)
    {
        // Splits on "~" and drops empty parts; with three or more parts, the last one is shown in
        // bold red brackets, e.g. "a~b~Team" gives "[Team]". With fewer parts, ChatContent keeps
        // its previous text.
        string[] strArr = GroupName.Split(new string[] { "~" }, System.StringSplitOptions.RemoveEmptyEntries);
        string groupName = string.Empty;
        int length = strArr.Length;
        if (length >= 3)
        {
            groupName = strArr[length - 1];
            ChatContent.text = string.Format("<color=#ff0000ff><b>[{0}]</b></color>", groupName);
        }
    }
}
