/*
 * Pooled UI image used for story sprites and a flashing overlay. SetData activates it, loads the
 * sprite named by the argument, fits pivot and native size, then places it. TweenTo, ScaleTo,
 * RotateTo and ColorTo animate it with linear DOTween tweens. Each kind of animation keeps its own
 * tweener, so a new call of that kind kills the running one without firing its callback, while
 * other kinds keep playing. Recycle stops the tweens on the image and transform, drops the sprite
 * and deactivates the object, which is what lets a panel's pool hand the item out again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NorlaLix;

public class PoltGraphicItem : UIItemBase<PoltGraphicArg>, IComparable<PoltGraphicItem>
{
    public Image image;

    private Tweener posTweener;
    private Tweener scaleTweener;
    private Tweener rotateTweener;
    private Tweener colorTweener;
    /// <summary>
    /// 激活状态
    /// </summary>
    public bool IsNull { get { return !gameObject.activeInHierarchy; } }

    /// <summary>
    /// Copied from the argument in SetData; CompareTo sorts lower values first.
    /// </summary>
    public int SortVal { get; protected set; }

    public override void SetData(PoltGraphicArg data)
    {
        base.SetData(data);
        if (!this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }

        SortVal = data.SortVal;

        this.name = $"{data.FileName}_{data.Name}";

        // Pivot and native size are set before ConvertPos below, because the position math reads
        // both the pivot and the rect size. With a null sprite, the existing pivot and rect size
        // are used.
        this.image.sprite = UIPathDefines.GetSpriteByPath(data.FileName);
        if (this.image.sprite != null)
        {
            Vector2 pivot = ToolUtils.GetPivot(this.image.sprite); //获取枢纽点
            this.image.rectTransform.pivot = pivot;
            this.image.SetNativeSize();
        }
        SetColor(data.GraphicColor);
        this.image.rectTransform.localScale = data.Scale;
        this.image.rectTransform.localEulerAngles = Vector3.zero;
        this.image.rectTransform.anchoredPosition3D = ConvertPos(data.Pos, data.Scale, image.rectTransform.pivot);
    }

    public void FadeIn(Color color, float time, TweenCallback onComplete)
    {
        // FadeIn's tween is not stored in colorTweener, so ColorTo and Twinkle cannot kill it;
        // only Recycle's DOKill on the image does.
        image.DOColor(color, time).SetEase(Ease.Linear).OnComplete(onComplete);
    }

    public void FadeOut(float time, TweenCallback onComplete)
    {
        image.DOColor(Color.clear, time).SetEase(Ease.Linear).OnComplete(() =>
        {
            // Recycle runs before the callback, so by the time onComplete runs the item is already
            // inactive and counts as free in the pool.
            Recycle();
            onComplete?.Invoke();
        });
    }

    public void TweenTo(Vector2 pos, Vector3 scale, float time, TweenCallback onComplete)
    {
        // The scale argument only feeds the position conversion; no scale tween is started here.
        Vector3 p = ConvertPos(new Vector3(pos.x, pos.y, 0), scale, image.rectTransform.pivot);

        if (posTweener != null && posTweener.IsActive())
        {
            posTweener.Kill(false);
        }

        posTweener = this.transform.DOLocalMove(p, time)
            .SetEase(Ease.Linear).OnComplete(onComplete);
    }

    public void ScaleTo(Vector2 scale, float time, TweenCallback onComplete)
    {
        Vector3 s = new Vector3(scale.x, scale.y, 1);

        // When the transform is already at the target scale, no tween is made and the callback
        // fires at once, so a caller waiting on it still advances.
        if (this.transform.localScale != s)
        {
            if (null != scaleTweener && scaleTweener.IsActive())
            {
                scaleTweener.Kill(false);
            }
            scaleTweener = this.transform.DOScale(s, time).SetEase(Ease.Linear).OnComplete(onComplete);
        }
        else
        {
            onComplete?.Invoke();
        }
    }

    public void RotateTo(Vector3 angle, float time, TweenCallback onComplete)
    {
        if (null != rotateTweener && rotateTweener.IsActive())
        {
            rotateTweener.Kill(false);
        }

        // X and Y snap to the target immediately; only Z is animated.
        this.transform.localEulerAngles = new Vector3(angle.x, angle.y, this.transform.localEulerAngles.z);

        angle = new Vector3(0f, 0f, angle.z);
        // LocalAxisAdd adds angle.z to the current rotation instead of setting it, so a current Z
        // of 10 and angle.z of 90 end at 100.
        rotateTweener = this.transform.DOLocalRotate(angle, time, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(onComplete);
    }

    public void ColorTo(Color color, float time, TweenCallback onComplete)
    {
        if (image.color != color)
        {
            if (null != colorTweener && colorTweener.IsActive())
            {
                colorTweener.Kill(false);
            }

            colorTweener = image.DOColor(color, time).SetEase(Ease.Linear).OnComplete(onComplete);
        }
        else
        {
            onComplete?.Invoke();
        }
    }
    /// <summary>
    /// 闪烁
    /// </summary>
    /// <param name="color"></param>
    /// <param name="time"></param>
    /// <param name="loopCount"></param>
    public void Twinkle(Color color, float time, int loopCount, TweenCallback onComplete)
    {
        if (colorTweener != null && colorTweener.IsActive())
        {
            colorTweener.Kill(false);
        }

        // The item starts at the given color and fades to clear on each loop. LoopType.Restart
        // jumps back to full color, so with loopCount 3 it flashes three times and onComplete
        // fires after the last.
        SetColor(color);

        colorTweener = image.DOColor(Color.clear, time).SetEase(Ease.Linear).SetLoops(loopCount, LoopType.Restart).OnComplete(onComplete);
    }

    public void SetColor(Color color)
    {
        // Activating here means any color change, Twinkle included, makes a recycled item visible
        // again.
        if (false == this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(true);
        }
        image.color = color;
    }

    private Vector3 ConvertPos(Vector3 source, Vector3 scale, Vector2 pivot)
    {
        // Worked example: source (640,360), pivot (0.5,0.5), a 100x100 rect and scale 1 give x = 0
        // + 50 = 50 and y = -(0 + 50) = -50. Y is negated, so larger source y moves the item down.
        float x = source.x - 640 + pivot.x * image.rectTransform.rect.width * scale.x;
        float y = -(source.y - 360 + (1 - pivot.y) * image.rectTransform.rect.height * scale.y);

        return new Vector3(x, y, 0);
    }

    public void Recycle()
    {
        image.DOKill();
        image.sprite = null;
        transform.DOKill();
        this.gameObject.SetActive(false);
    }

    public int CompareTo(PoltGraphicItem item)
    {
        return SortVal.CompareTo(item.SortVal);
    }
}
