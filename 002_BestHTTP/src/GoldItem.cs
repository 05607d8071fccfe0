/*
 * Gold reward row. It hides by setting alpha to 0, writes the label, "+" and the amount, then
 * fades in over one second after 0.15 s. When no CanvasGroup is assigned, it uses the one on the
 * same object.
 */
using DG.Tweening;
using MSG;
using UnityEngine;
using UnityEngine.UI;

public class GoldItem : UIItemBase<msg_BattleEndRes>
{
    public Text GoldTxt;
    public CanvasGroup canvasGroup;

    protected override void OnLoad()
    {
        base.OnLoad();
        if (canvasGroup == null)
        {
            canvasGroup = transform.GetComponent<CanvasGroup>();
        }
    }

    public override void SetData(msg_BattleEndRes data)
    {
        base.SetData(data);
        canvasGroup.alpha = 0;
        GoldTxt.text = TextUtil.Award_Gold + "+" + data.award_gold;
        canvasGroup.DOFade(1, 1).SetDelay(0.15f);
    }
    
}
