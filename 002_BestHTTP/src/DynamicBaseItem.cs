/*
 * Base for items of a dynamic list: assigning DRect shows the GameObject and null hides it, and
 * Set passes its data on to every other UIItemBase on the same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class DynamicBaseItem : UIItemBase
{
    protected DynamicRect mDRect;

    private UIItemBase[] _uiItems;
    private Transform trans;

    public DynamicRect DRect
    {
        get
        {
            return mDRect;
        }
        set
        {
            mDRect = value;
            gameObject.SetActive(value != null);
        }
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        trans = transform;
        _uiItems = GetComponents<UIItemBase>();
    }

    public override void Set(object data)
    {
        base.Set(data);
        if (_uiItems != null)
        {
            foreach (var item in _uiItems)
            {
                // Skips itself, since GetComponents also returns this component and calling Set on
                // it again would recurse.
                if (item != this)
                {
                    item.Set(data);
                }
            }
        }
    }
}
