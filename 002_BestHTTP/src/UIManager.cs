/*
 * Keeps two lists of open screens. uiList is a stack whose last element is the visible top and
 * whose first is MainUI when it is open; uiTopList holds the types listed in
 * UILevelScripts.UITopDepth, outside that stack. OpenUI reuses an open instance, then one parked
 * under ClosedRoot, then loads a new prefab, and parents the result under OpenedRoot. Opening or
 * closing anything in uiList refreshes every canvas in it from bottom to top and updates a shared
 * second-level panel, which is created the first time a second-level type opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : Singleton<UIManager>, IUIManager
{
    private SecondUIPanel _secondUIPanel;
    /// <summary>
    /// 界面的入场出场特效.
    /// </summary>
    public bool UI_PanelEffect;
    /// <summary>
    /// Index order is stacking order: GetCurUIType, IsCurrentUI and IsStageUI read the last
    /// element, and MainUI is inserted at index 0.
    /// </summary>
    private List<BaseUI> uiList = new List<BaseUI>();
    private List<BaseUI> uiTopList = new List<BaseUI>();
    public UIManager()
    {

    }

    /// <summary>
    /// Returns null when nothing is open or parked and the prefab fails to load. Reopening an open
    /// UI calls Open again but leaves its place in uiList unchanged, because AddUI skips
    /// duplicates.
    /// </summary>
    public BaseUI OpenUI(UIType uiType)
    {
        // 如果是二级标题界面
        if(UILevelScripts.UILevelTypesChineseName.ContainsKey(uiType) && _secondUIPanel == null)
        {
            GameObject go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/UI/UI/SecondUIPanel");
            _secondUIPanel = GameObject.Instantiate(go).GetComponent<SecondUIPanel>();
            _secondUIPanel.transform.SetParent(UIRoot.Instance.OpenedRoot);
            _secondUIPanel.Init();
        }

        BaseUI baseUI = GetCurUI(uiType);
        if (baseUI == null)
            baseUI = GetBaseUIByCloseRoot(uiType);
        bool isNewUI = false;
        if (baseUI == null)
        {
            baseUI = GetBaseUI(uiType);
            isNewUI = true;
        }
        if (baseUI != null)
        {
            baseUI.transform.SetParent(UIRoot.Instance.OpenedRoot);
            // Naming the object after its type is what lets GetBaseUIByCloseRoot find parked
            // instances later.
            baseUI.gameObject.name = uiType.ToString();
            AddUI(uiType, baseUI);
            baseUI.Open();
            if (uiList.Contains(baseUI))
                RefreshAllCanvas();
            // WaitDisplay is called only for freshly instantiated UIs, never for reused ones.
            if (isNewUI)
                baseUI.WaitDisplay();
        }
        return baseUI;
    }

    public void CloseUI(UIType uiType, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        BaseUI baseUI = GetCurUI(uiType);
        if(baseUI != null)
        {
            // Read before RemoveUI, which would drop it from the list. Closing a top-layer UI
            // triggers no refresh.
            bool needRefreshCanvas = uiList.Contains(baseUI);
            RemoveUI(baseUI);
            baseUI.Close(null, noNeedPanelEffect, forceDestroy);
            if (needRefreshCanvas)
                RefreshAllCanvas();
        }
    }

    /// <param name="ingoreUIs">
    /// 排除的UI 比如有个需求是关闭所有打开的UI 除了主界面
    /// </param>
    public void CloseUIs(List<UIType> ingoreUIs = null, bool noNeedPanelEffect = false, bool forceDestroy = false)
    {
        bool needRefreshCanvas = false;
        // Walks uiList from the top down; top-layer UIs stay open and ignored types keep their
        // place. Example: with [MainUI, A, B] and MainUI ignored, B closes, then A, and MainUI
        // remains.
        for (int i = uiList.Count - 1; i >= 0; --i)
        {
            if (ingoreUIs != null && ingoreUIs.Contains(uiList[i].UIType))
                continue;
            if (uiList[i] != null)
            {
                BaseUI ui = uiList[i];
                uiList.RemoveAt(i);
                ui.Close(null, noNeedPanelEffect, forceDestroy);
            }
            needRefreshCanvas = true;
        }
        if(needRefreshCanvas)
            RefreshAllCanvas();
    }

    public BaseUI GetCurUI(UIType uiType)
    {
        BaseUI baseUI = null;
        // Searches the stack from the top, then the top-layer list. Only open UIs are found here;
        // parked ones are not.
        for (int i = uiList.Count - 1; i >= 0; --i)
        {
            if (uiList[i].UIType == uiType)
            {
                baseUI = uiList[i];
                break;
            }
        }
        if(baseUI == null)
        {
            for (int i = uiTopList.Count - 1; i >= 0; --i)
            {
                if (uiTopList[i].UIType == uiType)
                {
                    baseUI = uiTopList[i];
                    break;
                }
            }
        }
        return baseUI;
    }

    public UIType GetCurUIType()
    {
        UIType curUIType = UIType.None;
        if (uiList != null && uiList.Count > 0)
            curUIType = uiList[uiList.Count - 1].UIType;
        return curUIType;
    }

    /// <summary>
    /// 是否为当前显示UI
    /// </summary>
    public bool IsCurrentUI(BaseUI ui)
    {
        BaseUI curUI = uiList.Count > 0 ? uiList[uiList.Count - 1] : null;
        return curUI != null && curUI == ui;
    }

    /// <summary>
    /// 从被遮挡的UI中获取
    /// </summary>
    private BaseUI GetBaseUIByCloseRoot(UIType uiType)
    {
        GameObject curUIGo = null;
        // Transform.Find with a plain name checks only the direct children of ClosedRoot.
        Transform tf = UIRoot.Instance.ClosedRoot.Find(uiType.ToString());
        if(tf != null)
            curUIGo = tf.gameObject;
        BaseUI baseUI = null;
        if(curUIGo != null)
            baseUI = curUIGo.GetComponent<BaseUI>();
        return baseUI;
    }

    private BaseUI GetBaseUI(UIType uiType)
    {
        // The path is built from ResourceType.UI and the type name under Prefabs/UI.
        string path = "Prefabs/UI/" + ResourceType.UI.ToString() + "/" + uiType.ToString();
        GameObject go = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject(path);
        if (go != null)
            go = GameObject.Instantiate(go) ;
        BaseUI baseUI = null;
        if (go != null)
            baseUI = go.GetComponent<BaseUI>();
        return baseUI;
    }

    private void AddUI(UIType uiType, BaseUI ui)
    {
        // Types in UITopDepth never enter uiList, so they take no part in canvas refresh, IsHide
        // or the current-UI checks.
        if (!UILevelScripts.UITopDepth.ContainsKey(uiType))
        {
            if (!uiList.Contains(ui))
            {
                if (uiType == UIType.MainUI)
                    uiList.Insert(0, ui);
                else
                    uiList.Add(ui);
            }
        }
        else if (!uiTopList.Contains(ui)) // uiTopList
            uiTopList.Add(ui);
    }

    private void RemoveUI(BaseUI ui)
    {
        if (uiList.Contains(ui))
            uiList.Remove(ui);
        if (uiTopList.Contains(ui))
            uiTopList.Remove(ui);
    }

    private void RefreshAllCanvas()
    {
        RefreshAfterCanvas(0);
        UpdateSecondUIPanel();
    }
    
    // 刷新指定界面以后的画布（hideBehindUI = false时的UI相当于处于UIRoot中）
    private void RefreshAfterCanvas(int index)
    {
        for (int i = index,len = uiList.Count; i < len; i++)
        {
            if (uiList[i] != null)
            {
                uiList[i].RefreshCanvas();
            }
        }
    }

    // 更新二级面板
    private void UpdateSecondUIPanel()
    {
        if (_secondUIPanel != null)
        {
            _secondUIPanel.Refresh();

            // The close button is hidden only when stage NewerLastStageId is not yet passed, the
            // guide is enabled and the top of the stack is StageUI or StageUI2; in every other
            // case it is shown.
            if (!Singleton<ProxyStage>.Instance.IsPass((int)GameConfig.Instance.GuideStaticData.NewerLastStageId) &&
                GameConfig.Instance.GuideStaticData.GuideEnable && IsStageUI())
            {
                _secondUIPanel.SetCloseBtn(false);
            }
            else
                _secondUIPanel.SetCloseBtn(true);
        }
    }

    private bool IsStageUI()
    {
        bool result = false;
        if (uiList.Count > 0)
        {
            UIType uiType = uiList[uiList.Count - 1].UIType;
            result = (uiType == UIType.StageUI || uiType == UIType.StageUI2);
        }
        return result;
    }
    
    // 判断是不是被隐藏了（当打开一些UI时会隐藏掉一些非全屏UI）
    public bool IsHide(BaseUI baseUI)
    {
        bool result = false;
        // Only UIs above this one count. With [MainUI, A, B] and B having HideBeforreUI set,
        // IsHide(A) is true and IsHide(B) is false. A UI not in uiList gives false.
        int curUIIndex = uiList.IndexOf(baseUI);
        if (curUIIndex > -1)
        {
            for (int i = uiList.Count - 1; i > curUIIndex; --i)
            {
                if (uiList[i].HideBeforreUI)
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }
    
    public void DestroyHideUIs()
    {
        // The true argument includes inactive objects, so every parked instance is destroyed and
        // the next OpenUI of those types loads the prefab again.
        BaseUI[] uipanelArr = UIRoot.Instance.ClosedRoot.transform.GetComponentsInChildren<BaseUI>(true);
        if (uipanelArr != null)
        {
            for (int i = 0, length = uipanelArr.Length; i < length; ++i)
            {
                GameObject.Destroy(uipanelArr[i].gameObject);
            }
        }
    }

    /// <summary>
    /// 当前界面除了主界面还有无其它界面
    /// </summary>
    public bool HaveUIButMainUI()
    {
        bool haveUI = false;
        for (int i = uiList.Count - 1; i >= 0; --i)
        {
            if (uiList[i].UIType != UIType.MainUI)
            {
                haveUI = true;
                break;
            }
        }
        return haveUI;
    }

    public int GetIndex(BaseUI ui)
    {
        int index = uiList.IndexOf(ui);
        // Logs and returns -1 for a UI that is not in uiList.
        if (index < 0)
            RENMERIODebuger.LogError("ui is null, name: " + ui.gameObject.name);
        return index;
    }

    /// <summary>
    /// 是否有二级界面
    /// </summary>
    public bool HasSecondUI()
    {
        bool has = false;
        for (int i = 0, length = uiList.Count; i < length; i ++)
        {
            if(UILevelScripts.UILevelTypesChineseName.ContainsKey(uiList[i].UIType))
            {
                has = true;
                break;
            }
        }
        return has;
    }

    /// <summary>
    /// 获取最上层的二级界面
    /// </summary>
    public BaseUI GetLastSecondUI()
    {
        BaseUI curUI = null;
        for (int i = uiList.Count - 1; i >= 0; --i)
        {
            if (UILevelScripts.UILevelTypesChineseName.ContainsKey(uiList[i].UIType))
            {
                curUI = uiList[i];
                break;
            }
        }
        return curUI;
    }

    /// <summary>
    /// 关闭最上层的二级界面
    /// </summary>
    public void CloseLastSecondUI()
    {
        // Only the highest second-level UI in uiList closes; those below it stay open.
        BaseUI baseUI = GetLastSecondUI();
        if (baseUI != null)
            CloseUI(baseUI.UIType);
    }

    /// <summary>
    /// 关闭二级界面
    /// </summary>
    public void CloseSecondUIs()
    {
        // CloseUI ignores types that are not open, and each UI it does close refreshes the
        // canvases separately.
        Dictionary<UIType, string>.KeyCollection keyColl = UILevelScripts.UILevelTypesChineseName.Keys;
        foreach (UIType uiType in keyColl)
            CloseUI(uiType);
    }
}
