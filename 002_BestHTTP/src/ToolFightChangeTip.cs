/*
 * Shows a brief tip for a change in fight power. SetScore writes the signed difference into
 * scoreChange. ShowFight tweens DescriptTxt from the old value to the new one over 0.5 s, coloured
 * red on a drop and green otherwise. AutoHid runs the callback and closes the tip 1.5 s later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 小提示
/// </summary>
public class ToolFightChangeTip : TooltipBase
{
    /// <summary>
    /// 动画组件
    /// </summary>
    public Animation Animation;

    /// <summary>
    /// 战力变化数值
    /// </summary>
    public Text scoreChange;

    private int _old;
    private int _score;

    public override void OnLoad()
    {
        base.OnLoad();

        _tooltipType = TooltipType.SmallTip;
    }

    public override void Init()
    {
        base.Init();

    }

    public void SetScore(int oldScore, int newScore)
    {
        _score = newScore;
        _old = oldScore;
        int curScore = newScore - oldScore;
        // A gain of 20 shows "+20", a loss of 10 shows "-10" from the integer's own sign, and no
        // change shows "0".
        this.scoreChange.text = curScore > 0 ? "+" + curScore : string.Empty + curScore;
    }

    public void AutoHid()
    {
        if (OKCallback != null)
        {
            OKCallback();
        }

        Invoke("Hide", 1.5f);
    }

    public void Hide()
    {
        ClosePanel();
    }

    public void ShowFight()
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(DOTween.To(value =>
        {
            // The tweened float is floored, so the shown number moves in whole steps from _old
            // toward _score.
            float valuex = Mathf.Floor(value);
            if (_score < _old)
            {
                DescriptTxt.text = "<color=#FF0000>" + valuex + "</color>";
            }
            else
            {
                DescriptTxt.text = "<color=#00FF00>" + valuex + "</color>";
            }
        }, _old, _score, 0.5f));
    }
    public override void OpenPanel(bool forceInit = true)
    {
        base.OpenPanel(forceInit);
        //停止自动隐藏事件 
        CancelInvoke("Hide");
        
        // The count-up tween only runs when an Animation is assigned.
        if (Animation != null)
        {
            Animation.Stop();
            Animation.Play();
            ShowFight();
        }
    }
}
