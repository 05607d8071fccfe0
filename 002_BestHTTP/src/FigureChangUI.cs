/*
 * Hosts the look customization window, where a row of toggles switches between the page panels
 * listed in FigurePageDatas. Toggle i shows page panel i, so the toggle hierarchy order must match
 * the list order. Open shows the window through UIManager and calls SetData. SetData records the
 * figure, pedestal and magic container choices, then turns on the toggle for the requested page,
 * and that toggle change activates and initializes the page. Listener registration is forwarded to
 * every registered page panel.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FigureChangUI : BaseUI
{
    public Transform ToggleParent;
    private Toggle[] _toggles;

    public ProxyUser.LookDataType looktype;

    public Image LeftBg;
    [Header("面板对应的面板属性")]
    public List<FigurePageData> FigurePageDatas;

    [System.Serializable]
    public class FigurePageData
    {
        public UIPagePanel PagePanel;
        public int PageID;
    }

    private int _pageId;
    private int _selectId;
    public Dictionary<int, MSG.ImageData> CurrentChoiceDict = new Dictionary<int, MSG.ImageData>();

    private Dictionary<int, UIPagePanel> _figurePanelDict = new Dictionary<int, UIPagePanel>();


    public static void Open(int pageId, int selectId)
    {
        var _instance = Singleton<UIManager>.Instance.OpenUI(UIType.FigureChangUI) as FigureChangUI;
        if (_instance != null)
        {
            _instance.SetData(pageId, selectId);
        }
        else
        {
            RENMERIODebuger.LogError("FigureChangeUI Is Null");
        }
    }


    public override void AddListener()
    {
        base.AddListener();
        foreach (var item in _figurePanelDict.Values)
        {
            item.AddListener();
        }
    }

    public override void ReleaseListner()
    {
        base.ReleaseListner();
        foreach (var item in _figurePanelDict.Values)
        {
            item.ReleaseListener();
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();

        // Each closure captures its own toggle local, so every listener reports the toggle that
        // actually fired.
        _toggles = ToggleParent.GetComponentsInChildren<Toggle>();
        if (_toggles != null)
        {
            for (int i = 0, max = _toggles.Length; i < max; i++)
            {
                var toggle = _toggles[i];
                _toggles[i].onValueChanged.AddListener((bool isOn) => { Invoke_Toggle(toggle, isOn); });
            }
        }
        if (FigurePageDatas != null && FigurePageDatas.Count > 0)
        {
            for (int i = 0, max = FigurePageDatas.Count; i < max; i++)
            {
                // PageId is copied from the inspector entry before AddPanel keys the dictionary on
                // it. A repeated PageID keeps only the first panel, so only that one receives
                // listeners, SetManager and OnLoad.
                FigurePageDatas[i].PagePanel.PageId = FigurePageDatas[i].PageID;
                AddPanel(FigurePageDatas[i].PagePanel);
            }
        }
        foreach (var item in _figurePanelDict.Values)
        {
            item.SetManager(this);
            item.OnLoad();
        }
    }

    public void InitData()
    {
        // Maps a page id to a toggle index: 3 to 0, 6 to 1, 13 to 2 and 7 to 3. Any other id falls
        // back to toggle 0.
        int toggleIndex = 0;
        if (_pageId == 3)//形象
        {
            toggleIndex = 0;
        }
        else if (_pageId == 6)//底座
        {
            toggleIndex = 1;
        }
        else if (_pageId == 13)//神器
        {
            toggleIndex = 2;
        }
        else if (_pageId == 7)//牌背
        {
            toggleIndex = 3;
        }
        // Clearing every toggle first makes the later isOn = true a real change. That way
        // onValueChanged fires and the page is initialized even when its toggle was already on.
        for (int i = 0, max = _toggles.Length; i < max; i++)
        {
            _toggles[i].isOn = false;
        }
        if (toggleIndex > -1)
        {
            _toggles[toggleIndex].isOn = true;
        }
    }

    private void SetData(int pageId, int selectId)
    {
        _pageId = pageId;
        _selectId = selectId;
        // Runs before InitData, so the choices are already set when the toggle change initializes
        // a page.
        AddCurEquip();
        InitData();
    }


    private void AddCurEquip()
    {
        // The requested page's type takes selectId, and the other types keep the synced equipped
        // ids. For example, Open(6, 42) stores the synced skin, pedestal 42 and the synced
        // artifact. Card backs are not recorded here.
        Singleton<ProxyUser>.Instance.AddCurEquip(ProxyUser.LookDataType.figure, _pageId == 3 ? _selectId : Singleton<ProxyUser>.Instance.SyncCharMsg.skin);
        Singleton<ProxyUser>.Instance.AddCurEquip(ProxyUser.LookDataType.pedestal, _pageId == 6 ? _selectId : Singleton<ProxyUser>.Instance.SyncCharMsg.pedestal);
        Singleton<ProxyUser>.Instance.AddCurEquip(ProxyUser.LookDataType.magiccontainer, _pageId == 13 ? _selectId : Singleton<ProxyUser>.Instance.SyncCharMsg.artifact);
    }

    #region Action
    public void Invoke_Toggle(Toggle toggle, bool isOn)
    {
        if (isOn)
        {
            // Only the panel at the toggle's index is activated and initialized, and all others
            // are hidden. A toggle turning off does nothing.
            int index = System.Array.IndexOf(_toggles, toggle);
            if (index > -1)
            {
                for (int i = 0, max = FigurePageDatas.Count; i < max; i++)
                {
                    FigurePageDatas[i].PagePanel.gameObject.SetActive(false);
                    if (i == index)
                    {
                        FigurePageDatas[i].PagePanel.gameObject.SetActive(true);
                        FigurePageDatas[i].PagePanel.Init();
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 刷新所有角色在UI相机上显示
    /// </summary>
    public override void RefreshCanvas()
    {
        base.RefreshCanvas();
        // Includes inactive children, so characters under hidden pages are also passed to SetLayer
        // with the UI_Model layer.
        CharacterBase[] cbs = gameObject.GetComponentsInChildren<CharacterBase>(true);
        if (cbs != null && cbs.Length > 0)
        {
            foreach (var item in cbs)
            {
                ToolUtils.SetLayer(item.gameObject, LayerMask.NameToLayer("UI_Model"));
            }
        }
    }

    private void AddPanel(UIPagePanel panel)
    {
        if (!_figurePanelDict.ContainsKey(panel.PageId))
        {
            _figurePanelDict.Add(panel.PageId, panel);
        }
    }
}
