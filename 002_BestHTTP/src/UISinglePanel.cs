/*
 * A sub-panel inside a BaseUI that shows and hides itself with its own effects. OpenPanel and
 * ClosePanel only activate the object and set flags. Update then starts every effect on the next
 * frame. When a reversed (closing) play completes, OnComplete deactivates the object. isClose
 * records the last requested state for subclasses.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UISinglePanel : MonoBehaviour
{
    protected BaseUI _baseUI;
    public List<PanelEffect> PanelEffects;
    public bool CloseSinglePanelEffect = false;



	protected bool isClose = false;

    /// <summary>
    /// A request set by OpenPanel or ClosePanel and consumed by Update, so effects start once per
    /// request.
    /// </summary>
    private bool _panelEffects;//动态播放 只能从临时切换到显示或隐藏
    private bool _panelEffectsRewind;//是否反向播放

    public BaseUI BaseUI
    {
        get
        {
            return _baseUI;
        }
    }

    public virtual void OnLoad()
    {
        if (PanelEffects.Count > 0)
        {
            for (int i = 0; i < PanelEffects.Count; i++)
            {
                PanelEffects[i].Init(true);
            }
        }
    }


    public virtual void Init() {

    }

    public virtual void AddListener()
    {

    }

    public virtual void ReleaseListener()
    {

    }

    public virtual void UpdateUI()
    {

    }



    // Update is called once per frame
    public virtual void Update ()
    {
        // Subclasses overriding Update must call base, or effects never start and a panel closing
        // with effects never deactivates.
        if(_panelEffects)
        {
            _panelEffects = false;
            for(int i = 0;i<PanelEffects.Count;i++)
            {
                // Every effect carries OnComplete; after a rewind, the first one to finish
                // deactivates the panel, and later calls do nothing.
                PanelEffects[i].Do(0, _panelEffectsRewind, OnComplete, true);
            }
        }
    }

    /// <summary>
    /// 设置管理器
    /// </summary>
    /// <param name="baseUI"></param>
    public virtual void SetManager(BaseUI baseUI)
    {
        _baseUI = baseUI;
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    /// <param name="forceInit">强制初始化动画组件 由于Effect会改变初始化数值</param>
    public virtual void ClosePanel(bool forceInit = true)
    {
        // With no effects, or with CloseSinglePanelEffect set, the panel hides immediately.
        if(PanelEffects.Count > 0 && CloseSinglePanelEffect==false)
        {
            if (forceInit)
            {
                for (int i = 0; i < PanelEffects.Count; i++)
                {
                    // Effects are re-initialised with false here and with true on open, because a
                    // previous play changes their stored starting values.
                    PanelEffects[i].Init(false);
                }
            }
            _panelEffects = true;
            _panelEffectsRewind = true;
        }
        else
        {
            gameObject.SetActive(false);
        }
        isClose = true;
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="forceInit">强制初始化动画组件 由于Effect会改变初始化数值</param>
    public virtual void OpenPanel(bool forceInit = true)
    {
        // The panel is activated first so its Update can run the queued effects.
        gameObject.SetActive(true);
        if (PanelEffects.Count > 0)
        {
            if (forceInit)
            {
                for (int i = 0; i < PanelEffects.Count; i++)
                {
                    PanelEffects[i].Init(true);
                }
            }
            _panelEffects = true;
            _panelEffectsRewind = false;
        }
        isClose = false;
    }

    protected void OnComplete() {
        // Only closing plays deactivate the panel. If a parent is already inactive, the panel is
        // left active.
        if (gameObject.activeInHierarchy && _panelEffectsRewind) {
            gameObject.SetActive(false);
        }
    }
}
