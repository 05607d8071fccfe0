/*
 * Tutorial step that, outside battle, passes a list holding only MainUI to UIManager.CloseUIs and
 * then finishes at once; once a battle has been entered it returns without finishing.
 */
using System.Collections.Generic;
using NorlaLix;
using UnityEngine;
/// <summary>
/// 关闭之前打开的那个UI界面
/// </summary>
public class GuideBehaviour_CloseUI : GuideBehaviourBase
{
    public override void Init(GuideControl guideCtrl, int guideId)
    {
        base.Init(guideCtrl, guideId);
        GuideBehaviourType = GuideBehaviourType.CloseUI;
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
        //如果已经进入战斗，本引导就不处理
        if (BattleManager.Instance.IsEnterBattle)
        {
            return;
        }
        Singleton<UIManager>.Instance.CloseUIs(new List<UIType>
        {
            UIType.MainUI
        });

        // The step finishes right after the close call and never waits for player input.
        Finish();

    }

    public override void End()
    {
        base.End();
    }

}
