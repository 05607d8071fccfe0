/*
 * A shared frame drawn around the topmost second-level UI: background image, title, currency
 * readouts, and close and coupon buttons. Refresh asks UIManager for the last second-level UI. If
 * there is one, it copies that UI's background, opens itself if hidden, layers itself above that
 * UI with its grey BgCanvas below, and sets the title. If there is none, it closes. Titles sent
 * through SHOW_SECOND_UI_NAME are remembered per UI type and take priority over the default name
 * table. Currency text refreshes on ON_SYNC_CHAR. _addListener keeps listeners from being
 * registered twice, and OnDestroy releases them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SecondUIPanel : UISinglePanel 
{
    [Header("点券跳转界面")]
    public string GoToCoupon = "ShopUI~5";

    public GameObject Root;

    /// <summary>
    /// 底部灰色背景
    /// </summary>
    public Canvas BgCanvas;

    /// <summary>
    /// 图片背景
    /// </summary>
    public Image BgImg;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Button CloseBtn;

    // ===============================
    //  功能
    // -------------------------------
    // 进入最后一个2级界面，设置其背景图
    // 将底部UI显示到最上层
    // ===============================

    private Canvas _canvas = null;
    private bool _isLoad;
    private bool _addListener;
    private Dictionary<int, string> recordNames = new Dictionary<int, string>(); 

    public Text UINameTxt;

    //属性显示
    public Text GoldTxt;
    public Text DiamondTxt;
    public Text DianQuanTxt;

    protected void OnDestroy()
    {
        if (_addListener)
        {
            ReleaseListener();
        }
    }

    public override void OnLoad()
    {
        base.OnLoad();
        
        UpdatePropertyDisplay();
    }

    public override void Init()
    {
        base.Init();
        
        // OnLoad runs only on the first Init, so currency setup is not repeated.
        if (!_isLoad)
        {
            OnLoad();
            _isLoad = true;
        }
        AddListener();
        // The frame starts hidden; Refresh shows it when a second-level UI exists.
        gameObject.SetActive(false);
        SetAdapter();
    
    }

    /// <summary>
    /// 添加监听事件
    /// </summary>
    public override void AddListener()
    {
        if (_addListener) return;
        base.AddListener();
        Messenger.AddListener<int, string>(MSG_UI.SHOW_SECOND_UI_NAME.ToString(), OnShowSecondUIName);
        Messenger.AddListener(MSG_UI.ON_SYNC_CHAR.ToString(), UpdatePropertyDisplay);
        _addListener = true;
    }

    public override void ReleaseListener()
    {
        if (!_addListener) return;
        base.ReleaseListener();
        Messenger.RemoveListener<int, string>(MSG_UI.SHOW_SECOND_UI_NAME.ToString(), OnShowSecondUIName);
        Messenger.RemoveListener(MSG_UI.ON_SYNC_CHAR.ToString(), UpdatePropertyDisplay);
        _addListener = false;
    }

    private void SetAdapter()
    {
        // On iPad the scaler matches width only (a value of 0).
        if (GameConfig.Instance.PhoneType == Define.PhoneType.iPad)
        {
            CanvasScaler tsdSacaler = this.transform.GetComponent<CanvasScaler>();
            tsdSacaler.matchWidthOrHeight = 0f;
        }
    }

    public void Refresh()
    {
        bool isVisible = gameObject.activeInHierarchy && !isClose;
        // 最后一个二级界面
        BaseUI lastUi = UIManager.Instance.GetLastSecondUI();
        if (lastUi != null)
        {
            SetBg(lastUi.BGIfSecondPanel);
            // Opens only when not already visible, so a visible frame is not opened again.
            if (!isVisible) OpenPanel(isVisible);
            SetCanvasDepth(lastUi.Canvas);
            int uiSecondType = (int)lastUi.UIType;
            // A name recorded through the event wins. Otherwise the UI type is looked up directly
            // in the name table, which throws if the type is missing from it.
            string name = recordNames.ContainsKey(uiSecondType)
                    ? recordNames[uiSecondType]
                    : UILevelScripts.UILevelTypesChineseName[lastUi.UIType];
            SetUIName(name);
        }
        else
        {
            ClosePanel(isVisible);
        }
    }


    // 设置背景图
    void SetBg(string bgName)
    {
        if (string.IsNullOrEmpty(bgName))
        {
            BgImg.enabled = false;
            return;
        }
        // The same sprite name is only re-enabled, which avoids reloading it.
        if (BgImg.sprite != null && BgImg.sprite.name == bgName)
        {
            BgImg.enabled = true;
            return;
        }
        Sprite bgSprite = ResourcesManager.Instance.ResourceLoader.LoadSprite("Picture/BG/" + bgName);
        if (bgSprite != null)
        {
            BgImg.enabled = true;
            BgImg.sprite = bgSprite;
            UIBgAdapter bgAdapter = BgImg.GetComponent<UIBgAdapter>();
            if (bgAdapter != null)
            {
                // The adapter is re-run after the sprite changes, so its Init sees the new image.
                bgAdapter.Init();
            }
        }
        else
        {
            RENMERIODebuger.LogError("查找不到背景图：" + bgName);
        }
    }
    // 设置渲染深度
    private void SetCanvasDepth(Canvas uiCanvas)
    {
        if (_canvas == null)
        {
            _canvas = GetComponent<Canvas>();
        }
        if (_canvas != null)
        {
            _canvas.overrideSorting = true;
            // The frame sits 2 above the target UI and the grey background 2 below it. For
            // example, a UI at order 10 puts the frame at 12 and the background at 8, so the UI
            // appears between them.
            _canvas.sortingOrder = uiCanvas.sortingOrder + 2;
            // Camera and plane distance are copied so the frame renders in the same space as the
            // UI it wraps.
            _canvas.worldCamera = uiCanvas.worldCamera;
            _canvas.planeDistance = uiCanvas.planeDistance;
        }
        if (BgCanvas != null)
        {
            BgCanvas.sortingOrder = uiCanvas.sortingOrder - 2;
        }
    }
    // 显示时设置名称
    private void OnShowSecondUIName(int uiType, string uiName)
    {
        // A later name for the same UI type replaces the earlier one and is applied at once.
        if (recordNames.ContainsKey(uiType))
        {
            recordNames[uiType] = uiName;
        }
        else recordNames.Add(uiType, uiName);
        SetUIName(uiName);
    }

    public void SetCloseBtn(bool active)
    {
        // Only the Button component is disabled, so the object stays visible but greyed out.
        CloseBtn.enabled = active;
        ToolUtils.SetColor(CloseBtn.gameObject, active ? ToolUtils.UIWhiteColor : ToolUtils.UIGrayColor);
    }
    public void SetUIName(string name)
    {
        UINameTxt.text = name;
    }

    public void UpdatePropertyDisplay()
    {
        // Skips the update until the character sync has arrived.
        if (ProxyUser.Instance.SyncCharMsg == null)
            return;
        GoldTxt.text = ProxyUser.Instance.SyncCharMsg.gold.ToString();
        DiamondTxt.text = ProxyUser.Instance.SyncCharMsg.diamond.ToString();
        DianQuanTxt.text = ProxyUser.Instance.SyncCharMsg.ticket.ToString();
    }

    public void Invoke_Coupon()
    {
        var lastUI = UIManager.Instance.GetLastSecondUI();
        if (lastUI != null)
        {
            // Nothing happens when there is no second-level UI open.
            lastUI.GoTo(GoToCoupon);
        }
    }
    public void Invoke_Close()
    {
        // 关闭最后一个二级界面
        UIManager.Instance.CloseLastSecondUI();
    }
}
