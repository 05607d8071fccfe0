/*
 * Fills one purchase entry of a quantity-choice shop screen from a shop config row and forwards
 * clicks to that screen. SetData first chooses between the free layout and the paid layout. Only
 * the paid layout shows a price. That price comes either from a top-up entry found by product id
 * or from the first cost item the shop helper returns. A click hands the stored row to the open
 * ChoicesNumberUI, which does the buying.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChoicesNumberBuyItem : UIItemBase<ShopConfig.shop>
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
        bool IsFree = data.first_free > 0; //是否为首次购买 如果为首次购买隐藏Normalui显示
        int type = ShopHelper.GetItemType(data);
        // For item type 5 the free layout also requires the card-package purchase to still count
        // as a first use; other types rely on first_free alone.
        if (type == 5) IsFree = IsFree && Singleton<ProxyUser>.Instance.IsFirstUse(MSG.SyncCharMsg.FirstUseFun.BuyCardPackage);
        NormalObj.gameObject.SetActive(!IsFree);
        FreeObj.gameObject.SetActive(IsFree);
        TipText.gameObject.SetActive(!IsFree);
        TipIcon.gameObject.SetActive(!IsFree);
        // This is checked after the toggles above, so the branch runs only when the paid layout
        // was just enabled and this item's parents are active too.
        if (NormalObj.activeInHierarchy)
        {
            CostKnap.gameObject.SetActive(false);
            BuyText.text = string.Format(TextUtil.BuyHowMany, ShopHelper.GetItemModel(data).Num);
            KnaspackCouponItem.gameObject.SetActive(false);
            if (TipText != null)
            {
                TipText.gameObject.SetActive(false);
                TipIcon.SetActive(false);
            }
            var mHasTopupId = !string.IsNullOrEmpty(data.topup_id);
            if (mHasTopupId)
            {
                TopupConfig.topup curtopup = null;
                var dict = TopupConfig.GetDict();
                // Linear search over all top-up entries for the one whose product_id equals the
                // row's topup_id. If none matches, no price is shown.
                foreach (var item in dict.Values)
                {
                    if (item.product_id == data.topup_id)
                    {
                        curtopup = item;
                        break;
                    }
                }
                if (curtopup != null)
                {
                    KnaspackCouponItem.gameObject.SetActive(true);
                    KnaspackCouponItem.SetData(curtopup);
                }
            }
            else
            {
                var mCommos = ShopHelper.GetBuyInfos(data);
                ItemModel item = (mCommos != null && mCommos.Count > 0) ? mCommos[0] : null;
                if (item != null)
                {
                    CostKnap.gameObject.SetActive(true);
                    CostKnap.SetData(item);
                    if (item.Type == 3)
                    {
                        bool enough = Singleton<ProxyItem>.Instance.CostCheck(item.Type, item.Num);
                        if (TipText != null)
                        {
                            TipText.gameObject.SetActive(!enough);
                            if (TipText.gameObject.activeInHierarchy)
                            {
                                // Shortfall shown to the player: a cost of 50 where GetItemNum
                                // returns 30 gives 20.
                                int limit = ((item.Num - Singleton<ProxyItem>.Instance.GetItemNum(item.Type)));
                                TipText.text = string.Format(TextUtil.Shop_Cost_Ticket, limit);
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
        // Nothing happens unless the UI open under ChoicesNumberUI is of that class.
        var mCurUI = Singleton<UIManager>.Instance.GetCurUI(UIType.ChoicesNumberUI) as ChoicesNumberUI;
        if (mCurUI != null)
        {
            mCurUI.Invoke_Buy(Data);
        }

    }
}
