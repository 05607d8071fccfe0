/*
 * Guide step that plays the plot sequence whose id comes from GuideParam1 and finishes through
 * PoltManager's completion callback. DelayTrigger clears _show and calls Show, which plays once
 * per trigger while _show is set; End clears _show again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 剧情
/// </summary>
public class GuideBehaviour_Polt : GuideBehaviourBase
{
    private int _poltId;
    private bool _show;

    public GuideBehaviour_Polt()
    {
    }

    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);
        GuideBehaviourType = GuideBehaviourType.Polt;
        _poltId = (int)_guideData.GuideParam1;
    }

    public override bool AddListener()
    {
        if (!base.AddListener())
        {
            return false;
        }
       
        return true;
    }

    public override bool ReleaseListener()
    {
        if (!base.ReleaseListener())
        {
            return false;
        }

        return true;
    }

    public override void DelayTrigger()
    {
        base.DelayTrigger();
        _show = false;
        Show();
    }

    public void Show()
    {
        if (_show)
        {
            return;
        }
        // Finish is passed as the callback, so the step ends when playback completes.
        Singleton<PoltManager>.Instance.Play(_poltId, Finish);
        _show = true;
    }

    public override void End()
    {
        _show = false;
        base.End();
    }
}
