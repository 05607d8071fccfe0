/*
 * Hosts a portrait tab, a frame tab and an information view, and forwards its own lifecycle calls
 * to those three child components. OnLoad loads each child first and then gives it this object as
 * its manager. AddListener and ReleaseListner pass registration through in matching pairs. Init
 * opens the portrait tab; each tab method shows one transform, hides the other and re-initialises
 * only the child now shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 头像框修改
/// </summary>
public class ReviseHeadUI : BaseUI
{
    public Transform HeadPortrait;
    public Transform HeadFrame;

    public HeadPortraitPanel HeadPortraitPanel;
    public HeadFramePanel HeadFramePanel;
    public HeadInformationUI HeadInformationUI;

    public override void AddListener()
    {
        base.AddListener();
        HeadPortraitPanel.AddListener();
        HeadFramePanel.AddListener();
        HeadInformationUI.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        HeadPortraitPanel.ReleaseListener();
        HeadFramePanel.ReleaseListener();
        HeadInformationUI.ReleaseListener();
    }

    public override void Init()
    {
        base.Init();
        //初始化 默认显示头像界面
        Invoke_HeadPortrait();
    }

    public override void OnLoad()
    {
        base.OnLoad();

        HeadPortraitPanel.OnLoad();
        HeadFramePanel.OnLoad();
        HeadInformationUI.OnLoad();

        HeadPortraitPanel.SetManager(this);
        HeadFramePanel.SetManager(this);
        HeadInformationUI.SetManager(this);
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

    }

    /// <summary>
    /// 头像界面显示
    /// </summary>
    public void Invoke_HeadPortrait()
    {
        HeadPortrait.gameObject.SetActive(true);
        HeadFrame.gameObject.SetActive(false);
        HeadPortraitPanel.Init();
    }

    /// <summary>
    /// 头像框界面
    /// </summary>
    public void Invoke_HeadFrame()
    {
        HeadPortrait.gameObject.SetActive(false);
        HeadFrame.gameObject.SetActive(true);
        HeadFramePanel.Init();
    }
}
