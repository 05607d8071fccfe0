/*
 * Shows the player's promotion binding and count, and lists every PromotionConfig entry in a
 * scroll view. UpdateUI runs again whenever an UPDATE_PROMOTION message arrives, so the
 * AddListener and ReleaseListener calls must stay paired. The two Invoke methods decide whether to
 * open RecommondUI or RecommondPlayerUI by comparing the player's level with two parameter
 * entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class RecommendPanel : UISinglePanel
{
    public Text bindId;
    public Text count;
    public DynamicInfinityScrollView reList;
    public Button btn;

    public override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener(MSG_PROMOTION.UPDATE_PROMOTION.ToString(), UpdateUI);
    }

    public override void ReleaseListener()
    {
        base.ReleaseListener();
        Messenger.RemoveListener(MSG_PROMOTION.UPDATE_PROMOTION.ToString(), UpdateUI);
    }

    public override void Init()
    {
        base.Init();
        UpdateUI();
    }

    public override void OnLoad()
    {
        base.OnLoad();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
        
        // The full config set is pushed to the scroll view on each refresh, and each row reads
        // PromotionData itself in SetData.
        List<PromotionConfig.promotion> datas = PromotionConfig.GetDict().Values.ToList<PromotionConfig.promotion>();
        reList.SetDataProvider(datas); 
        reList.ResetUI();
        // A promotion_id of 0 means nothing is bound. Once an id is bound, the button is grayed
        // and disabled, and nothing in this panel enables it again.
        if (Singleton<ProxyExpedition>.Instance.PromotionData.promotion_id == 0)
        {
            bindId.text = TextUtil.RecommondUnBind;
        }
        else
        {
            bindId.text = Singleton<ProxyExpedition>.Instance.PromotionData.promotion_id.ToString();
            ToolUtils.SetColor(btn.gameObject, ToolUtils.UIGrayColor, true);
            btn.enabled = false;
        }
        count.text = Singleton<ProxyExpedition>.Instance.PromotionData.Promotion_num.ToString();
    }

    public void Invoke_BindID()
    {
        // RecommondUI opens only when the level does not exceed parameter 7001's value.
        // RecommondPlayerUI below needs a level of at least parameter 7002's value.
        if (Singleton<ProxyUser>.Instance.SyncCharMsg.level > ParameterConfig.FindparameterById(7001).value)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.RecommondBindLevel, ParameterConfig.FindparameterById(7001).value));
            return;
        }
        Singleton<UIManager>.Instance.OpenUI(UIType.RecommondUI);
    }

    public void Invoke_BindClick()
    {
        if (Singleton<ProxyUser>.Instance.SyncCharMsg.level < ParameterConfig.FindparameterById(7002).value)
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, string.Format(TextUtil.RecommondLevel, ParameterConfig.FindparameterById(7002).value));
            return;
        }
        Singleton<UIManager>.Instance.OpenUI(UIType.RecommondPlayerUI);
    }

}
