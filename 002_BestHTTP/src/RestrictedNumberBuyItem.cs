/*
 * Shows one shop entry of a LimitedNumberUI group as either a free or a paid buy button. SetData
 * decides first-free with the same rule Invoke_Buy uses, then for paid entries shows a top-up
 * price tile or the first cost item, plus a shortfall tip for type-3 costs. A click hands the
 * entry back to the open LimitedNumberUI, which performs the purchase.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ������Ʒ
/// </summary>
public class RestrictedNumberBuyItem : UIItemBase<ShopConfig.shop>
{
    public Text TipText;
    public GameObject TipIcon;
    public GameObject NormalObj;
    public GameObject FreeObj;
    public TextMeshProUGUI BuyText;
    public KnapsackItem CostKnap;
    public KnaspackCouponItem KnaspackCouponItem;

    public override void SetData(ShopConfig.shop data)
    {
       
        base.SetData(data);

        // Same test as LimitedNumberUI.Invoke_Buy, so the button shown matches what a click does.
        bool isFirstFree = data.first_free > 0;
        int itemType = ShopHelper.GetItemType(data);

        if (itemType == 5)//�ж���ȯ��
        {
            isFirstFree = isFirstFree && Singleton<ProxyUser>.Instance.IsFirstUse(MSG.SyncCharMsg.FirstUseFun.BuyCardPackage);
        }

        NormalObj.gameObject.SetActive(!isFirstFree);
        FreeObj.gameObject.SetActive(isFirstFree);
        TipText.gameObject.SetActive(!isFirstFree);
        TipIcon.gameObject.SetActive(!isFirstFree);

        // In the paid state the cost, coupon and tip are hidden first, then exactly one price
        // display is switched back on.
        if (NormalObj.activeInHierarchy)
        {
            CostKnap.gameObject.SetActive(false);
            // The label shows the quantity from the entry's item model.
            BuyText.text = string.Format(TextUtil.BuyHowMany, ShopHelper.GetItemModel(data).Num);
            this.KnaspackCouponItem.gameObject.SetActive(false);
            if (TipText != null)
            {
                TipText.gameObject.SetActive(false);
                TipIcon.SetActive(false);
            }

            bool isTopUp = !string.IsNullOrEmpty(data.topup_id);
            if (isTopUp)
            {
                // A top-up entry shows the ProxyPay top-up data in the coupon tile. If none is
                // found, no price is shown.
                var topUpData = Singleton<ProxyPay>.Instance.GetTopup(data.topup_id);
                if (topUpData != null)
                {
                    this.KnaspackCouponItem.gameObject.SetActive(true);
                    this.KnaspackCouponItem.SetData(topUpData);
                }
            }
            else
            {
                var buyGoodNeedInfos = ShopHelper.GetBuyInfos(data);
                ItemModel currContainNum = buyGoodNeedInfos != null && buyGoodNeedInfos.Count > 0 ? buyGoodNeedInfos[0] : null;
                if (currContainNum != null)
                {
                    CostKnap.gameObject.SetActive(true);

                    CostKnap.SetData(currContainNum);
                    // Only a type-3 cost gets a tip, shown when CostCheck fails. The tip shows the
                    // shortfall: for example, cost 100 with 40 held shows 60.
                    if (currContainNum.Type == 3)//���ҹ�������Ͳ���
                    {
                        //��ʯ����
                        bool isEnoughToBuy = Singleton<ProxyItem>.Instance.CostCheck(currContainNum.Type, currContainNum.Num);
                        if (TipText != null)
                        {
                            TipText.gameObject.SetActive(!isEnoughToBuy);
                            if (TipText.gameObject.activeInHierarchy)
                            {
                                int remainNum = currContainNum.Num - Singleton<ProxyItem>.Instance.GetItemNum(currContainNum.Type);
                                TipText.text = string.Format(TextUtil.Shop_Cost_Ticket, remainNum);
                                TipIcon.SetActive(true);
                            }
                        }
                    }
                }
            }
        }


    }

    public void Invoke_Click()
    {
        // Does nothing unless LimitedNumberUI is the current UI.
        LimitedNumberUI UI = Singleton<UIManager>.Instance.GetCurUI(global::UIType.LimitedNumberUI) as LimitedNumberUI;
        if (UI != null)
        {
            UI.Invoke_Buy(this.Data);
        }
    }
}
