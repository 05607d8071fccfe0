/*
 * Shows a description panel during a battle tutorial step and waits for the panel to be dismissed.
 * Init converts the guide table row's numeric and string parameters into one GuideBattleDescInfo.
 * HandleTriggerCondition decides whether the step may start. DelayTrigger opens the guide UI,
 * broadcasts that info to it and bans battle input. OnClickGuideDescPanel runs on a
 * CLICK_GUIDE_DESC_PANEL message, or directly from DelayTrigger when the one-round-delay option is
 * set; it either finishes the step or records it as done and hands it to ProxyGuide to wait a
 * round. End broadcasts the close message and closes the guide UI.
 */
using System.Collections.Generic;
using System.Globalization;
using NorlaLix;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗中描述文本
/// </summary>
public class GuideBehaviour_BattleDesc : GuideBehaviourBase
{
    /// <summary>
    /// Created once per instance and refilled by Init; DelayTrigger broadcasts this same object to
    /// the UI.
    /// </summary>
    private GuideBattleDescInfo _info = new GuideBattleDescInfo();

    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);

        GuideBehaviourType = GuideBehaviourType.BattleDesc;

        _info.ArrowPosStr = _guideData.GuideParam5;
        // Param3 and Param4 give the panel's x and y offset.
        _info.PanelOffset = new Vector2(_guideData.GuideParam3, _guideData.GuideParam4);
        //文本放缩
        if (_guideData.GuideParam6 != 0)
        {
            // A zero Param6 leaves PanelScale at its default of 1 rather than setting the scale to
            // 0.
            _info.PanelScale = (_guideData.GuideParam6);
        }

        _info.GuideFlagScale = (_guideData.GuideParam7);
        // The text is found by this guide's id in the GuideConfig table and then passed through
        // LanguageConfig.Get.
        _info.Content = LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.GuideConfig, _guideData.id));
        _info.ShowMask = _guideData.GuideParam9;

        // Any non-zero Param10 turns on the one-round-delay ending.
        _info.OverByDelayOneRound = _guideData.GuideParam10 == 0 ? false : true;
        // Both image infos are created even when their parameter is empty, so the UI always
        // receives non-null entries; an unused entry keeps ImgName as string.Empty.
        _info.ImgInfo1 = new GuideBattleDescImgInfo();
        if (!string.IsNullOrEmpty(_guideData.GuideParam11))
        {
            // The parameter is split into groups: group 0 holds the image name, group 1 the x and
            // y position, and group 2 the scale. For example, groups [icon], [10, -20], [1.5] give
            // ImgName icon, Pos (10, -20) and Scale 1.5.
            List<List<string>> tempLists1 = ToolUtils.GetSplitStringToString(_guideData.GuideParam11);
            // Only the group count and the size of group 1 are checked. An empty group 0 or group
            // 2 throws on indexing, and float.Parse throws on text that is not a number.
            if (tempLists1 != null && tempLists1.Count >= 3 && tempLists1[1].Count >= 2)
            {
                if (!string.IsNullOrEmpty(tempLists1[0][0]))
                {
                    _info.ImgInfo1.ImgName = tempLists1[0][0];
                    // InvariantCulture makes the dot the decimal separator whatever the device
                    // locale is, so 1.5 parses the same everywhere.
                    _info.ImgInfo1.Pos = new Vector2(float.Parse(tempLists1[1][0], CultureInfo.InvariantCulture), float.Parse(tempLists1[1][1], CultureInfo.InvariantCulture));
                    _info.ImgInfo1.Scale = float.Parse(tempLists1[2][0], CultureInfo.InvariantCulture);
                }
            }
        }
        _info.ImgInfo2 = new GuideBattleDescImgInfo();
        if (!string.IsNullOrEmpty(_guideData.GuideParam12))
        {
            // Param12 uses the same group format and the same checks as Param11, and fills the
            // second image.
            List<List<string>> tempLists2 = ToolUtils.GetSplitStringToString(_guideData.GuideParam12);

            if (tempLists2 != null && tempLists2.Count >= 3 && tempLists2[1].Count >= 2)
            {
                if (!string.IsNullOrEmpty(tempLists2[0][0]))
                {
                    _info.ImgInfo2.ImgName = tempLists2[0][0];
                    _info.ImgInfo2.Pos = new Vector2(float.Parse(tempLists2[1][0], CultureInfo.InvariantCulture), float.Parse(tempLists2[1][1], CultureInfo.InvariantCulture));
                    _info.ImgInfo2.Scale = float.Parse(tempLists2[2][0], CultureInfo.InvariantCulture);
                }
            }
        }
    }

    /// <summary>
    /// The handler is subscribed only if the base registration succeeds; a false from the base
    /// leaves the step without the panel-click handler.
    /// </summary>
    public override bool AddListener()
    {
        if (!base.AddListener())
        {
            return false;
        }

        Messenger.AddListener(MSG_UI.CLICK_GUIDE_DESC_PANEL.ToString(), OnClickGuideDescPanel);

        return true;
    }

    /// <summary>
    /// Mirrors AddListener and removes the panel-click handler only after the base release
    /// succeeds.
    /// </summary>
    public override bool ReleaseListener()
    {
        if (!base.ReleaseListener())
        {
            return false;
        }

        Messenger.RemoveListener(MSG_UI.CLICK_GUIDE_DESC_PANEL.ToString(), OnClickGuideDescPanel);

        return true;
    }

    public override void OnAddGuideFlag(GuideFlag guideFlag)
    {
        base.OnAddGuideFlag(guideFlag);
    }

    /// <summary>
    /// A zero Param1 means no flag is needed and the step may start at once. Otherwise a registered
    /// GuideFlag must have flag id Param1 and extern id Param2.
    /// </summary>
    public override bool HandleTriggerCondition()
    {
        if (_guideData.GuideParam1 == 0)
        {
            return true;
        }

        for (int i = 0; i < Singleton<GuideManager>.Instance.GuideFlags.Count; ++i)
        {
            if (Singleton<GuideManager>.Instance.GuideFlags[i].GuidFlagId == _guideData.GuideParam1
       && Singleton<GuideManager>.Instance.GuideFlags[i].GuideExternId == _guideData.GuideParam2)
            {
                return true;
            }
        }

        return false;
    }

    public override void DelayTrigger()
    {
        base.DelayTrigger();

        _info.GuideFlag = null;

        for (int i = 0; i < Singleton<GuideManager>.Instance.GuideFlags.Count; ++i)
        {
            if (Singleton<GuideManager>.Instance.GuideFlags[i].GuidFlagId == _guideData.GuideParam1
                && _guideData.GuideParam2 == Singleton<GuideManager>.Instance.GuideFlags[i].GuideExternId
                )
            {
                _info.GuideFlag = Singleton<GuideManager>.Instance.GuideFlags[i];
                break;
            }
        }

        _info.GuideFlag = null;

        Singleton<UIManager>.Instance.OpenUI(UIType.GuideUI);
        Messenger.Broadcast<GuideBattleDescInfo>(MSG_UI.MSG_UI_GUIDE_GUIDE_DESC.ToString(), _info);

        // Battle input is banned only when a battle mode exists; outside a battle the step just
        // shows the panel.
        if (BattleManager.Instance.BattleMode != null)
        {
            BattleManager.Instance.BattleMode.BanOperateBattle = true;
        }

        // With the one-round-delay option the step does not wait for a click. The click handler
        // runs at once and the ending is passed on to the next round.
        if (_info.OverByDelayOneRound)
        {
            OnClickGuideDescPanel();
        }


    }

    public override void End()
    {
        base.End();
        // The end-of-description message goes out before the guide UI is closed.
        Messenger.Broadcast(MSG_UI.MSG_UI_GUIDE_GUIDE_END_DESC.ToString());
        Singleton<UIManager>.Instance.CloseUI(UIType.GuideUI);
    }

    /// <summary>
    /// Shared ending for a panel click and for the immediate path from DelayTrigger. With the delay
    /// option, the guide id is added to HasFinishGuideIds only if it is not already there. The
    /// controller is then told this behaviour finished, with a callback that asks ProxyGuide to
    /// delay it one round. Without the option the step just calls Finish.
    /// </summary>
    private void OnClickGuideDescPanel()
    {
        if (_info.OverByDelayOneRound)
        {
            if (!_guideCtrl.HasFinishGuideIds.Contains(_guideData.id))
            {
                _guideCtrl.HasFinishGuideIds.Add(_guideData.id);
            }

            _guideCtrl.OnGuideBehaviourFinish(this, () =>
            {
                Singleton<ProxyGuide>.Instance.GuideDelayOneRound(this);
            });
        }
        else
        {
            Finish();
        }

    }

    public override void OnDelayOneRound()
    {
        base.OnDelayOneRound();
        // After the base handling, a broadcast tells the UI that the delayed round has arrived.
        Messenger.Broadcast(MSG_UI.MSG_UI_GUIDE_ON_DELAY_ONE_ROUND.ToString());
    }

    public override void ShowFx()
    {
        base.ShowFx();
    }

    public override void EndFx()
    {
        base.EndFx();
    }
}


/// <summary>
/// 显示战斗引导中的描述
/// </summary>
public class GuideBattleDescInfo
{
    /// <summary>
    /// Text that Init has already passed through LanguageConfig.Get.
    /// </summary>
    public string Content;
    public GuideFlag GuideFlag;
    public string ArrowPosStr;
    public Vector2 PanelOffset;
    /// <summary>
    /// Defaults to 1 and stays 1 when Param6 is zero.
    /// </summary>
    public float PanelScale = 1;

    public float GuideFlagScale;

    /// <summary>
    /// Copied as is from Param9.
    /// </summary>
    public int ShowMask;
    /// <summary>
    /// 点击后不需要引导点击
    /// </summary>
    public bool OverByDelayOneRound;
    /// <summary>
    /// Always set by Init, even when no image is configured.
    /// </summary>
    public GuideBattleDescImgInfo ImgInfo1;
    public GuideBattleDescImgInfo ImgInfo2;
}

public class GuideBattleDescImgInfo
{
    /// <summary>
    /// An empty name marks an image that Init did not fill from the table.
    /// </summary>
    public string ImgName = string.Empty;
    public float Scale = 1;
    public Vector2 Pos;
}
