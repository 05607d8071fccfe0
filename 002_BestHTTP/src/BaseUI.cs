/*
 * Base class for every panel managed by UIManager. Open activates the panel and calls Init. The
 * first Init also runs OnLoad, which resolves the UIType, the Root node, the mask and the effects.
 * Init then sets canvas depth, broadcasts the open and starts the opening effect. When that effect
 * finishes, _openEffectCallback hands the panel to the manager's callback. Close mirrors this:
 * when the closing effect ends, _closeEffectCallback deactivates the panel and then parks it under
 * ClosedRoot or destroys it. UIManager.UI_PanelEffect is true while a root effect is pending and
 * is cleared by either callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// UI组件的基类
/// </summary>
public abstract class BaseUI : MonoBehaviour {
    /// <summary>
    /// Whether this panel gets the glass mask while it is the top UI; see IsGlass.
    /// </summary>
    public bool GlassesMask;
    public bool HideBeforreUI;
    public bool BlackMask;
    /// <summary>
    /// Alpha handed to the mask object each time it is changed; used only when BlackMask or
    /// GlassesMask created one in OnLoad_GlassesLogic.
    /// </summary>
    public float BlackMaskAlphaValue = 0.45f;
    public float MaskOffsetZ;
    public bool CanCloseWhenClickMask = true;
    public GameObject HideBG;
    /// <summary>
    /// When set, Close skips both kinds of close effect and finishes at once.
    /// </summary>
    public bool StopPlayCloseUI;

   
    public string BGIfSecondPanel = "BG_8"; //如果是副面板时打开的背景图片名字

    public bool IsGlass
    {
        // True only while this panel is UIManager's current UI, so a glass panel pushed down the
        // stack falls back to the normal camera branch in SetCanvasDepth.
        get { return GlassesMask && Singleton<UIManager>.Instance.IsCurrentUI(this); }
    }

    /// <summary>
    /// Manager callbacks stored by Open and Close, each invoked at most once by the matching effect
    /// callback and then cleared.
    /// </summary>
    private Action<BaseUI> _mgrOpenComplete;
    private Action<BaseUI> _mgrCloseComplete;

    //触发资源加载
    private bool _load;
    //UI类型
    private UIType _uiType;
    //跟节点
    private Transform _root;
    //画布
    public Canvas Canvas;
    [Header("Canvas-UIEffects下效果名")]
    public string UIEffect;
    //用于动画组件动态添加
    private CanvasGroup _canvasGroup;
   
    //得到的UIEffect动画对象
    private UIEffectData _uiEffectPanelData;
    //遮罩UI
    private UIGlasses _uiGlasses;
    //关闭类型
    public Define.UICloseType UICloseType;
    //强制销毁
    private bool _forceDestroy;
    //设置监听
    private bool _addListener;
    //根节点效果
    public List<PanelEffect> PanelEffects;
    //是否需要播放效果
    private bool _panelEffects;
    //是否反向播放
    private bool _panelEffectsRewind;
    //效果播放完成回调
    private Action _panelEffectCallback;

    public UIType UIType
    {
        get { return _uiType; }
    }

    public Transform Root
    {
        get
        {
            return _root;
        }
    }
    


    //加载完成
    public virtual void OnLoad()
    {
        // Resolves the canvas lazily so a prefab without an assigned Canvas still works, provided
        // one sits on the same object.
        if (Canvas == null)
            Canvas = GetComponent<Canvas>();

        if (HideBG != null)
        {
            HideBG.gameObject.SetActive(false);
        }

        // The UIType is found by matching the GameObject name to an enum name; if nothing matches,
        // _uiType keeps the enum's default value, and every depth and manager lookup uses that
        // value.
        foreach (UIType type in Enum.GetValues(typeof(UIType)))
        {
            if (type.ToString() == gameObject.name)
            {
                _uiType = type;
                break;
            }
        }
        //用于处理根目录所有子节点的相对位置 依赖锚点已经 都是拉伸方式
        RectTransform rectTrans = GetComponent<RectTransform>();
         // Zeroing both offsets makes a stretch-anchored rect fill its parent exactly, whatever
         // offsets the prefab was saved with.
         rectTrans.offsetMax = Vector2.zero;
         rectTrans.offsetMin = Vector2.zero;
        // Must run before PanelEffects init and before SetCanvasDepth, because it creates the
        // CanvasGroup that depth setting writes alpha to.
        OnLoad_RootLogic();
        OnLoad_GlassesLogic();
        //根节点存在效果 并被初始化
        if(PanelEffects.Count>0)
        {
            for (int i = 0; i<PanelEffects.Count;i++)
            {
                // Init(true) prepares every root effect for an opening play before the first Open.
                PanelEffects[i].Init(true);
            }
        }
    }


    public virtual void Init()
    {
        // OnLoad runs only on the first Init, so reopening a hidden panel reuses the resolved
        // root, mask and effects.
        if (!_load)
        {
            OnLoad();
            _load = true;
        }
        //设置画布层级
        SetCanvasDepth();
        //通知界面已经开启
        Messenger.Broadcast(MSG_UI.MSG_UI_ON_OPEN.ToString(),this);

        // Root effects are not started here: the flags make PanelEffectLogic start them on the
        // next Update, and the first effect's completion fires _openEffectCallback.
        if (PanelEffects.Count > 0)
        {
            _panelEffects = true;
            Singleton<UIManager>.Instance.UI_PanelEffect = true;
            _panelEffectsRewind = false;
            _panelEffectCallback = _openEffectCallback;
        }
        else if (_uiEffectPanelData != null)
        {
            //执行UI效果
            _uiEffectPanelData.Open(_openEffectCallback);
        }
        else
        {
            // With no effect configured the open completes synchronously, inside Open.
            _openEffectCallback();
        }
        //设置黑色蒙版
        if (_uiGlasses != null)
        {
            // The first argument is false when opening; Close passes true.
            _uiGlasses.Change(false, IsGlass, BlackMask, BlackMaskAlphaValue, MaskOffsetZ, this, null);
        }
        //子类进行特殊处理
        InitLate();
        //通知引导，界面已经开启
        Singleton<GuideManager>.Instance.HandleGuide();

        SetAdapter();
    }

    /// <summary>
    /// On iPad the CanvasScaler matches width (0) instead of height, so wide-aspect layouts scale
    /// to the screen width.
    /// </summary>
    private void SetAdapter()
    {
        if (GameConfig.Instance.PhoneType == Define.PhoneType.iPad)
        {
            CanvasScaler _canvasScaler = transform.GetComponent<CanvasScaler>();
            if (_canvasScaler != null)
            {
                _canvasScaler.matchWidthOrHeight = 0;
            }
        }
    }

    /// <summary>
    /// 等待一帧
    /// </summary>
    public void WaitDisplay()
    {
        // Coroutines cannot start on an inactive object, so the canvas is only hidden when the
        // coroutine that shows it again can run.
        if (gameObject.activeInHierarchy)
        {
            Canvas.enabled = false;
            StartCoroutine(WaitForDisplay());
        }
        else
        {
            RENMERIODebuger.LogError(string.Format("{0}被隐藏,无法开启协程", gameObject.name));
        }

    }

    /// <summary>
    /// Keeps the canvas off for exactly one frame, then shows it.
    /// </summary>
    private IEnumerator WaitForDisplay()
    {
        yield return null;
        Canvas.enabled = true;
    }




    /// <summary>
    /// Deactivation stops the WaitForDisplay coroutine, so the canvas is re-enabled here to avoid
    /// coming back invisible.
    /// </summary>
    private void OnDisable()
    {
        if (Canvas != null)
        {
            Canvas.enabled = true;
        }
    }


    /// <summary>
    /// 重新改变UI深度
    /// </summary>
    private void SetCanvasDepth()
    {
        // Picks one of three placements: fixed top depth for panels listed in
        // UILevelScripts.UITopDepth, stack depth on the top camera for the current glass panel,
        // and stack depth on the normal UI camera otherwise.
        if (Canvas != null)
        {
            Canvas.enabled = true;
            Canvas.renderMode = RenderMode.ScreenSpaceCamera;
            Canvas.pixelPerfect = false;
            //支持层级排序
            Canvas.overrideSorting = true;
            Canvas.overridePixelPerfect = true;
            //设置世界摄像机
            if (UILevelScripts.UITopDepth.ContainsKey(_uiType))
            {
                Canvas.worldCamera = UnitySingleton<UIRoot>.Instance.UITopCamera;
                // Fixed orders of 1000 and up keep these panels above stacked panels, whose order
                // is index * 50 (index 3 gives 150).
                Canvas.sortingOrder = UILevelScripts.UITopDepth[_uiType];
                // Places the plane just past the top camera's near clip, in front of every stacked
                // panel.
                Canvas.planeDistance = Canvas.worldCamera.nearClipPlane + 1;
                ToolUtils.SetLayer(gameObject, LayerMask.NameToLayer("UI"), LayerMask.NameToLayer("UI_Top"));
            }
            else if (IsGlass)//栈顶UI
            {
                Canvas.worldCamera = UnitySingleton<UIRoot>.Instance.UITopCamera;
                int index = Singleton<UIManager>.Instance.GetIndex(this);
                Canvas.sortingOrder = index * 50;
                Canvas.planeDistance = ToolUtils.GetPanelDistance(index);
                ToolUtils.SetLayer(gameObject, LayerMask.NameToLayer("UI"), LayerMask.NameToLayer("UI_Top"));
                bool bHide = Singleton<UIManager>.Instance.IsHide(this);
                // A panel the manager reports as hidden stays in place but is made invisible
                // through the Root's CanvasGroup.
                _canvasGroup.alpha = bHide ? 0 : 1;

            }
            else
            {

                Canvas.worldCamera = UnitySingleton<UIRoot>.Instance.UICamera;
                int index = Singleton<UIManager>.Instance.GetIndex(this);
                Canvas.sortingOrder = index * 50;
                //使用距离可以让ui进深
                Canvas.planeDistance = ToolUtils.GetPanelDistance(index);
                // Moves the hierarchy between the same two layers as the branches above, in the
                // opposite direction, so a panel leaving the top camera returns to the normal UI
                // layer.
                ToolUtils.SetLayer(gameObject, LayerMask.NameToLayer("UI_Top"), LayerMask.NameToLayer("UI"));
                bool bHide = Singleton<UIManager>.Instance.IsHide(this);
                _canvasGroup.alpha = bHide ? 0 : 1;
                if (UIType == UIType.MainUI)//主界面需要关闭场景摄像机渲染
                {
                    // The scene camera is turned off while MainUI is hidden and on while it is
                    // visible.
                    UnitySingleton<UIRoot>.Instance.SetMainCamera(bHide);
                }


            }
            Canvas.sortingLayerName = "UI";
        }
    }

    /// <summary>
    /// 刷新画布
    /// </summary>
    public virtual void RefreshCanvas()
    {
        // Re-applies depth and mask after the UI stack changes, for example when another panel
        // opens above this one.
        SetCanvasDepth();

        if (_uiGlasses != null)
        {
            _uiGlasses.Change(false, IsGlass, BlackMask, BlackMaskAlphaValue, MaskOffsetZ, this, null);
        }
    }

    //需子类重写.看是否需要延迟1帧
    public virtual void InitLate()
    {
        //只设置一次
        if (_addListener)
        {
            return;
        }
        AddListener();

        //通知界面已经开启
        Messenger.Broadcast(MsgGuide.MsgGuide_OpenUI.ToString(), UIType);
    }

    /// <summary>
    /// 打开界面 必须被执行
    /// </summary>
    public virtual void Open(Action<BaseUI> mgrOpenComplete = null)
    {
        // Resets the transform because a panel parked under ClosedRoot may come back with a
        // different parent.
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
       
        _mgrOpenComplete = mgrOpenComplete;
        Init();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public virtual void Close(Action<BaseUI> mgrCloseComplete, bool noNeedPanelEffect = false, bool forceDestroy=false)
    {
        // forceDestroy overrides a Hide close type for this close only.
        _forceDestroy = forceDestroy;
        if (_uiGlasses != null)
        {
            // Passes true and false for the two flags that Init passes as false and IsGlass.
            _uiGlasses.Change(true, false, BlackMask, BlackMaskAlphaValue, MaskOffsetZ, this, null);
        }
       
        _mgrCloseComplete = mgrCloseComplete;

        //通知界面已经关闭
        Messenger.Broadcast(MSG_UI.MSG_UI_CLOSE.ToString(),this);

        // noNeedPanelEffect or StopPlayCloseUI skip both effect kinds; the close then completes
        // synchronously, before this method returns.
        if (PanelEffects.Count > 0 && !noNeedPanelEffect&&!StopPlayCloseUI)
        {
            _panelEffects = true;
            Singleton<UIManager>.Instance.UI_PanelEffect = true;
            _panelEffectsRewind = true;
            // As on open, the reversed effects start on the next Update; listeners are released
            // below before they finish.
            _panelEffectCallback = _closeEffectCallback;
        }
        else if (_uiEffectPanelData != null && !noNeedPanelEffect && !StopPlayCloseUI)
        {
            _uiEffectPanelData.Close(_closeEffectCallback);
        }
        else
        {
            _closeEffectCallback();
        }

        if (_addListener)
        {
            ReleaseListner();
        }
    }

    private void _closeEffectCallback()
    {
        if (_mgrCloseComplete != null)
        {
            // Cleared after invoking so a later effect completion cannot report the same close
            // twice.
            _mgrCloseComplete(this);
            _mgrCloseComplete = null;
        }

		Singleton<UIManager>.Instance.UI_PanelEffect = false;
        gameObject.SetActive(false);

        if (UICloseType == Define.UICloseType.Hide && _forceDestroy==false)
        {
			// Hide-type panels are kept, inactive, under ClosedRoot for reuse.
			this.transform.SetParent(UnitySingleton<UIRoot>.Instance.ClosedRoot.transform);
        }

        // Broadcast before destruction; Unity's Destroy takes effect at the end of the frame, so
        // listeners still see a live object.
        Messenger.Broadcast<BaseUI>(MSG_UI.MSG_UI_CLOSE_TOTAL.ToString(), this);
        if (UICloseType == Define.UICloseType.Destroy || _forceDestroy==true)
        {
            // Includes inactive children; pooled effects are handed back to their pools so they
            // are not destroyed with the panel.
            FxBase[] fxBases = transform.GetComponentsInChildren<FxBase>(true);
            if (fxBases != null)
            {
                for (int i = 0; i < fxBases.Length; i++)
                {
                    if (fxBases[i].Pool!=null)
                    {
                        fxBases[i].Pool.UnSpawn(fxBases[i]);
                    }
                }
            }
            Destroy(this.gameObject);
        }
        
        
        Singleton<GuideManager>.Instance.HandleGuide();
    }

    /// <summary>
    /// Final step of every open, whether it ran synchronously, after a UIEffect, or after the first
    /// root effect.
    /// </summary>
    private void _openEffectCallback()
    {
        if (_mgrOpenComplete != null)
        {
            _mgrOpenComplete(this);
            _mgrOpenComplete = null;
        }
        Singleton<UIManager>.Instance.UI_PanelEffect = false;
        Messenger.Broadcast(MSG_UI.MSG_UI_OPEN_TOTAL.ToString(), this);
    }
    /// <summary>
    /// 每帧更新
    /// </summary>
    public virtual void Update()
    {
        // Subclasses overriding Update must call base, or root open/close effects never start.
        PanelEffectLogic();
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    public virtual void AddListener()
    {
        // Both listener methods are idempotent through _addListener, so repeated Init or Close
        // calls cannot register or remove handlers twice.
        if (_addListener)
        {
            return;
        }
        Messenger.AddListener<BaseUI>(MSG_UI.MSG_UI_CLOSE.ToString(), OnUIClose);
        Messenger.AddListener<BaseUI>(MSG_UI.MSG_UI_ON_OPEN.ToString(), OnUIOpen);

        _addListener = true;
    }
    /// <summary>
    /// 释放监听
    /// </summary>
    public virtual void ReleaseListner()
    {
        if (!_addListener)
        {
            return;
        }
        Messenger.RemoveListener<BaseUI>(MSG_UI.MSG_UI_CLOSE.ToString(), OnUIClose);
        Messenger.RemoveListener<BaseUI>(MSG_UI.MSG_UI_ON_OPEN.ToString(), OnUIOpen);

        _addListener = false;
        
    }

    //需要子类重写
    public virtual void UpdateUI()
    { }

    public void SetSiblingIndex(int index)
    {
    }


    /// <summary>
    /// 关闭界面回调
    /// </summary>
    /// <param name="baseUI"></param>
    public virtual void OnUIClose(BaseUI baseUI)
    {
        // Every panel receives every broadcast, so each one reacts only to messages about itself.
        if (_uiGlasses != null && baseUI == this)
        {
            _uiGlasses.Close();
        }
    }

    /// <summary>
    /// 打开界面回调
    /// </summary>
    /// <param name="baseUI"></param>
    public virtual void OnUIOpen(BaseUI baseUI)
    {
        if (_uiGlasses != null && baseUI == this)
        {
            _uiGlasses.Open();
        }
    }

    /// <summary>
    /// 关闭自己
    /// </summary>
    public virtual void Invoke_Close()
    {
        // Closes through the manager with both flags false.
        Singleton<UIManager>.Instance.CloseUI(this.UIType, false, false);
    }

    #region 内部方法

    
    /// <summary>
    /// root根节点处理逻辑
    /// </summary>
    private void OnLoad_RootLogic()
    {
        // Panels are expected to have a child named Root; without it there is no CanvasGroup and
        // no effect target.
        _root = transform.Find("Root");
        if (_root == null)
        {
            RENMERIODebuger.LogError(gameObject.name+"界面没有找到root");
            return;
        }

        //动画组件
        _canvasGroup = _root.GetComponent<CanvasGroup>();
        if (_canvasGroup == null)
        {
            // The CanvasGroup is used for alpha hiding in SetCanvasDepth and as the UIEffect
            // target.
            _canvasGroup = _root.gameObject.AddComponent<CanvasGroup>();
        }

        //克隆动画数据
        _uiEffectPanelData = UnitySingleton<UIRoot>.Instance.CloneUIEffects(UIEffect);
        if (_uiEffectPanelData != null)
        {
            _uiEffectPanelData.StartEffect.Trans = _canvasGroup.transform;
            _uiEffectPanelData.EndEffect.Trans = _canvasGroup.transform;
        }


    }
    /// <summary>
    /// 黑色蒙版处理逻辑
    /// </summary>
    private void OnLoad_GlassesLogic()
    {


        if (_uiGlasses == null)
        {
            // The mask is instantiated at most once per panel and only when either mask option is
            // on.
            if (GlassesMask || BlackMask)
            {
                _uiGlasses = ((GameObject)UnityEngine.Object.Instantiate(Singleton<ResourcesManager>.Instance.ResourceLoader.LoadGameObject("Prefabs/Glasses", true, false))).GetComponent<UIGlasses>();
                _uiGlasses.transform.SetParent(transform);
                _uiGlasses.transform.localPosition = Vector3.zero;
                // Being the first sibling, the mask draws behind all of the panel's own content.
                _uiGlasses.transform.SetAsFirstSibling();
                ToolUtils.SetLayer(_uiGlasses.gameObject, gameObject.layer);
            }
        }
    }

    #endregion

    public bool IsTop()
    {
        return Singleton<UIManager>.Instance.IsCurrentUI(this);
        
    }

    /// <summary>
    /// 通用跳转；UI类的字段名 ~ 其他附加参数
    /// </summary>
    /// <param name="param"></param>
    public virtual void GoTo(string param)
    {
        // Expects "UITypeName~argument"; for example "ShopInUI~3" opens ShopInUI and calls
        // Set("3"). Only the first argument is forwarded, so "A~b~c" passes just "b".
        string[] paramArray = string.IsNullOrEmpty(param) ? null : param.Split('~');
        if (paramArray == null || paramArray.Length < 1)
        {
            RENMERIODebuger.LogError("BaseUI.GoTo: 参数为空");
            return;
        }
        string type = paramArray[0];
        bool canParse = Enum.IsDefined(typeof(UIType), type);
        if (canParse)
        {
            SystemConfig.system cfg = SystemUtil.GetSystemConfigByBindUI(type);
            // A UI bound to a system config that is still locked is silently not opened.
            if (cfg != null && !SystemUtil.IsUnlock(cfg, true, true))
                return;
            UIType uiType = (UIType)Enum.Parse(typeof(UIType), type, true);
            if (paramArray.Length == 1)
                Singleton<UIManager>.Instance.OpenUI(uiType);
            else
            {
                BaseUI baseUI = Singleton<UIManager>.Instance.OpenUI(uiType);

                IUISet ui = baseUI as IUISet;
                if (ui == null)
                {
                    RENMERIODebuger.LogError(string.Format("面板:{0} 需要实现 interface IUISet", paramArray[0]));
                    return;
                }
                ui.Set(paramArray[1]);
            }

        }
        else
            RENMERIODebuger.LogError("BaseUI.GoTo: 不存在UIType:" + type);
    }

    /// <summary>
    /// 播放根节点效果 第一个效果完成时回调
    /// </summary>
    public void PanelEffectLogic()
    {
        // The flag is consumed before starting, so each Open or Close starts the effects once,
        // even though Update calls this every frame.
        if (_panelEffects)
        {
            _panelEffects = false;
            for (int i = 0; i < PanelEffects.Count; i++)
            {
                if (i == 0)
                {
                    // Only the first effect carries the callback, so completion is tied to it even
                    // if the other effects are longer.
                    PanelEffects[i].Do(0, _panelEffectsRewind, _panelEffectCallback, true);
                }
                else
                {
                    PanelEffects[i].Do(0, _panelEffectsRewind, null, true);
                }
            }
        }
    }

}
