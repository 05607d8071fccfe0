/*
 * Single story text block that keeps appending. Each SetData finishes the running typing, sets
 * alignment from the direction, joins the new content onto the text already shown, passes the
 * result through StringUtil.ReplaceSpace, and types only the new part. Recycle kills the tween and
 * empties the text, so the next SetData starts fresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PoltTextItem : UIItemBase<PoltTextArg>
{
    public Text Content;

    private Tweener textTweener;

    public override void SetData(PoltTextArg data)
    {
        base.SetData(data);

        //当前动画未完成，调用complete
        if (null != textTweener && textTweener.IsPlaying())
        {
            // Complete fills Content.text with the whole previous string, which the append below
            // builds on.
            textTweener.Complete();
        }

        if (data.Dir == PoltUtil.PoltDir.Left)
        {
            Content.alignment = TextAnchor.UpperLeft;
        }
        else if (data.Dir == PoltUtil.PoltDir.Center)
        {
            Content.alignment = TextAnchor.UpperCenter;
        }
        else
        {
            // Any direction other than Left or Center aligns right.
            Content.alignment = TextAnchor.UpperRight;
        }

        string content = string.Empty;
        if (string.IsNullOrEmpty(Content.text))
        {
            content = data.Content;
        }
        else
        {
            content = Content.text + data.Content;
        }

        if (!string.IsNullOrEmpty(content))
        {
            content = StringUtil.ReplaceSpace(content);
        }

        float curTime = data.Time / data.Content.Length;
        // The time per character comes from the new content. Multiplying it by the current text
        // length gives the time Goto skips, so the text already shown appears at once.
        float totalTime = curTime * Content.text.Length;

        textTweener = Content.DOText(content, totalTime + data.Time).SetEase(Ease.Linear);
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
