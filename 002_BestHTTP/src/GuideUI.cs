/*
 * Guide overlay window that reacts to guide messages. A start-flag message moves the highlighted
 * GuideFlag under Root at the same screen spot and turns on the mask. An end-flag message puts it
 * back. A desc message shows GuideDescPanel and sets the mask from ShowMask. The flag and desc
 * messages both start a timer that shows a skip button after 3.5 seconds outside battle. The skip
 * button saves the current guide id and leaves the guide battle.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideUI : BaseUI
{
    public GuideDescPanel GuideDescPanel;
    public GameObject BanClick;
    public Image Mask;
    public Color MaskHideColor = new Color(0, 0, 0, 0);
    public Color MaskShowColor = new Color(0, 0, 0, 1);
    /// <summary>
    /// Flag currently lifted onto Root, with the parent and anchored position needed to put it
    /// back.
    /// </summary>
    private GuideFlag _guideFlag;
    private Transform _oldParent;
    private Vector3 _oldPos;


    //退出按钮
    public GameObject JumpBtn;
    private float _jumpTiming = 0;
    /// <summary>
    /// Set by the start-flag and desc messages; cleared once the skip button appears.
    /// </summary>
    private bool _startJumpLogic;
    public override void AddListener()
    {
        base.AddListener();  
        Messenger.AddListener<GuideFlag>(MSG_UI.MSG_UI_GUIDE_GUIDE_START_FLAG.ToString(),OnGuideFlag);
        Messenger.AddListener<GuideFlag>(MSG_UI.MSG_UI_GUIDE_GUIDE_END_FLAG.ToString(),OnEndGuideFlag);
        Messenger.AddListener<GuideBattleDescInfo>(MSG_UI.MSG_UI_GUIDE_GUIDE_DESC.ToString(),OnGuideDesc);
        Messenger.AddListener(MSG_UI.MSG_UI_GUIDE_GUIDE_END_DESC.ToString(),OnGuideEndDesc);
        // The child panel's listeners follow this window's, since the panel is not opened through
        // the manager.
        GuideDescPanel.AddListener();
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        Messenger.RemoveListener<GuideFlag>(MSG_UI.MSG_UI_GUIDE_GUIDE_START_FLAG.ToString(), OnGuideFlag);
        Messenger.RemoveListener<GuideFlag>(MSG_UI.MSG_UI_GUIDE_GUIDE_END_FLAG.ToString(), OnEndGuideFlag);
        Messenger.RemoveListener<GuideBattleDescInfo>(MSG_UI.MSG_UI_GUIDE_GUIDE_DESC.ToString(), OnGuideDesc);
        Messenger.RemoveListener(MSG_UI.MSG_UI_GUIDE_GUIDE_END_DESC.ToString(), OnGuideEndDesc);
        GuideDescPanel.ReleaseListener();
    }

    public override void Init()
    {
        base.Init();
        BanClick.gameObject.SetActive(false);
        GuideDescPanel.DelayOneRound = false;
        // Gives the description panel's canvas a sorting order 30 above this window's, so it draws
        // over the mask and flag.
        GuideDescPanel.Canvas.sortingOrder = Canvas.sortingOrder+ 30;
        JumpBtn.gameObject.SetActive(false);
        _jumpTiming = 0;
        _startJumpLogic = false;
    }

    public override void OnLoad()
    {
        base.OnLoad();
        GuideDescPanel.SetManager(this);
        GuideDescPanel.ClosePanel(true);
    }
    public override void UpdateUI()
    {
        base.UpdateUI();
    }
    public override void Update()
    {
        base.Update();
        JumpDisplayLogic();
        // Re-enables this window's canvas on any frame it has been turned off.
        if(!Canvas.enabled)
        {
            Canvas.enabled = true;
        }
    }
    public void OnGuideFlag(GuideFlag guideFlag)
    {
        _guideFlag = guideFlag;
        // A flag already under Root is not moved again, and the stored old parent and position
        // stay as they were.
        if (_guideFlag.transform.parent != Root)
        {
            _oldParent = _guideFlag.transform.parent;
            _oldPos = (_guideFlag.transform as RectTransform).anchoredPosition3D;
            // Projects through the flag's own canvas camera, then back onto this canvas, and
            // finally into Root's local space with z forced to 0.
            Vector2 screenPoint = ToolUtils.GetCanvas(_guideFlag.transform).worldCamera.WorldToScreenPoint(_guideFlag.transform.position);
            Vector3 worldPos;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(Canvas.transform as RectTransform, screenPoint, Canvas.worldCamera, out worldPos);
            //挂靠到窗口节点发生变化
            _guideFlag.gameObject.SetActive(false);
            _guideFlag.transform.SetParent(Root.transform);
            Vector3 localPos = Root.transform.InverseTransformPoint(worldPos);
            (_guideFlag.transform as RectTransform).localPosition = new Vector3(localPos.x, localPos.y, 0);
            _guideFlag.gameObject.SetActive(true);
            
            
        }
        // Last sibling draws above everything else under Root.
        _guideFlag.transform.SetAsLastSibling();

        Mask.gameObject.SetActive(true);

        _startJumpLogic = true;
        _jumpTiming = 0;
    }

    public void OnEndGuideFlag(GuideFlag guideFlag)
    {
        // Restores the stored flag, not the argument passed in.
        _guideFlag.transform.SetParent(_oldParent);
        (_guideFlag.transform as RectTransform).anchoredPosition3D = _oldPos;
    }

    public void OnGuideDesc(GuideBattleDescInfo info)
    {
        GuideDescPanel.Show(info);
        // ShowMask 0 shows the mask in MaskShowColor, opaque black by default. A negative value
        // shows it in MaskHideColor, fully transparent by default. A positive value hides it.
        Mask.gameObject.SetActive(info.ShowMask <= 0);
        if (info.ShowMask == 0)
        {
            Mask.color = MaskShowColor;
        }
        else if (info.ShowMask < 0)
        {
            Mask.color = MaskHideColor;
        }
        // Unlike a new flag, a new description does not reset the timer, so time already counted
        // is kept.
        _startJumpLogic = true;
    }

    public void OnGuideEndDesc()
    {
        GuideDescPanel.Hide();
    }
    public void OnDelayOneRound()
    {
    }
#region 增加屏蔽点击
    void OnBanAllClick()
    {
    }
    void OnCancleBanAllClick()
    {
    }

#endregion

    #region 触发方法
    public override void Invoke_Close()
    {
        base.Invoke_Close();
    }
    public void Invoke_Jump()
    {
        // The guide is saved as done only when the current guide data exists; leaving the battle
        // happens either way.
        if(Singleton<GuideManager>.Instance.GuideCtrl !=null && Singleton<GuideManager>.Instance.GuideCtrl.GuideLstData!=null)
        {
            Singleton<GuideManager>.Instance.SaveGuide(Singleton<GuideManager>.Instance.GuideCtrl.GuideLstData.id);
        }
        Singleton<GuideManager>.Instance.OnRemoveBattle();
    }
    #endregion


    #region 退出按钮显示相关
    public void JumpDisplayLogic()
    {
        if(!_startJumpLogic)
        {
            return;
        }
        
        // Time spent in battle is not counted, but the timer is not reset either; it resumes from
        // the same value.
        if(Singleton<BattleManager>.Instance.IsEnterBattle)
        {
            return;
        }
        _jumpTiming += Time.deltaTime;

        // After 3.5 seconds the button is shown once, and the timer stops until the next flag or
        // desc message.
        if(_jumpTiming >= 3.5f)
        {
            JumpBtn.gameObject.SetActive(true);
            _startJumpLogic = false;
            _jumpTiming = 0;
        }
    }
    #endregion
}
