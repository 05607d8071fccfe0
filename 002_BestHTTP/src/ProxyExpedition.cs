//
// 探险模块
//

using System;
using System.Collections.Generic;
using UnityEngine;

using MSG;
                
public class ProxyExpedition : Singleton<ProxyExpedition>, IProxy
{
    //同步探险牌组
    private SyncExpeditionMsg _exData;
    /// <summary>
    /// Opponent entries from the latest sync; GetCurOppo reads the last one.
    /// </summary>
    private List<PlayerVSData> _recommendlist = new List<PlayerVSData>();
    /// <summary>
    /// Card uids of the expedition deck. They come from the sync message or from the select-card
    /// reply, and GetCardList turns them into Card objects.
    /// </summary>
    private List<int> _cardList = new List<int>();
    /// <summary>
    /// Cache of the cards last picked by GetCardRelick. It is cleared whenever the deck changes or
    /// the run is given up, so the next call picks again.
    /// </summary>
    private List<Card> _relickcardList = new List<Card>();
    /// <summary>
    /// Level passed to GetFight when MemberSort ranks cards. It is set by GetCardRelick and keeps
    /// its last value between calls.
    /// </summary>
    private int maxLv;
    public msg_PromotionData PromotionData;

    public SyncExpeditionMsg getExData
    {
        get { return _exData; }        
    }

    public List<PlayerVSData> getCommmendlist
    {
        get { return _recommendlist; }
    }

    /// <summary>
    /// Registers the message handlers. Remove undoes this, so the two must stay paired or handlers
    /// would fire twice or after teardown.
    /// </summary>
    public override void Init()
    {
        base.Init();
        AddListener();
    }

    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    /// <summary>
    /// Every type added here must also be removed in ReleaseListener with the same handler.
    /// </summary>
    public void AddListener()
    {
                              
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_SYNC_EXPEDITION_DATA, MSG_SYNC_EXPEDITION_DATA);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_EXPEDITION_ERROR, MSG_EXPEDITION_ERROR);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_EXPEDITION_SELECT_CARD_RES, MSG_EXPEDITION_SELECT_CARD_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_GET_EXPEDITION_AWARD_RES, MSG_GET_EXPEDITION_AWARD_RES);
        MessageCenter.Instance().addObsever(MSG_TYPE.MSG_PROMOTION_RES, MSG_PROMOTION_RES);
		MessageCenter.Instance().addObsever(MSG_TYPE.MSG_BINDING_CODE, MSG_BINDING_CODE);
    }

    public void ReleaseListener()
    {
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_SYNC_EXPEDITION_DATA, MSG_SYNC_EXPEDITION_DATA);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_EXPEDITION_ERROR, MSG_EXPEDITION_ERROR);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_EXPEDITION_SELECT_CARD_RES, MSG_EXPEDITION_SELECT_CARD_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_GET_EXPEDITION_AWARD_RES, MSG_GET_EXPEDITION_AWARD_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_PROMOTION_RES, MSG_PROMOTION_RES);
        MessageCenter.Instance().removeObserver(MSG_TYPE.MSG_BINDING_CODE, MSG_BINDING_CODE);
    }

    //同步探险牌组
    void MSG_EXPEDITION_SELECT_CARD_RES(byte[] _data)
    {
        msg_IntValues msg = GameSocketManager.ProtoBuf_Deserialize<msg_IntValues>(_data);

        if (msg != null)
        {
            _cardList = msg._value;
            _relickcardList.Clear();
            Messenger.Broadcast(MSG_EXPEDITION.UPDATE_CARD.ToString());                                                          
        }
    }

    void MSG_GET_EXPEDITION_AWARD_RES( byte[] _data)
    {
        UseItemResMsg msg = GameSocketManager.ProtoBuf_Deserialize<UseItemResMsg>(_data);
        // The reply is passed on without a null check; AwardManager handles whatever the
        // deserializer returned.
        Singleton<AwardManager>.Instance.Reward(msg);
               
    }

    void MSG_SYNC_EXPEDITION_DATA (byte[] _data)
    {
        SyncExpeditionMsg msg = GameSocketManager.ProtoBuf_Deserialize<SyncExpeditionMsg>(_data);

        if (msg != null)
        {
            // The incoming message is kept as-is. cur_cards is copied into a fresh int list, but
            // sides is shared by reference with the message.
            _exData = msg;
            _cardList = new List<int>();
            for(int i =0;i<msg.cur_cards.Count;i++)
            {
                _cardList.Add((int)msg.cur_cards[i]);
            }
            _recommendlist = msg.sides;
                   
        }
        // The update is broadcast even when deserialization returned null, so listeners should not
        // assume _exData changed.
        Messenger.Broadcast(MSG_EXPEDITION.UPDATE_DATA.ToString());
    }
    
    void MSG_EXPEDITION_ERROR(byte[] _data)
    {
        NotifyErrorMsg msg = GameSocketManager.ProtoBuf_Deserialize<NotifyErrorMsg>(_data);

        if (msg != null)
        {
            SHOW_TEAM_ERROR_CODE(msg.err_code);
        }
    }

    /// <summary>
    /// Error codes 1 to 4 each show one small tooltip. Any other code is ignored silently.
    /// </summary>
    private void SHOW_TEAM_ERROR_CODE(int type)
    {
        switch (type)
        {
            case 1:
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ExpeditionCardLevel, null);
                break;
            case 2:
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ExpeditionCardUse, null);
                break;
            case 3:
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ExpeditionNoReset, null);
                break;
            case 4:
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ExpeditionAwardReceive, null);
                break;
        }
    }

    //探险选择卡组
    public void EXPEDITION_SELECT_CARD(uint id)
    {
        MSG.msg_IntValue msg = new MSG.msg_IntValue();
        msg._value = (int)id;
        // The uint id is cast to int to fit msg_IntValue.
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EXPEDITION_SELECT_CARD_REQ, msg, GameSocketType.GameServer);
    }

    //开始探险
    public void START_EXPEDITION_REQ(int id)
    {
        MSG.msg_IntValue msg = new MSG.msg_IntValue();
        msg._value = id;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_START_EXPEDITION_REQ, msg, GameSocketType.GameServer);
    }

    //探险请求
    public void ExpeditionReq()
    {
        // The request reuses the sync message type. The reply arrives through
        // MSG_SYNC_EXPEDITION_DATA.
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_SYNC_EXPEDITION_DATA, new MSG.EmptyMsg(), GameSocketType.GameServer);
    }
     
    //GET EXPEDITION CARD LIST
    public List<Card> GetCardList()
    {
        List<Card> cardlist = new List<Card>();
        // Needs a prior sync, since _exData is dereferenced here. State 0 falls back to the
        // player's default card group. Any other state resolves the expedition deck uids one by
        // one.
        if (_exData._state == 0)
        {
            cardlist = Singleton<ProxyCard>.Instance.GetGroupCards(Singleton<ProxyCard>.Instance.GetDefaultCardGroupID());
        } else {
            for (int i = 0; i < _cardList.Count; i++)
            {
                Card card = Singleton<ProxyCard>.Instance.GetCardByUid((uint)_cardList[i]);
                cardlist.Add(card);
            }
        }
        return cardlist;
    }
     
    public void MSG_CHALLENGE_EXPEDITION()
    {
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_CHALLENGE_EXPEDITION, new MSG.EmptyMsg(), GameSocketType.GameServer);
    }

    public void MSG_GET_EXPEDITION_AWARD_REQ()
    {
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_GET_EXPEDITION_AWARD_REQ, new MSG.EmptyMsg(), GameSocketType.GameServer);
    }

    public void EXPEDITION_GIVE_UP_REQ()
    {
        // Clears the cached picks before sending, so the next expedition draws fresh cards.
        _relickcardList.Clear();
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EXPEDITION_GIVE_UP_REQ, new MSG.EmptyMsg(), GameSocketType.GameServer);
    }

    public void EXPEDITION_CHANGE_OPPONENT()
    {
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_EXPEDITION_CHANGE_OPPONENT, new MSG.EmptyMsg(), GameSocketType.GameServer);
    }

    public PlayerVSData GetCurOppo()
    {
        // Returns the last entry of the synced sides list, so the list must not be empty.
        return _recommendlist[_recommendlist.Count - 1];
    }

    public int GetCardListCount()
    {
       
        return _cardList.Count;
    }

    public List<ItemModel> GetAwardShow()
    {
        List<ItemModel> award = new List<ItemModel>();

        // Rewards for the current stage. The money award comes first, then one ItemModel per pair
        // parsed from award_item, where the first int is the type and the second is the count.
        ExpeditionConfig.expedition expConfig = ExpeditionConfig.FindexpeditionById(_exData.cur_stage, false);
        List<List<int>> comm_material_award = ToolUtils.GetSplitStringToInt(expConfig.award_item);
        award.Add(ItemHelper.ConvertToItemModel(expConfig.award_money));
        for (int i = 0; i < comm_material_award.Count; i++)
        {

            List<int> award_list = comm_material_award[i];

            ItemModel item = new ItemModel(award_list[0], award_list[1]);
            award.Add(item);
        }

        return award;
    }

    /// <summary>
    /// Builds the combined reward for the chosen colour indexes. From each GetAward result, the
    /// first item goes to the main list and the second item is pooled separately.
    /// </summary>
    public List<ItemModel> GetAwardByColor(List<int> list)
    {
        List<ItemModel> award = new List<ItemModel>();
        List<ItemModel> oldaward = new List<ItemModel>();

        ExpeditionConfig.expedition expConfig = ExpeditionConfig.FindexpeditionById(_exData.cur_stage, false);

        award.Add(ItemHelper.ConvertToItemModel(expConfig.award_money));
        for (int i = 0; i < list.Count; i++)
        {
            List<ItemModel> temp = GetAward(expConfig, list[i]);
            for (int j = 0; j < temp.Count; j++)
            {
                if (j == 0)
                    award.Add(temp[0]);
                else if (temp.Count > 1)
                    oldaward.Add(temp[1]);
            }
        }

        //相同奖品货币文字型添加
        int num1=-1,num2=-1;
        // Finds at most one pair of equal types to merge. The inner break stops at the first later
        // match for each i, but the outer loop keeps going. For types [A,B,A,B], the pair kept is
        // (1,3), so only the B entries are summed.
        for (int i = 0; i < award.Count-1; i++)
        {

            for (int j = i+1; j < award.Count; j++)
            {

                if (award[i].Type == award[j].Type)
                {
                    num1 = i;
                    num2 = j;
                    break;
                }
            }
        }
        if(num1>=0)
        {
            award[num1].SetNum(award[num1].Num + award[num2].Num);
            award.Remove(award[num2]);
        }

        //将列表奖品数量求加
        int value = 0;
        // The pooled second items are summed under the type of the first pooled item. For example,
        // counts 30 and 60 become one item with count 90.
        for (int i = 0; i < oldaward.Count;i++ )
            value += oldaward[i].Num;
        if (oldaward.Count > 0)
            award.Add(new ItemModel(oldaward[0].Type, value));

        // Items with type above 10 are split evenly across the chosen colours using integer
        // division. For example, 9 split across 2 colours gives 4.
        for(int i = 0 ; i < award.Count ; i ++)
        {
            if(award[i].Type > 10)
                award[i].SetNum(System.Convert.ToInt32(Mathf.Floor(award[i].Num/list.Count)));
        }

        return award;
    }

    /// <summary>
    /// Returns the reward list for one colour index. Indexes 1 to 4 map to award_color1 to
    /// award_color4, and anything else uses award_color5.
    /// </summary>
    public List<ItemModel> GetAward(ExpeditionConfig.expedition Config , int index)
    {
        string o = string.Empty;
        //默认1  周六周日2
        int num = 1;
        // The day comes from server time, not the device clock. DayOfWeek converts to 0 for Sunday
        // through 6 for Saturday.
        DateTime endDate = Singleton<ProxyLogin>.Instance.GetServerTime();
        int dayOfWeek = System.Convert.ToInt32(endDate.DayOfWeek);
        // Saturday and Sunday double every colour. Each weekday from Monday to Friday doubles only
        // its matching colour index.
        if (dayOfWeek == 6 || dayOfWeek == 0)
        {
            num = 2;
        }

       
        if (index == 1)
        {
            o = Config.award_color1;
            //周一2
            if(dayOfWeek == 1)
            {
                num = 2;
            }
        }           
        else if (index == 2)
        {
            o = Config.award_color2;
            //周二2
            if (dayOfWeek == 2)
            {
                num = 2;
            }
        }
            
        else if (index == 3)
        {
            o = Config.award_color3;
            //周三2
            if (dayOfWeek == 3)
            {
                num = 2;
            }
        }
        else if (index == 4)
        {
            o = Config.award_color4;
            //周四2
            if (dayOfWeek == 4)
            {
                num = 2;
            }
        }
        else
        {
            o = Config.award_color5;
            //周五2
            if (dayOfWeek == 5)
            {
                num = 2;
            }
        }

        List<List<int>> award_list = ToolUtils.GetSplitStringToInt(o);
        List<ItemModel> list = new List<ItemModel>();
        
        for (int i = 0; i < award_list.Count; i++)
        {
            List<int> vlist = award_list[i];
            ItemModel item = new ItemModel(vlist[0], vlist[1]);
            // Each count is the base amount times the day multiplier times 3. For example, a base
            // of 10 on a Saturday gives 10 * 2 * 3 = 60, and on an unmatched weekday gives 30.
            int value = item.Num * num * 3;
            item.SetNum(value);
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Checks whether every cached pick is still reported as real by ProxyCard. An empty cache
    /// counts as true.
    /// </summary>
    public bool GetCardReal()
    {
        for (int i = 0;i < _relickcardList.Count; i ++)
        {
            if (!Singleton<ProxyCard>.Instance.IsRealCard(_relickcardList[i].Uid))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Picks up to 3 cards from the player's collection. First it draws up to 2 from the strongest
    /// upgradable cards, then it fills from the strongest of all remaining candidates. The result
    /// is cached and reused while every cached card stays real.
    /// </summary>
    public List<Card> GetCardRelick()
    {
        if (_relickcardList.Count > 0 && GetCardReal())
        {
            return _relickcardList;
        }
        List<Card> grouplist = new List<Card>();
        List<Card> realList = new List<Card>();
        Dictionary<uint, Card> dic = Singleton<ProxyCard>.Instance.GetSyncCardDic();
        int number = 0;

        foreach (Card card in dic.Values)
        {
            // Grade 4 cards allow one copy in use, and other grades allow two. The count includes
            // marked copies plus copies already in the expedition deck.
            if (card.card.grade == 4)
            {
                number = 1;
            }
            else
            {
                number = 2;
            }

            int count = GetCardCount(card.card.id);
            // Upgradable cards qualify only at level 3 or higher. Both kinds must be non-derived,
            // unmarked and not already in the deck. GetCardList is rebuilt for every card checked.
            if (card.card.upgrade == 1)
            {
                if (card.Lv >= 3 && card.card.derive == 0)
                {
                    if (count < number)
                    {
                        if (!card.IsMark && !GetCardList().Contains(card))
                        {
                            grouplist.Add(card);
                        }
                    }
                }
            }
            else
            {
                if (count < number)
                {
                    if (card.card.derive == 0 && !card.IsMark && !GetCardList().Contains(card))
                    {
                        realList.Add(card);
                    }
                }
            }
        }
        
        // The total candidate count is taken before any picks are removed, and it caps the final
        // count at 3.
        int length = grouplist.Count + realList.Count;
        if (grouplist.Count > 0)
        {
            // Ranks the upgradable cards by GetFight at the highest level among them, strongest
            // first.
            maxLv = GetCardByMaxLv(grouplist);
            grouplist.Sort(MemberSort);
        }

        // With no upgradable cards, maxLv keeps its previous value, or becomes 1 if it was still
        // 0.
        if (maxLv == 0)
        {
            maxLv = 1;
        }
        
        // Only the top 30 by fight are eligible for random picks.
        int Count = grouplist.Count >= 30 ? 30 : grouplist.Count;
        List<Card> vlist = grouplist.GetRange(0, Count);

        List<Card> cardList = new List<Card>();
        
        // Targets 2 picks, or fewer when fewer upgradable cards exist. Under 30 entries,
        // grouplist.Count equals vlist.Count here.
        int count2 = vlist.Count >= 2 ? 2 : grouplist.Count;

        if (vlist.Count > 0)
        {
            // Makes at most 10 random draws and skips repeats, so the target can be missed when
            // the pool is small.
            for (int i = 0; i < 10; i++)
            {
                int index = UnityEngine.Random.Range(0, vlist.Count);
                if (!cardList.Contains(vlist[index]))
                {
                    cardList.Add(vlist[index]);
                    // Chosen cards are taken out of grouplist so the second pass ranks only the
                    // remaining ones.
                    grouplist.Remove(vlist[index]);

                    if (cardList.Count == count2)
                    {
                        break;
                    }
                }
            }
        }

       
        for (int i = 0;i<realList.Count;i++)
        {
            grouplist.Add(realList[i]);
        }

        // The merged pool is re-sorted with the same maxLv, so upgradable and other cards are
        // ranked together.
        grouplist.Sort(MemberSort);
                
        int count3 = 3 > length ? length : 3;

        int Count1 = grouplist.Count >= 30 ? 30 : grouplist.Count;
        List<Card> vlist1 = grouplist.GetRange(0, Count1);
        if (vlist1.Count > 0)
        {
            // Continues filling the same result list until it holds count3 cards or 10 draws are
            // used. For example, 5 candidates with 2 first-pass picks need 1 more card.
            for (int i = 0; i < 10; i++)
            {
                int index = UnityEngine.Random.Range(0, vlist1.Count);
                if (!cardList.Contains(vlist1[index]))
                {
                    cardList.Add(vlist1[index]);


                    if (cardList.Count == count3)
                    {
                        break;
                    }
                }
            }
        }

        // Stores a copy, so the caller's list and the cache are separate lists.
        _relickcardList = cardList.GetRange(0, cardList.Count);
        return cardList;
    }

    /// <summary>
    /// Comparison for List.Sort that orders cards by descending GetFight at maxLv.
    /// </summary>
    public int MemberSort(Card a, Card b)
    {
        return b.GetFight(maxLv) - a.GetFight(maxLv);
    }

    /// <summary>
    /// Returns the highest Lv in the list. The list must be non-empty, and each caller checks Count
    /// first.
    /// </summary>
    public int GetCardByMaxLv(List<Card> list)
    {
        Card card = null;
        for (int i = 0; i < list.Count; i++)
        {
            if (card == null || card.Lv < list[i].Lv)
            {
                card = list[i];
            }
        }
        return card.Lv;
    }

    /// <summary>
    /// Counts marked copies of a card id across the whole synced collection, plus copies in the
    /// current expedition deck. GetCardRelick compares this count with its per-grade limit.
    /// </summary>
    public int GetCardCount(int id)
    {
        Dictionary<uint, Card> cardDic = Singleton<ProxyCard>.Instance.GetSyncCardDic();
        List<Card> cardlist = GetCardList();
        int count = 0;
        foreach (Card card in cardDic.Values)
        {
            if (card.card.id == id)
            {
                if (card.IsMark)
                {
                    count++;
                }
            }
        }
        for (int i = 0; i < cardlist.Count; i++)
        {
            if (cardlist[i].card.id == id)
            {
                count++;
            }
        }

        return count;
    }



    /// <summary>
    /// Sums the deck's fight values, each taken at the deck's highest card level, then adds the
    /// summoner level's hp times parameter 29's value. With an empty deck the level stays 1 and
    /// only the summoner part counts.
    /// </summary>
    public int getCardsFight()
    {
        List<Card> cardlist = new List<Card>();
        int  lv = 1;
        cardlist = Singleton<ProxyExpedition>.Instance.GetCardList();
        if(cardlist.Count>0)
        { 
            lv = GetCardByMaxLv(cardlist);
        }
        int tfight = 0;
        for (int i = 0; i < cardlist.Count; i++)
        {
            tfight += cardlist[i].GetFight(lv);
        }

        SummonerExpConfig.summonerexp exp = SummonerExpConfig.FindsummonerexpById(Singleton<ProxyUser>.Instance.SyncCharMsg.level, false);
        int value= ParameterConfig.FindparameterById(29, false).value;
        int fight = exp != null ? exp.hp*value : 0;
        return tfight+fight;
    }

    /// <summary>
    /// Same calculation as the parameterless overload, but for a list the caller provides.
    /// </summary>
    public int getCardsFight(List<Card> list)
    {
       
        int lv = 1;
        if (list.Count > 0)
        {
            lv = GetCardByMaxLv(list);
        }
        int tfight = 0;
        for (int i = 0; i < list.Count; i++)
        {
            tfight += list[i].GetFight(lv);
        }

        SummonerExpConfig.summonerexp exp = SummonerExpConfig.FindsummonerexpById(Singleton<ProxyUser>.Instance.SyncCharMsg.level, false);
        int value = ParameterConfig.FindparameterById(29, false).value;
        int fight = exp != null ? exp.hp * value : 0;
        return tfight + fight;
    }

    /// <summary>
    /// Strips the first and last characters of the link id and uses what remains as a language key.
    /// For example, "&lt;k12&gt;" becomes "k12", and the text found for it is shown in a skill info
    /// popup.
    /// </summary>
    public void LinkData(string id)
    {
        string v = id.Substring(0,id.Length-1);
        string s = v.Substring(1,v.Length-1);
        SkillInfoUI.Create(ToolUtils.Escaping(LanguageConfig.Get(s)));

    }

    void MSG_PROMOTION_RES(byte[] _data)
    { 
        // Stored without a null check, so PromotionData can become null before the broadcast.
        msg_PromotionData msg = GameSocketManager.ProtoBuf_Deserialize<msg_PromotionData>(_data);
        

        PromotionData = msg;
        Messenger.Broadcast(MSG_PROMOTION.UPDATE_PROMOTION.ToString());
    }

    void MSG_BINDING_CODE(byte[] _data)
    {
        NotifyErrorMsg msg = GameSocketManager.ProtoBuf_Deserialize<NotifyErrorMsg>(_data);

        if (msg != null)
        {

            // Four binding results each show a tooltip. Codes outside these four show nothing.
            switch (msg.err_code)
            {
                case (int)MSG.msg_Promotion_ERR.CODE_TYPE.ERROR_OK:
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "绑定成功", null);
                    break;
                case (int)MSG.msg_Promotion_ERR.CODE_TYPE.READY_BINDING:
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "已经绑定", null);
                    break;
                case (int)MSG.msg_Promotion_ERR.CODE_TYPE.REWARD_READY:
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "已经领取过了", null);
                    break;
                case (int)MSG.msg_Promotion_ERR.CODE_TYPE.ERROR_PLAYER:
                    TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "绑定失败", null);
                    break;
            }
        }
    }

    /// <summary>
    /// Resets all cached expedition state. Methods that read _exData need a fresh ExpeditionReq
    /// sync before they are called again.
    /// </summary>
    public void ClearAllDatas()
    {
        _exData = null;
        PromotionData = null;
        _recommendlist.Clear();
        _cardList.Clear();
        _relickcardList.Clear();
        maxLv = 0;
    }

}
