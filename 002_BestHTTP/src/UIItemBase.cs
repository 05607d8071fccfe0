/*
 * Base classes for list items. Init loads once, via OnLoad, and turns listeners on whenever the
 * object is active. Awake and Set both call Init, while OnEnable and OnDisable toggle the listener
 * flag. The generic subclass checks that Set receives a T before storing it.
 */
using UnityEngine;


public class UIItemBase<T> : UIItemBase
{
    protected T _data;
    public T Data
    {
        get { return _data; }
    }

    public override void Set(object data)
    {
        base.Set(data);
        // A null or wrongly typed value is rejected with a log entry and the previous _data is
        // kept.
        if (data is T)
        {
            SetData((T)data);
        }
        else
        {
            RENMERIODebuger.LogError("数据格式不正确");
        }
    }

    public virtual void SetData(T data)
    {
        // Init runs here too, after base.Set; its guards make the repeat call harmless.
        Init();
        _data = data;
    }
}

public class UIItemBase : MonoBehaviour
{
    //加载标识
    private bool _isLoad;
    //监听标识
    private bool _addListener;

    #region 抽象逻辑需子类实现

    public virtual void Set(object data)
    {
        Init();
    }

    #endregion

    #region unity生命周期

    protected virtual void Awake()
    {
        Init();
    }

    protected virtual void OnEnable()
    {
        if (!_addListener)
        {
            AddListener();
        }
    }

    protected virtual void OnDisable()
    {
        if (_addListener)
        {
            ReleaseListener();
        }
    }

    protected virtual void OnDestroy()
    {
        if (_addListener)
        {
            ReleaseListener();
        }
    }

    #endregion

    #region 通用功能

    protected virtual void Init()
    {
        //需要确保加载
        if (!_isLoad)
        {
            // OnLoad overrides must call base, or _isLoad stays false and OnLoad reruns on every
            // Init.
            OnLoad();
        }

        //加载 + 激活状态 + 未监听 需要自动监听
        if (!_addListener && gameObject.activeInHierarchy)
        {
            AddListener();
        }
    }

    #endregion

    #region 加载

    protected virtual void OnLoad()
    {
        _isLoad = true;
    }

    #endregion

    #region 监听

    protected virtual void AddListener()
    {
        // Overrides must call base so the flag matches the real subscription state.
        _addListener = true;
        //只设置一次
        
    }

    protected virtual void ReleaseListener()
    {
        _addListener = false;
    }


    #endregion

}
