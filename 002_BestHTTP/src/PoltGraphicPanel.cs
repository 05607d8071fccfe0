/*
 * Abstract base for story panels that draw pooled PoltGraphicItem copies under Parent. GetNullItem
 * hands out the first inactive item or clones the Item template, and ClosePanel recycles every
 * pooled item. Subclasses implement Draw, while Shake jiggles the whole panel with one tracked
 * tween.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public abstract class PoltGraphicPanel : UISinglePanel
{
    public GameObject Parent;
    public PoltGraphicItem Item;

    protected Tweener shakeTweener;
    public abstract void Draw(PoltGraphicArg poltGraphicArg);

    protected List<PoltGraphicItem> itemList = new List<PoltGraphicItem>();

    public override void Init()
    {
        base.Init();
        this.gameObject.SetActive(false);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            itemList[i].Recycle();
        }
    }

    public virtual void Shake(float duration, float strength, TweenCallback onComplete = null)
    {
        // Any running shake is stopped first, without its callback, so shakes do not stack.
        ShakeOff();
        //如果激活则摇晃（优化问题）
        if (this.gameObject.activeInHierarchy)
        {
            shakeTweener = this.transform.DOShakePosition(duration, strength, 30)
                .OnComplete(onComplete);
        }
        else
        {
            // When the panel is hidden no tween is made, but onComplete still runs, so callers'
            // sequences keep moving.
            onComplete?.Invoke();
        }
    }

    public void ShakeOff()
    {
        if (null != shakeTweener && shakeTweener.IsActive())
        {
            shakeTweener.Kill(false);
        }
    }

    protected PoltGraphicItem GetNullItem()
    {
        PoltGraphicItem itm = null;
        for (int i = 0, max = itemList.Count; i < max; i++)
        {
            if (itemList[i].IsNull)
            {
                itm = itemList[i];
                break;
            }
        }
        // The new clone joins the pool; nothing here removes items, so the pool only grows.
        if (itm == null)
        {
            itm = ToolUtils.AddChild<PoltGraphicItem>(Parent, this.Item.gameObject);
            itemList.Add(itm);
        }
        return itm;
    }
}
