/*
 * Shows a player's profile window. Open raises it through the UI manager and calls
 * ViewInformation, which treats a null message as viewing oneself. OnLoad collects the tab toggles
 * and registers the page panels by PageID. ViewInformation then stores the data and view type and
 * selects the first tab. Invoke_Toggle maps the chosen tab's position to the page at the same
 * position in PersonPageDatas, shows it and runs its Init, where pages read GetFriendData and
 * GetDataType back from this window. The top currency bar is filled only for one's own profile.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MSG;

public class PersonnalDataUI : BaseUI
{
    public GameObject CurrentObj;
    public Text PersonTitle;

    #region 顶部货币数量显示
    //金币数量
    public Text GoldText;
    //钻石数量
    public Text DiamondText;
    //点券数量
    public Text CouponText;
    [Header("点券跳转界面")]
    public string GoToCoupon = "ShopUI~5";
    #endregion

    [Header("Toggle父物体")]
    public Transform ToggleParent;
    private Toggle[] _toggles;

    [Header("面板对应的面板属性")]
    public List<PersonPageDate> PersonPageDatas;

    private msg_LookPlayerData _friendData;
    private PersonDataType type;

    [System.Serializable]
    public class PersonPageDate
    {
        public UIPagePanel PagePanel;
        public int PageID;
    }
    

    private Dictionary<int, UIPagePanel> _PersonPanelDict = new Dictionary<int, UIPagePanel>();

    public static void Open(msg_LookPlayerData _msg_LookPlayerData = null)
    {
        PersonnalDataUI _ui = Singleton<UIManager>.Instance.OpenUI(UIType.PersonnalDataUI) as PersonnalDataUI;
        if (_ui != null)
        {
            _ui.ViewInformation(_msg_LookPlayerData == null, _msg_LookPlayerData);
        }
        else 
        {
            RENMERIODebuger.LogError("ui 不能正常打开");
        }
    }

   

    public msg_LookPlayerData GetFriendData
    {
        get
        {
            return _friendData;
        }
    }
    public override void AddListener()
    {
        base.AddListener();
        foreach (UIPagePanel panel in this._PersonPanelDict.Values)
            panel.AddListener();
    }
    public override void ReleaseListner()
    {
        base.ReleaseListner();
        foreach (UIPagePanel panel in this._PersonPanelDict.Values)
            panel.ReleaseListener();
    }

    public PersonDataType GetDataType
    {
        get { return type; }
    }


    public void ViewInformation(bool isMySelf ,msg_LookPlayerData friendData)
    {
        _friendData = friendData;
        ShowCurrent(isMySelf);
        PersonTitle.text = isMySelf ?TextUtil.PersonnalDataUI : TextUtil.LookDetails;
        // type must be set before Invoke_Toggle below, because the page's Init reads it through
        // GetDataType.
        type = isMySelf ? PersonDataType.ViewOwnInformation : PersonDataType.ViewOtherPlayerInformation;
        _toggles[0].isOn = true;
        // Setting isOn to a value it already has raises no onValueChanged, so the call is made
        // directly to make sure the first page is shown and re-initialised with the new data.
        Invoke_Toggle(_toggles[0], true);
    }

    public override void OnLoad()
    {
        base.OnLoad();
        _toggles = ToggleParent.GetComponentsInChildren<Toggle>();
        if (_toggles != null)
        {
            for (int i = 0, count = _toggles.Length; i < count; i++)
            {
                Toggle toggle = _toggles[i];
                _toggles[i].onValueChanged.AddListener((bool isOn) => {
                    Invoke_Toggle(toggle, isOn);
                });
            }
        }

        if (PersonPageDatas != null && PersonPageDatas.Count > 0)
        {
            for (int i = 0, count = PersonPageDatas.Count; i < count; i++)
            {
                // Copies the inspector PageID onto the panel before AddPanel, which keys the
                // dictionary by PageId.
                PersonPageDatas[i].PagePanel.PageId = PersonPageDatas[i].PageID;
                AddPanel(PersonPageDatas[i].PagePanel);
            }
        }

        foreach (var panel in _PersonPanelDict.Values)
        {
            panel.SetManager(this);
            panel.OnLoad();
        }
    }

    public void Invoke_Toggle(Toggle toggle, bool isOn)
    {
        // Off events are ignored; the toggle that turns on does the page switch.
        if (isOn)
        {
            // Tabs and pages match by position. For example, the third toggle (index 2) hides
            // every page up to the dictionary count, then shows and initialises page 2.
            int index = Array.IndexOf(_toggles, toggle);
            if (index > -1)
            {
                for (int i = 0, count = _PersonPanelDict.Count; i < count; i++)
                {
                    PersonPageDatas[i].PagePanel.gameObject.SetActive(false);
                    if (i == index)
                    {
                        PersonPageDatas[i].PagePanel.gameObject.SetActive(true);
                        PersonPageDatas[i].PagePanel.Init();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public void Invoke_RankRecordUI()
    {
        Singleton<UIManager>.Instance.OpenUI(global::UIType.RankRecordUI);
    }

    public void Invoke_Coupon()
    {
        base.GoTo(GoToCoupon);
    }

    public override void OnUIClose(BaseUI baseUI)
    {
        base.OnUIClose(baseUI);
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
    }

    private void ShowCurrent(bool isShow)
    {
        CurrentObj.SetActive(isShow);
        // activeInHierarchy is false when a parent is inactive, and the currency texts are then
        // left unchanged.
        if (CurrentObj.activeInHierarchy)
        {

            GoldText.text = Singleton<ProxyUser>.Instance.SyncCharMsg.gold + "";
            DiamondText.text = Singleton<ProxyUser>.Instance.SyncCharMsg.diamond + "";
            CouponText.text = Singleton<ProxyUser>.Instance.SyncCharMsg.ticket + "";
        }
    }

    private void AddPanel(UIPagePanel panel)
    {
        // On a repeated PageId the first panel registered stays, and later ones are not added.
        if (!_PersonPanelDict.ContainsKey(panel.PageId))
        {
            _PersonPanelDict.Add(panel.PageId, panel);
        }
    }
}
