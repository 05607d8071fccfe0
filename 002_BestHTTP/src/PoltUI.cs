/*
 * Story screen that owns the background, sprite, text, free text, talk and character panels and
 * drives them from story messages. OnLoad gathers the panels into an array and loads them. This
 * must happen before Init or Close, since both walk that array. Each MSG_POLT_UPDATE message
 * builds a command for PoltManager's current story step and runs it against this UI, and
 * Invoke_Continue only advances a pause command. A skip button appears after ShowSkipBtnDelay
 * seconds and stops the story through PoltManager.
 */
using UnityEngine;
using DG.Tweening;

public class PoltUI : BaseUI
{
    public PoltBgPanel PoltBgPanel;
    public PoltSpritePanel PoltSpritePanel;
    public PoltTextPanel PoltTextPanel;
    public PoltSuperTextPanel PoltSuperTextPanel;
    public PoltTalkPanel PoltTalkPanel;
    public PoltCharacterPanel PoltCharacterPanel;

    public PoltGraphicItem TwinkleItem;

    [Header("跳过按钮显示延迟")]
    public float ShowSkipBtnDelay = 3f;
    public GameObject SkipBtnObj;

    protected PoltCommand command;
    protected UISinglePanel[] panels;

    public override void AddListener()
    {
        base.AddListener();
        // ReleaseListner must remove the same key and handler, or UpdateUI stays subscribed.
        Messenger.AddListener(MSG_POLT.MSG_POLT_UPDATE.ToString(), UpdateUI);
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener(MSG_POLT.MSG_POLT_UPDATE.ToString(), UpdateUI);
    }

    public override void Close(System.Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        base.Close(mgrCloseComplete, noNeedPanelEffect, forceDestroy);

        for (int i = 0, max = panels.Length; i < max; i++)
        {
            panels[i].ClosePanel();
        }

        // TwinkleItem is not in the panels array, so it is recycled separately.
        TwinkleItem.Recycle();
    }

    public override void Init()
    {
        base.Init();
        for (int i = 0, max = panels.Length; i < max; i++)
        {
            panels[i].Init();
        }
        SkipBtnObj.SetActive(false);

        // Invoke calls ShowSkipBtn by its name after the delay, so the string must match the
        // method name.
        Invoke("ShowSkipBtn", ShowSkipBtnDelay);
    }

    public override void OnLoad()
    {
        base.OnLoad();

        //这里的顺序决定了谁是最上层的UI
        panels = new UISinglePanel[]
        {
            PoltBgPanel,
            PoltSpritePanel,
            PoltTextPanel,
            PoltSuperTextPanel,
            PoltTalkPanel,
            PoltCharacterPanel,
        };

        for (int i = 0, max = panels.Length; i < max; i++)
        {
            panels[i].SetManager(this);
            panels[i].OnLoad();
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        // Replaces the previous command. A null result leaves no command, and Invoke_Continue then
        // does nothing.
        command = PoltCommandParser.CreateCommand(PoltManager.Instance.CurPolt, this);
        if (command != null)
        {
            command.DoCommand();
        }
    }

    public void Twinkle(Color color, float time, int loopCount, TweenCallback onComplete = null)
    {
        if (TwinkleItem != null)
        {
            // The total time is split across loops: time 2 with loopCount 4 gives 0.5 seconds per
            // flash.
            TwinkleItem.Twinkle(color, time / loopCount, loopCount, onComplete);
        }
    }    

    #region 事件
    private void ShowSkipBtn()
    {
        SkipBtnObj.SetActive(true);
    }

    #region NEXT
    public void Invoke_Continue()
    {
        if (command is PoltCommandPause)
        {
            command.Next();
        }
    }
    #endregion

    #region SKIP
    /// <summary>
    /// 跳过按钮
    /// </summary>
    public void Invoke_Skip()
    {
        PoltManager.Instance.Stop();
    }
    #endregion
    #endregion
}
