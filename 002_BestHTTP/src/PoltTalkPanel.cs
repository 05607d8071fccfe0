/*
 * Dialogue panel that shows one talk box at a time, chosen by direction, and types the line into
 * Content. Draw finishes any typing still running, stores onNext, and starts a new text tween
 * whose onComplete is the caller's callback. Invoke_Next, reached from the next button, first
 * skips to the end of the typing, and only a later press disables the button and calls onNext.
 * ClosePanel hides the boxes, disables the button and kills the tween without its callback.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PoltTalkPanel : UISinglePanel
{
    /// <summary>
    /// 下一步按钮
    /// </summary>
    public Graphic NextBtn;

    public PoltTalkBox TalkBoxLeft;
    public PoltTalkBox TalkBoxCenter;
    public PoltTalkBox TalkBoxRight;

    /// <summary>
    /// Replaced on each Draw, so only the latest line's onNext can run.
    /// </summary>
    private TweenCallback nextCallBack;

    public Text Content;

    private Tweener textTweener;

    public override void OnLoad()
    {
        base.OnLoad();
        HidePoltTalkBox();
        Content.text = string.Empty;
    }

    public override void Init()
    {
        base.Init();
        this.gameObject.SetActive(false);
    }

    public override void ClosePanel(bool forceInit = true)
    {
        base.ClosePanel(forceInit);
        HidePoltTalkBox();

        SetNextTouch(false);

        if (null != textTweener && textTweener.IsActive())
        {
            textTweener.Kill(false);
            Content.text = string.Empty;
        }
    }

    public void Draw(PoltTalkArg arg, TweenCallback onComplete, TweenCallback onNext)
    {
        //当前动画未完成，调用complete
        if (null != textTweener && textTweener.IsPlaying())
        {
            // Complete runs the previous line's onComplete before the new line replaces it.
            textTweener.Complete();
        }

        nextCallBack = onNext;

        // All boxes are hidden first so that only the box for arg.Dir stays visible.
        HidePoltTalkBox();

        PoltTalkBox poltTalkBox = GetTalkBox(arg.Dir);
        if (!poltTalkBox.gameObject.activeInHierarchy)
        {
            poltTalkBox.gameObject.SetActive(true);
        }

        poltTalkBox.Set(arg.Title);

        SetNextTouch(true);

        string noteContent = string.Empty;
        if (arg.Append)
        {
            // Append keeps the current text, so the tween starts from a non-empty Content and only
            // the new part is typed.
            noteContent = Content.text + arg.Content;
        }
        else
        {
            Content.text = string.Empty;
            noteContent = arg.Content;
        }

        // Example: Content "Hello" appended with "abc" over 1.5 seconds gives 0.5 per character
        // and a totalTime of 2.5. The tween runs 4 seconds over 8 characters, and Goto(2.5) leaves
        // the first 5 shown. Without Append the text was cleared above, so totalTime is 0.
        float curTime = arg.Time / arg.Content.Length;
        float totalTime = curTime * Content.text.Length;

        textTweener = Content.DOText(noteContent, totalTime + arg.Time)
            .SetEase(Ease.Linear).OnComplete(onComplete);

        textTweener.Goto(totalTime);
    }

    private void SetNextTouch(bool state)
    {
        NextBtn.raycastTarget = state;
    }

    private void HidePoltTalkBox()
    {
        TalkBoxLeft.gameObject.SetActive(false);
        TalkBoxCenter.gameObject.SetActive(false);
        TalkBoxRight.gameObject.SetActive(false);
    }

    private PoltTalkBox GetTalkBox(PoltUtil.PoltDir dir)
    {
        PoltTalkBox talkBox = null;
        if (dir == PoltUtil.PoltDir.Left)
        {
            talkBox = TalkBoxLeft;
        }
        else if (dir == PoltUtil.PoltDir.Center)
        {
            talkBox = TalkBoxCenter;
        }
        else
        {
            // Any direction other than Left or Center falls back to the right box.
            talkBox = TalkBoxRight;
        }

        return talkBox;
    }

    public void Invoke_Next()
    {
        //当前动画正在调用，则快进到结尾
        if (null != textTweener && textTweener.IsPlaying())
        {
            textTweener.Complete();
        }
        else
        {
            SetNextTouch(false);
            nextCallBack?.Invoke();
        }
    }
}
