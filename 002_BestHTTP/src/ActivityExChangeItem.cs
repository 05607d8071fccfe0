/*
 * Renders one exchange offer in a scroll list: the cost item with owned and required counts, the
 * award item, an optional purchase-limit label, and whether the exchange button or the disabled
 * button is visible. SetData works out availability from the cost string and the shop purchase
 * record. Invoke_Exhange rechecks the limit and builds a confirmation text; on OK, SendExchange
 * posts the activity id and offer id to the game socket.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ActivityExchangeItem : UIItemBase<ExchangeItemData>
{

    public Text need_Count;
    public Text exchange_limit;
    public Button _unexhcange;
    public Button exchange;
    public TMPro.TextMeshProUGUI exhcangeTxt;
    public TMPro.TextMeshProUGUI _unexhcangeTxt;
    public GameObject ItemParent;
    public KnapsackItem knapItems;
    public KnapsackItem knapItem_Award;
    /// <summary>
    /// Holds the times this offer was already bought, taken from the shop record in SetData and
    /// reused by Invoke_Exhange; it is reset to 0 on every SetData.
    /// </summary>
    int limitCount = 0;
    private List<ItemModel> _awardList;

    protected override void OnLoad()
    {
        base.OnLoad();
    }

    public override void SetData(ExchangeItemData data)
    {
        base.SetData(data);
        limitCount = 0;

        // The cost string is split on '~' into item id and required count; with 3 owned of a
        // required 5 the text shows a red 3/5 and only the disabled button shows, while 5 or more
        // turns it white and enables exchange.
        string[] need = _data.exchangedata.exchange_need.Split(new string[1] { "~" }, System.StringSplitOptions.RemoveEmptyEntries);
        bool isCanGet = false;
        if (need.Length > 1)
        {
            int numCount = Singleton<ProxyItem>.Instance.GetItemNum(int.Parse(need[0]));
            need_Count.text = "<color='red'>" + string.Format("{0}", numCount) + "</color>" + "/" + int.Parse(need[1]);
            if (numCount >= int.Parse(need[1]))
            {
                need_Count.text = "<color='white'>" + string.Format("{0}", numCount) + "</color>" + "/" + int.Parse(need[1]);
                isCanGet = true;
            }
        }
        if (_unexhcange)
        {
            _unexhcange.gameObject.SetActive(!isCanGet);
        }

        if (exchange)
        {
            exchange.gameObject.SetActive(isCanGet);
         
        }
        // An exchange_num of -1 hides the limit label; the counter is filled only when
        // exchange_num is positive, and reaching it forces the disabled button back on even when
        // enough items are held.
        exchange_limit.gameObject.SetActive(!(_data.exchangedata.exchange_num == -1));
        if (exchange_limit && _data.exchangedata.exchange_num > 0)
        {
            MSG.msg_ShopingRecord shopData = Singleton<ProxyShop>.Instance.GetShopingRecordById(data.exchangedata.id);
            if (shopData != null)
            {
                limitCount = (int)shopData.total_num;
            }
            if (limitCount >= _data.exchangedata.exchange_num)
            {
                if (_unexhcange)
                {
                    _unexhcange.gameObject.SetActive(true);
                }
                if (exchange)
                {
                    exchange.gameObject.SetActive(false);
                }
            }
            exchange_limit.text = string.Format(TextUtil.ExchangeLimit, limitCount, _data.exchangedata.exchange_num);
        }
        
        if (ItemParent != null)
        {
            // When ItemParent is set, the cost slot is resolved again from its children, replacing
            // any slot assigned in the inspector.
            knapItems = ItemParent.GetComponentInChildren<KnapsackItem>();
        }

        var itemModel = ItemHelper.ConvertToItemModel(_data.exchangedata.exchange_need);
        knapItems.SetData(itemModel);
        knapItems.SetNumActive(false);


        itemModel = ItemHelper.ConvertToItemModel(_data.exchangedata.award_item);
        knapItem_Award.SetData(itemModel);
    }

    

    public void Invoke_Exhange()
    {
        if (_data == null)
        {
            return;
        }

        //购买次数上限
        if (limitCount >= _data.exchangedata.exchange_num && _data.exchangedata.exchange_num >= 0)
        {
            // Negative limits skip this guard; a limit of 0 always stops here because limitCount
            // is never below 0.
            return;
        }



        string[] need = _data.exchangedata.exchange_need.Split(new string[1] { "~" },System.StringSplitOptions.RemoveEmptyEntries);

        ItemModel need_models = ItemHelper.ConvertToItemModel(_data.exchangedata.exchange_need);

        string[] reward = _data.exchangedata.award_item.Split(new string[1] { "~" }, System.StringSplitOptions.RemoveEmptyEntries);
        ItemModel reward_models = ItemHelper.ConvertToItemModel(_data.exchangedata.award_item);

        // The second '~' field of each string is used as the count, so both the cost and award
        // strings need at least two fields.
        string desc = string.Format(TextUtil.ExchangeDes, need[1], need_models.Config.name, reward[1], reward_models.Config.name);

        TooltipUI.Instance.OpenOKCancelTooltip(desc, TextUtil.OK, TextUtil.Cancel, SendExchange, null);
    }


    private void SendExchange()
    {
        MSG.msg_IntValues data = new MSG.msg_IntValues();
        // The payload order is the activity id, then the exchange offer id.
        data._value.Add((int)_data.activitydata.activity_id);
        data._value.Add(_data.exchangedata.id);
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_ACT_EXCHANGE_REQ, data);
    }
}
