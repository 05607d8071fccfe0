/*
 * Owns the chat screen's sub-panels and forwards listener, init and load calls to each of them.
 * Init ends by opening the tab bar, whose toggle handler calls OpenPanel to show one content panel
 * at a time. ChatPanel is not part of that switch and is closed separately through CloseChatPanel.
 */
using UnityEngine;
using NorlaLix;
using MSG;

public class ChatUI : BaseUI
{
    /// <summary>
    /// 聊天主界面页签
    /// </summary>
    public ChatTabPanel ChatTabPanel;

    [Header("频道")]
    public ChannelPanel ChannelPanel;
    [Header("关注")]
    public AttentionManagerPanel AttentionManagerPanel;
    [Header("动态")]
    public DynamicLeftPanel DynamicLeftPanel;
    [Header("聊天")]
    public ChatPanel ChatPanel;
    
    
    /// <summary>
    /// 当前打开的面板
    /// </summary>
    private UISinglePanel _curPanel;


    

    /// <summary>
    /// The values double as indices into ChatTabPanel.Toggles.
    /// </summary>
    public enum ChatPanelType
    {
        /// <summary>
        /// 频道
        /// </summary>
        PinDao = 0,
        /// <summary>
        /// 关注
        /// </summary>
        GuanZhu = 1,
        /// <summary>
        /// 动态
        /// </summary>
        DongTai = 2,
        /// <summary>
        /// 公会
        /// </summary>
        GongHui = 3,
    }

    #region 初始化
    public override void AddListener()
    {
        base.AddListener();

        ChannelPanel.AddListener();
        AttentionManagerPanel.AddListener();
        DynamicLeftPanel.AddListener();
        ChatTabPanel.AddListener();
        ChatPanel.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();

        ChannelPanel.ReleaseListener();
        AttentionManagerPanel.ReleaseListener();
        DynamicLeftPanel.ReleaseListener();
        ChatTabPanel.ReleaseListener();
        ChatPanel.ReleaseListener();
    }

    /// <summary>
    /// Each panel gets SetManager before its Init, so a panel can reach this UI during Init.
    /// ChatTabPanel later casts that reference to ChatUI.
    /// </summary>
    public override void Init()
    {
        base.Init();

        ChannelPanel.SetManager(this);
        ChannelPanel.Init();
        AttentionManagerPanel.SetManager(this);
        AttentionManagerPanel.Init();
        ChatTabPanel.SetManager(this);
        ChatTabPanel.Init();
        ChatPanel.SetManager(this);
        ChatPanel.Init();
        DynamicLeftPanel.SetManager(this);
        DynamicLeftPanel.Init();

        // Opening the tab bar selects a toggle, which opens the first content panel through
        // OpenPanel.
        ChatTabPanel.OpenPanel();
    }

    public override void OnLoad()
    {
        base.OnLoad();
        ChannelPanel.OnLoad();
        AttentionManagerPanel.OnLoad();
        DynamicLeftPanel.OnLoad();
        ChatTabPanel.OnLoad();
        ChatPanel.OnLoad();
    }
    #endregion

    /// <summary>
    /// Closes the current panel before choosing the new one. GongHui matches no branch, so after
    /// that call no content panel is open.
    /// </summary>
    public void OpenPanel(ChatPanelType type)
    {
        if(_curPanel != null)
        {
            _curPanel.ClosePanel();
            _curPanel = null;
        }
        if( ChatPanelType.PinDao == type)
        {
            _curPanel = ChannelPanel;
        }
        else if(ChatPanelType.GuanZhu == type)
        {
            _curPanel = AttentionManagerPanel;
        }
        else if(ChatPanelType.DongTai == type)
        {
            _curPanel = DynamicLeftPanel;           
        }

        if (_curPanel != null)
        {
            _curPanel.OpenPanel();
        }
    }

    public void CloseChatPanel()
    {
        ChatPanel.ClosePanel();
    }
}
