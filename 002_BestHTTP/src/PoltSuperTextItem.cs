/*
 * Positioned text line that types its content out with a linear DOTween text tween. SetData moves
 * the line, finishes any typing still running, then starts a new tween; Recycle kills the tween
 * and clears the text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PoltSuperTextItem : UIItemBase<PoltSuperTextArg>
{
    public Text Content;

    private Tweener textTweener;

    public override void SetData(PoltSuperTextArg data)
    {
        base.SetData(data);

        //当前动画未完成，调用complete
        if (null != textTweener && textTweener.IsPlaying())
        {
            textTweener.Complete();
        }

        Content.rectTransform.anchoredPosition = data.Pos;

        // The time per character comes from the new content, and Goto skips the time for text
        // already shown. Example: Time 2 over 4 characters gives 0.5 per character, and 6 existing
        // characters give a 3 second jump into a 5 second tween.
        float curTime = data.Time / data.Content.Length;
        float totalTime = curTime * Content.text.Length;

        textTweener = Content.DOText(data.Content, totalTime + data.Time).SetEase(Ease.Linear);
        textTweener.Goto(totalTime);
    }

    public void Recycle()
    {
        if (null != textTweener && textTweener.IsActive())
        {
            textTweener.Kill(false);
        }
        Content.text = string.Empty;
    }
}
