/*
 * Renders one promotion reward row from a PromotionConfig.promotion entry and the shared
 * ProxyExpedition.PromotionData. SetData sets the description, then picks one of three
 * combinations of logo and award objects. Invoke_Award sends a MSG_PROMOTION_REWARD request
 * carrying this row's id. Invoke_Check builds the reward list for the RewardDetailUI popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class RecommendItem : UIItemBase<PromotionConfig.promotion>
{

    public GameObject logo1;
    public GameObject logo2;
    public GameObject award1;
    public GameObject award2;
    public GameObject award3;
    public Text des;
    protected override void OnLoad()
    {
        base.OnLoad();
    }

    public override void SetData(PromotionConfig.promotion data)
    {
        base.SetData(data);
        des.text = LanguageConfig.Get("PromotionConfig_name_" + data.id);
        // Without promotion data only the description is updated, and the logo and award objects
        // keep whatever state they already had.
        if (Singleton<ProxyExpedition>.Instance.PromotionData == null)
        {
            return;
        }
         //是否已经领取
        int num = Singleton<ProxyExpedition>.Instance.PromotionData.reward_state & (1 << data.id);
        if (num != 0)
        {
            logo1.SetActive(true);
            logo2.SetActive(false);
            award1.SetActive(true);
            award2.SetActive(false);
            award3.SetActive(false);
        }
        else
        {
            int res = 0;
            // Id 0 depends only on whether a promotion id is bound: res is 3 if bound and -1 if
            // not. Other ids use Promotion_num minus the row's player_num, so 3 - 5 = -2 shows
            // award3 and 5 - 5 = 0 shows award2.
            if (data.id == 0)
            {
                if (Singleton<ProxyExpedition>.Instance.PromotionData.promotion_id > 0)
                {
                    res = 3;
                }
                else
                {
                    res = -1;
                }
            }
            else
            {
                res = Singleton<ProxyExpedition>.Instance.PromotionData.Promotion_num - data.player_num;
            }

            if (res < 0)
            {
                logo1.SetActive(false);
                logo2.SetActive(true);
                award1.SetActive(false);
                award2.SetActive(false);
                award3.SetActive(true);
            }
            else
            {
                logo1.SetActive(false);
                logo2.SetActive(true);
                award1.SetActive(false);
                award2.SetActive(true);
                award3.SetActive(false);
            }

        }
    }

    public void Invoke_Award()
    {
        if (_data != null)
        {
            MSG.msg_IntValue msg = new MSG.msg_IntValue();
            msg._value = _data.id;
            Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_PROMOTION_REWARD, msg, GameSocketType.GameServer);
        }       
    }

    public void Invoke_Check()
    {
        List<ItemModel> itemList = GetAwardShow();
        RewardDetailUI.Create(itemList, TextUtil.RewardDetail, string.Empty);
    }

    public List<ItemModel> GetAwardShow()
    {
        List<ItemModel> itemList = new List<ItemModel>();
        // An empty string skips its section. Each award_item group must hold at least two
        // integers, which are passed to ItemModel in order.
        if (_data.award_money != string.Empty)
        {
            itemList.Add(ItemHelper.ConvertToItemModel(_data.award_money));
        }
        if (_data.award_item != string.Empty)
        {
            List<List<int>> itemListData = ToolUtils.GetSplitStringToInt(_data.award_item);
            for (int i = 0; i < itemListData.Count; i++)
            {
                List<int> item = itemListData[i];
                ItemModel itemTip = new ItemModel(item[0], item[1]);
                itemList.Add(itemTip);
            }
        }
        return itemList;
    }
}
