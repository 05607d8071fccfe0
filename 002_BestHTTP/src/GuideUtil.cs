
/// <summary>
/// Builds tutorial behaviour objects from a behaviour type, and finds which tutorial lists can run
/// when a given screen opens. GetExecutableGuideLstConfigByUI collects the ids of every configured
/// list whose screen and prerequisites match, sorted ascending. It then removes, in place, any id
/// that the guide model already reports. A list matches when its required screen name equals the
/// screen type's name and, where set, its required stage is passed and its required system is
/// unlocked.
/// </summary>
public class GuideUtil
{
    public static GuideBehaviourBase CreateGuideBehaviour(GuideBehaviourType type)
    {
        // Any type not handled below leaves this null, so callers must check for null.
        GuideBehaviourBase behaviour = null;
        if (type == GuideBehaviourType.ClickBtn)
        {
            behaviour = new GuideBehaviour_ClickBtn();
        }
        else if(type == GuideBehaviourType.UseBattleCard)
        {
            behaviour = new GuideBehaviour_UseBattleCard();
        }
        else if(type == GuideBehaviourType.MoveHero)
        {
            behaviour = new GuideBehaviour_MoveHero();
        }
        else if(type == GuideBehaviourType.AttackHero)
        {
            behaviour = new GuideBehaviour_AttackHero();
        }
        else if (type == GuideBehaviourType.PlayPicture)
        {
            behaviour = new GuideBehaviour_PlayPicture();
        }
        else if (type == GuideBehaviourType.BattleDesc)
        {
            behaviour = new GuideBehaviour_BattleDesc();
        }
        else if (type == GuideBehaviourType.Polt)
        {
            behaviour = new GuideBehaviour_Polt();
        }
        else if (type == GuideBehaviourType.CloseUI)
        {
            behaviour = new GuideBehaviour_CloseUI();
        }
        else if (type == GuideBehaviourType.SelectGrid)
        {
            behaviour = new GuideBehaviour_SelectGrid();
        }

        return behaviour;
    }

    // 获取未完成的引导配置列表
    public static System.Collections.Generic.List<int> GetExecutableGuideLstConfigByUI(UIType uiType)
    {
        // May return null when the screen type is None or no tutorial list matches it; callers
        // must check for null as well as for an empty list.
        var lst = GetGuideLstConfigByUI(uiType);
        // Works on the same list it returns, so a full match set can come back empty rather than
        // null.
        RemoveFinshGuide(lst);
        return lst;
    }

    private static void RemoveFinshGuide(System.Collections.Generic.List<int> guidelstIds)
    {
        if (null == guidelstIds || guidelstIds.Count <= 0)
        {
            return;
        }

        // 移除已达成的引导Id
        var guideLst = Singleton<ProxyGuide>.Instance.GuideModel.GetGuideLsts();
        if (null != guideLst)
        {
            for (int i = 0; i < guideLst.Count; i++)
            {
                var id = guideLst[i].guide_id;
                // Remove deletes only the first copy of an id, and the list comes from the config
                // values.
                if (guidelstIds.Contains(id))
                {
                    guidelstIds.Remove(id);
                }
            }
        }
    }

    private static System.Collections.Generic.List<int> GetGuideLstConfigByUI(UIType uiType)
    {
        System.Collections.Generic.List<int> idLst = null;

        if (uiType == UIType.None)
        {
            return idLst;
        }

        var lstConfig = GuideLstConfig.GetDict();
        foreach (var lst in lstConfig.Values)
        {
            if (IsMatchGuide(lst, uiType))
            {
                // The list is created only on the first match, so null, not an empty list, means
                // nothing matched.
                if (null == idLst)
                {
                    idLst = new System.Collections.Generic.List<int>();
                }
                idLst.Add(lst.id);
            }
        }        

        if (null != idLst)
        {
            // Ascending sort, so with matches 12, 3, 7 the caller gets 3, 7, 12.
            idLst.Sort();
        }

        return idLst;
    }

    private static bool IsMatchGuide(GuideLstConfig.guidelst guidelst, UIType uiType)
    {
        if (null == guidelst)
        {
            return false;
        }

        // 没有需要打开的UI
        if (string.IsNullOrEmpty(guidelst.NeedOpenUI))
        {
            return false;
        }

        // 无效UI
        if (uiType == UIType.None)
        {
            return false;
        }

        // Exact, case-sensitive string comparison of the config text with the enum member's name.
        bool isAble = (guidelst.NeedOpenUI == uiType.ToString());
        // 通关关卡检测
        if (isAble && guidelst.NeedPassLevel > 0)
        {
            isAble = Singleton<ProxyStage>.Instance.IsPass(guidelst.NeedPassLevel);
        }
        // 解锁系统检测 
        if (isAble && guidelst.NeedSystemUnLock > 0)
        {
            isAble = SystemUtil.IsUnlock(guidelst.NeedSystemUnLock, false, true);
        }

        return isAble;
    }
}
