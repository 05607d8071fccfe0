/*
 * Guide step that asks the UI to play a picture named by a path from GuideParam5 and ends when the
 * UI reports that same path. DelayTrigger broadcasts the path and, when a battle mode exists, sets
 * BanOperateBattle. OnPlayPicture, registered in AddListener, sets _used and calls Finish on a
 * match, and HandleOverCondition reports _used.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 播放某个图片UI
/// </summary>
public class GuideBehaviour_PlayPicture : GuideBehaviourBase
{
    private string _path;
    /// <summary>
    /// Set once the UI reports the picture; HandleOverCondition returns it.
    /// </summary>
    private bool _used;


    public GuideBehaviour_PlayPicture()
    {
    }

    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);
        GuideBehaviourType = GuideBehaviourType.PlayPicture;
        // An empty GuideParam5 leaves _path unassigned.
        if (!String.IsNullOrEmpty(_guideData.GuideParam5))
        {
            _path = _guideData.GuideParam5;
        }
        _used = false;
    }

    public override bool AddListener()
    {
        if (!base.AddListener())
        {
            return false;
        }
        Messenger.AddListener<String>(MSG_UI.MSG_UI_ON_PLAY_PICTURE_UI.ToString(), OnPlayPicture);
        return true;
    }

    public override bool ReleaseListener()
    {
        if (!base.ReleaseListener())
        {
            return false;
        }
        Messenger.RemoveListener<String>(MSG_UI.MSG_UI_ON_PLAY_PICTURE_UI.ToString(), OnPlayPicture);
        return true;
    }

    public override bool HandleTriggerCondition()
    {
        return true;
    }

    public override bool HandleOverCondition()
    {
        if (_used)
        {
            return true;
        }
        return false;
    }

    public void OnPlayPicture(String path)
    {
        // Exact string match against the path broadcast in DelayTrigger.
        if (_path.Equals(path))
        {
            _used = true;
            Finish();
        }
    }

    public override void DelayTrigger()
    {
        base.DelayTrigger();
        Messenger.Broadcast<String>(MSG_UI.MSG_UI_PLAY_PICTURE_UI.ToString(), _path);
        if (Singleton<BattleManager>.Instance.BattleMode != null)
        {
            // Battle operations stay banned while the picture plays.
            Singleton<BattleManager>.Instance.BattleMode.BanOperateBattle = true;
        }
    }

    public override void End()
    {
        base.End();
    }
}
