/*
 * Tutorial step that points at a UI element tagged with a GuideFlag and finishes when the player
 * clicks that element. Init reads the flag id and an effect scale. A newly added flag with that
 * id, or a registered one found by HandleTriggerCondition, lets the step trigger. DelayTrigger
 * then picks the flag whose extern ids also match Param6 and Param7, hooks its click to Finish,
 * opens the guide UI, broadcasts the flag and bans battle input. ShowFx puts a click effect on the
 * flag, or finishes at once if no flag was picked; End broadcasts the end and closes the guide UI.
 */
using NorlaLix;
using UnityEngine;

/// <summary>
/// 点击任意控件
/// </summary>
public class GuideBehaviour_ClickBtn : GuideBehaviourBase
{
    private int _flagId = 0;
    private GuideFlag _guideFlag = null;

    private FxBase _fx;
    /// <summary>
    /// Uniform scale of the click effect: Param2 when it is non-zero, otherwise 1.
    /// </summary>
    private float _scale = 1;

    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);

        GuideBehaviourType = GuideBehaviourType.ClickBtn;

        _scale = 1;

        _flagId = (int)_guideData.GuideParam1;

        if (_guideData.GuideParam2 != 0)
        {
            _scale = _guideData.GuideParam2;
        }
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

    public override void OnAddGuideFlag(GuideFlag guideFlag)
    {
        base.OnAddGuideFlag(guideFlag);

        // Only flags with this step's id retry the trigger; extern ids are not checked here.
        if (_flagId == guideFlag.GuidFlagId)
        {
            HandleTrigger();
        }

    }

    public override bool HandleTrigger()
    {
        return base.HandleTrigger();
    }

    public override bool HandleTriggerCondition()
    {
        // The check uses the flag id alone, so it can pass even when DelayTrigger later finds no
        // flag whose extern ids match.
        for (int i = 0; i < Singleton<GuideManager>.Instance.GuideFlags.Count; ++i)
        {
            if (Singleton<GuideManager>.Instance.GuideFlags[i].GuidFlagId == _flagId)
            {
                return true;
            }
        }

        return false;
    }

    public override void DelayTrigger()
    {
        base.DelayTrigger();

        _guideFlag = null;


        // A flag must match all three values: flag id, Param6 as GuideExternId and Param7 as
        // GuideExternId3. The first match is used.
        for (int i = 0; i < Singleton<GuideManager>.Instance.GuideFlags.Count; ++i)
        {
            if (Singleton<GuideManager>.Instance.GuideFlags[i].GuidFlagId == _flagId
                && _guideData.GuideParam6 == Singleton<GuideManager>.Instance.GuideFlags[i].GuideExternId
                && _guideData.GuideParam7 == Singleton<GuideManager>.Instance.GuideFlags[i].GuideExternId3)
            {
                _guideFlag = Singleton<GuideManager>.Instance.GuideFlags[i];
                break;
            }
        }

        if (_guideFlag == null)
        {
            // With no match, nothing is opened, hooked or broadcast.
            return;
        }

        // The listener component is added and initialised only once per flag object; later steps
        // reuse it.
        GuideFlagListener guideFlagListener = _guideFlag.GetComponent<GuideFlagListener>();
        if (guideFlagListener == null)
        {
            guideFlagListener = _guideFlag.gameObject.AddComponent<GuideFlagListener>();
            guideFlagListener.Init(_guideFlag);
        }
        // A click on the flag then calls OnClick, which finishes this step.
        _guideFlag.SetClickCallback(OnClick);


        Singleton<UIManager>.Instance.OpenUI(UIType.GuideUI);
        Messenger.Broadcast<GuideFlag>(MSG_UI.MSG_UI_GUIDE_GUIDE_START_FLAG.ToString(), _guideFlag);

        if (BattleManager.Instance.BattleMode != null)
        {
            BattleManager.Instance.BattleMode.BanOperateBattle = true;
        }


    }

    public void OnClick()
    {
        Finish();
    }

    public override void End()
    {
        base.End();

        // The guide UI is closed only when DelayTrigger picked a flag, which is the only case in
        // which it was opened.
        if (_guideFlag == null)
        {
            return;
        }

        Messenger.Broadcast<GuideFlag>(MSG_UI.MSG_UI_GUIDE_GUIDE_END_FLAG.ToString(), _guideFlag);
        Singleton<UIManager>.Instance.CloseUI(UIType.GuideUI);
    }

    public override void ShowFx()
    {
        base.ShowFx();

        if (_guideFlag == null)
        {
            // Without a picked flag there is nothing to point at, so the step ends at once.
            Finish();
            return;
        }

        FxUtilData fxUtilData = new FxUtilData();
        fxUtilData.ParentTrans = _guideFlag.transform;

        // Param3 and Param4 give the effect's offset from the flag, with z fixed at 0.
        fxUtilData.Pos = new Vector3(_guideData.GuideParam3, _guideData.GuideParam4, 0);

        if (_fx != null)
        {
            _fx.Pool.UnSpawn(_fx);
            _fx = null;
        }

        _fx = BattleManager.Instance.SceneFxControl.CreateFx(FxUtil.Guide_Click_Fx.ToString(), fxUtilData) as FxBase;

        if (_fx != null)
        {
            // The scale is set outright on all three axes; for example, Param2 1.2 gives a scale
            // of 1.2.
            _fx.transform.localScale = new Vector3(_scale, _scale, _scale);
        }


    }

    public override void EndFx()
    {
        base.EndFx();
        if (_fx != null)
        {
            _fx.Pool.UnSpawn(_fx);
            _fx = null;
        }

    }


}
