/*
 * Keeps the client's copy of the player's cards, decks and card skins, and keeps it in step with
 * the game server through network messages. Init registers one handler per server message type
 * with MessageCenter. The sync handlers fill three stores: syncCardDic maps each card instance uid
 * to a Card, serverCardList groups the raw server records by card config id, and syncCardGroup
 * maps deck ids to deck data. The query methods for selling, breaking down, levels, skins and
 * decks read only these stores. The request methods only build and send messages; the matching
 * response handlers change the stores and then broadcast MSG_CARD events for the UI.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MSG;
using System.Linq;

/// <summary>
/// Reached as a singleton, so other code and this class itself go through
/// Singleton&lt;ProxyCard&gt;.Instance and share one set of stores.
/// </summary>
public class ProxyCard : Singleton<ProxyCard>, IProxy 
{
    /// <summary>
    /// Key is the instance uid (uuid) from the server record. Only server sync messages add entries
    /// here, so Card objects built locally, such as recommended-deck clones, are never found here;
    /// IsRealCard relies on that.
    /// </summary>
    private Dictionary<uint, Card> syncCardDic = new Dictionary<uint, Card>();
    /// <summary>
    /// Key is the deck's GroupID cast to int. After a deck sync or a deck add response, the
    /// dictionary is rebuilt in ascending key order, and GetDefaultCardGroupID depends on that
    /// order.
    /// </summary>
    private Dictionary<int, CardGroupData> syncCardGroup = new Dictionary<int, CardGroupData>();
    /// <summary>
    /// Key is the card config id, and the value lists one raw record per owned copy.
    /// RemoveServerCard drops a key once its list is empty, so a present key normally means at
    /// least one copy.
    /// </summary>
    private Dictionary<uint, List<MSG.SyncCardMsg.CardData>> serverCardList = new Dictionary<uint, List<MSG.SyncCardMsg.CardData>>();

    /// <summary> 玩家自己卡牌的战斗力 </summary>
    private int _myCardFight = 0;

    /// <summary>
    /// Key is the card config id. MSG_SYNC_CARD_SKIN replaces a whole entry for each card it
    /// carries.
    /// </summary>
    private Dictionary<int, CardSkinsData> skinDataDict = new Dictionary<int, CardSkinsData>();

    /// <summary> 记录新获得的卡牌id </summary>
    private List<uint> _newCardIds = new List<uint>();

    /// <summary>
    /// Holds the id of the last group in the most recent deck sync message. It is -1 when that
    /// message held no groups and after ClearAllDatas.
    /// </summary>
    private int _lastCardGroupId = -1;

    /// <summary> 特殊卡牌替换 </summary>
    private List<Card> _removeCardList = new List<Card>();

    public ProxyCard()
    {

    }

    /// <summary>
    /// Runs base initialisation first and then registers the network handlers, so no handler can
    /// fire before this call.
    /// </summary>
    public override void Init()
    {
        base.Init();
        AddListener();
    }

    /// <summary>
    /// Unregisters the handlers after base removal, which stops any further server messages from
    /// changing the stores.
    /// </summary>
    public override void Remove()
    {
        base.Remove();
        ReleaseListener();
    }

    /// <summary>
    /// Keep this list in step with ReleaseListener: each of the eleven message types added here is
    /// removed there with a delegate over the same method.
    /// </summary>
    public void AddListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_NOTIFY_CREATE_CHAR, new Callback_NetMessage_Handle(MSG_NOTIFY_CREATE_CHAR));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_CARD, new Callback_NetMessage_Handle(MSG_SYNC_CARD));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_CARD_SKIN, new Callback_NetMessage_Handle(MSG_SYNC_CARD_SKIN));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_SYNC_CARDGROUP, new Callback_NetMessage_Handle(MSG_SYNC_CARDGROUP));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_UPDATE_CARDGROUP_RES, new Callback_NetMessage_Handle(MSG_UPDATE_CARDGROUP_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_CARDGROUP_MANAGE_RES, new Callback_NetMessage_Handle(MSG_CARDGROUP_MANAGE_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_CARDGROUP_NAME_RES, new Callback_NetMessage_Handle(MSG_CARDGROUP_NAME_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_BREAK_SELL_CARD_RES, new Callback_NetMessage_Handle(MSG_BREAK_SELL_CARD_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_UPLEVEL_CARD_RES, new Callback_NetMessage_Handle(MSG_UPLEVEL_CARD_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_CHANGE_CARD_SKIN_RES, new Callback_NetMessage_Handle(MSG_CHANGE_CARD_SKIN_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().addObsever(MSG.MSG_TYPE.MSG_SELECT_INIT_CARD_GROUP, new Callback_NetMessage_Handle(MSG_SELECT_INIT_CARD_GROUP_RES));
    }

    /// <summary>
    /// Passes new delegates over the same handler methods that AddListener registered, one per
    /// message type.
    /// </summary>
    public void ReleaseListener()
    {
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_NOTIFY_CREATE_CHAR, new Callback_NetMessage_Handle(MSG_NOTIFY_CREATE_CHAR));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_CARD, new Callback_NetMessage_Handle(MSG_SYNC_CARD));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_CARD_SKIN, new Callback_NetMessage_Handle(MSG_SYNC_CARD_SKIN));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_SYNC_CARDGROUP, new Callback_NetMessage_Handle(MSG_SYNC_CARDGROUP));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_UPDATE_CARDGROUP_RES, new Callback_NetMessage_Handle(MSG_UPDATE_CARDGROUP_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_CARDGROUP_MANAGE_RES, new Callback_NetMessage_Handle(MSG_CARDGROUP_MANAGE_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_CARDGROUP_NAME_RES, new Callback_NetMessage_Handle(MSG_CARDGROUP_NAME_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_BREAK_SELL_CARD_RES, new Callback_NetMessage_Handle(MSG_BREAK_SELL_CARD_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_UPLEVEL_CARD_RES, new Callback_NetMessage_Handle(MSG_UPLEVEL_CARD_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_CHANGE_CARD_SKIN_RES, new Callback_NetMessage_Handle(MSG_CHANGE_CARD_SKIN_RES));
        SingletonMonoBehaviour<MessageCenter>.Instance().removeObserver(MSG.MSG_TYPE.MSG_SELECT_INIT_CARD_GROUP, new Callback_NetMessage_Handle(MSG_SELECT_INIT_CARD_GROUP_RES));
    }

    /// <summary>
    /// Returns the first key in dictionary order, or 0 when there are no decks. After a sync or add
    /// response has re-sorted syncCardGroup, this is the smallest deck id, and it can be 0 if such
    /// a deck exists.
    /// </summary>
    public int GetDefaultCardGroupID(){
        int k = 0;
        foreach (var key in syncCardGroup.Keys)
        {
            k = key;break;
        }
        return k;
    }

    /// <summary> 是否是新卡牌 </summary>
    public bool IsNewCard(uint id)
    {
        // Ids go in only through _AddCardData when a card id the player did not hold before
        // arrives. A linear search of the list.
        return this._newCardIds.Contains(id);
    }

    /// <summary> 移除新卡牌 </summary>
    public void RemoveNewCard(uint id)
    {
        if (this._newCardIds.Contains(id))
        {
            this._newCardIds.Remove(id);
        }
    }

    public int GetCardCount(uint id)
    {
        // Counts the owned copies of a card config id, not instances. For example, three copies of
        // id 1001 give 3; an id with no copies gives 0.
        return this.serverCardList.ContainsKey(id) ? this.serverCardList[id].Count : 0;
    }

    /// <summary> 这张牌是否是服务器真实存在的这张牌(并非initcard创建出来的实例) </summary>
    public bool IsRealCard(uint uid)
    {
        return this.syncCardDic.ContainsKey(uid);
    }

    /// <summary> 这张卡是否加入了卡组 </summary>
    public bool IsJoinCardGroup(uint uid)
    {
        // Scans the uid list of every deck until a match is found, so the cost grows with the
        // total size of all decks.
        bool result = false;
        foreach (CardGroupData o in this.syncCardGroup.Values)
        {
            if (o.CardUUID.Contains(uid))
            {
                result = true;
                break;
            }
        }
        
        return result;
    }

    /// <summary> 添加了这张卡牌的卡组数据 </summary>
    public MSG.CardGroupData GetCardGroupByUID(uint uid)
    {
        // Returns the first deck in dictionary order whose uid list holds the card, or null. A
        // card in several decks reports only that first one.
        for (var enumerator = this.syncCardGroup.Values.GetEnumerator();
          enumerator.MoveNext(); 
          )
        {
            CardGroupData current = enumerator.Current;
            if (current.CardUUID.Contains(uid))
            {
                return current;
            }

        }

        return null;
    }

    public Dictionary<uint, Card> GetSyncCardDic()
    {
        // Hands out the live dictionary itself, so a caller that adds or removes entries changes
        // the proxy's state.
        return this.syncCardDic;
    }

    /// <summary> 判断这张牌可不可以卖 </summary>
    public bool AllowSell(uint uid)
    {
        // An unknown uid gives a null card, which the overload below turns into false.
        Card card = this.GetCardByUid(uid);
        return this.AllowSell(card);
    }

    /// <summary> 判断这张牌可不可以卖 </summary>
    public bool AllowSell(Card card)
    {
        // Looks up the expansion config only for a non-null card, so a null card reaches the
        // return line without a dereference and yields false.
        BattleExpansionConfig.battleexpansion battleExpansionById = (card == null) ? null : BattleExpansionConfig.FindbattleexpansionById(card.card.expansion, false);
        // Every test must pass: the card is not derived (derive != 1), visualize is 0 or less, it
        // is in no deck, its grade is above 1, its level is below 6, its expansion config exists
        // with tradable above 0, and it is not bound. For example, a grade 2, level 5 card outside
        // every deck with a tradable expansion is sellable, but the same card at level 6 is not.
        return card != null && card.card != null && card.card.derive != 1 && card.card.visualize <= 0 && !this.IsJoinCardGroup(card.Uid) && card.card.grade > 1 && card.Lv < 6 && battleExpansionById != null && battleExpansionById.tradable > 0 && !card.IsBind;
    }

    /// <summary> 获取等级最高的那张卡('sell表示是否是获取卖出的卡') </summary>
    public Card GetCardByMaxLv(uint id, bool sell = false)
    {
        // When sell is false every copy is a candidate; when it is true only copies passing
        // AllowSell are. The stored Card's Lv is compared with the raw record's level, and a
        // strictly higher level replaces the choice, so the first copy wins a tie. The result is
        // null when the id is unknown or no copy qualifies.
        Card card = null;
        if (this.serverCardList.ContainsKey(id))
        {
            foreach (SyncCardMsg.CardData current in this.serverCardList[id])
            {
                if (!sell || (sell && this.AllowSell(current.uuid)))
                {
                    if (card == null || card.Lv < (long)((ulong)current.level))
                    {
                        // If the uid has no Card, card becomes null here and the next qualifying
                        // copy replaces it whatever its level.
                        card = this.GetCardByUid(current.uuid);
                    }
                }
            }
        }

        return card;
    }

    /// <summary> 拥有这张卡 </summary>
    public Card GetCardByMaxLv(uint id, List<Card> cards)
    {
        // Copies already in cards are skipped, so repeated calls can pick distinct copies; a null
        // list skips nothing. For example, with copies at Lv 3 and Lv 5 and the Lv 5 copy already
        // in cards, the Lv 3 copy is returned.
        Card card = null;
        if (this.serverCardList.ContainsKey(id))
        {
            for (var enumerator = this.serverCardList[id].GetEnumerator (); 
                enumerator.MoveNext (); 
                            )
            {
                SyncCardMsg.CardData current = enumerator.Current;
                Card cardByUid = this.GetCardByUid(current.uuid);
                if (cardByUid != null)
                {
                    if (cards == null || !cards.Contains(cardByUid))
                    {
                        // The first resolved copy seeds the choice. Later ones replace it only
                        // when strictly higher, so the earliest copy at the top level is kept.
                        if (card == null)
                        {
                            card = cardByUid;
                        }
                        else if (card.Lv < cardByUid.Lv)
                        {
                            card = cardByUid;
                        }

                    }
                }
            }
        }

        return card;
    }

    /// <summary> 获取最低等级的卡 </summary>
    public Card GetCardByMinLv(uint id)
    {
        // The lowest-level counterpart of the method above. Strict greater-than keeps the earliest
        // copy among equal lowest levels, and the result is null when there are no copies or none
        // resolve to a Card.
        Card card = null;
        if (this.serverCardList.ContainsKey(id))
        {
            for (var enumerator = this.serverCardList[id].GetEnumerator(); enumerator.MoveNext(); )
            {
                SyncCardMsg.CardData current = enumerator.Current;
                Card cardByUid = this.GetCardByUid(current.uuid);
                if (cardByUid != null)
                {
                    if (card == null)
                    {
                        card = cardByUid;
                    }
                    else if (card.Lv > cardByUid.Lv)
                    {
                        card = cardByUid;
                    }

                }
            }
        }

        return card;
    }

    /// <summary> 获取这张卡牌 </summary>
    public Card GetCardByUid(uint uid)
    {
        // Returns null for an unknown uid instead of throwing.
        return this.syncCardDic.ContainsKey(uid) ? this.syncCardDic[uid] : null;
    }

    /// <summary> 获取服务器数据拥有的和该id相同的卡牌 </summary>
    public List<Card> GetCardsById(uint id)
    {
        // The result follows the order of the server record list, and records with no matching
        // Card are left out. An unknown id gives an empty list, not null.
        List<Card> list = new List<Card>();
        if (this.serverCardList.ContainsKey(id))
        {
            foreach (SyncCardMsg.CardData current in this.serverCardList[id])
            {
                Card cardByUid = this.GetCardByUid(current.uuid);
                if (cardByUid != null)
                {
                    list.Add(cardByUid);
                }
            }
        }

        return list;
    }

    /// <summary> 根据卡组id返回卡组的 </summary>
    public List<Card> GetGroupCards(int groupId)
    {
        // Has two paths. A deck with stored uids resolves each one through syncCardDic and drops
        // any that are missing. A deck with no uids but a recommend_cards string instead yields
        // new level 1 Card objects that are not owned cards.
        List<Card> list = new List<Card>();
        if (this.syncCardGroup.ContainsKey(groupId))
        {
            List<uint> cardUUID = this.syncCardGroup[groupId].CardUUID;
            if (cardUUID.Count > 0)
            {
                for (int i = 0, count = cardUUID.Count; i < count; i++)
                {
                    Card cardByUid = this.GetCardByUid(cardUUID[i]);
                    if (cardByUid != null)
                    {
                        list.Add(cardByUid);
                    }
                }
            }
            else if (this.syncCardGroup[groupId].recommend_cards != string.Empty)
            {
                // Two ToolUtils steps turn the stored recommend_cards string into a list of ints,
                // and each int is passed as the first argument of a level 1 Card.
                List<int> list2 = ToolUtils.FindCardDateByStrID(ToolUtils.ToHexCardGroup(this.syncCardGroup[groupId].recommend_cards));
                if (list2 != null && list2.Count > 0)
                {
                    foreach (int current in list2)
                    {
                        Card cardClone = null;
                        // Decks with ids below 10000 and decks at or above 10000 mark their level 1
                        // cards with different uids (9999: not counted in a deck, drawn grey).
                        if (groupId < 10000)
                        {    // 5-8 周推荐卡组
                            cardClone = new Card(current, 1, 9999u, false, false);
                        }
                        else
                        {    // 特殊活动推荐
                            cardClone = new Card(current, 1, 9998u, false, false);
                        }
                        if (cardClone != null)
                        {
                            list.Add(cardClone);
                        }

                    }
                    // ConvertRealCards is called only when clones were built and the deck's
                    // GroupID is below 9998.
                    if (list.Count > 0 && this.syncCardGroup[groupId].GroupID < 9998u)
                    {
                        Singleton<ProxyCard>.Instance.ConvertRealCards(list);
                    }
                }
            }
        }

        return list;
    }

    /// <summary> 获取当前可以卖的卡牌 </summary>
    public List<Card> GetCardsBySell()
    {
        return this.GetCardsBySell(0);
    }

    /// <summary> 获取当前可以卖的卡牌 </summary>
    public List<Card> GetCardsBySell(int cardColor)
    {
        
        // Scans every owned card, and AllowSell scans every deck for each one, so the cost grows
        // with cards times deck sizes.
        List<Card> list = new List<Card>();
        foreach (Card current in this.syncCardDic.Values)
        {
            // cardColor 0, as the overload above passes, matches every colour. Any other value
            // matches only cards of that colour.
            if ((cardColor == 0 || current.colour == cardColor) && this.AllowSell(current))
            {
                list.Add(current);
            }
        }

        return list;
    }

    /// <summary>
    /// Returns the surplus copies that can be broken down. For each card id with more copies than
    /// its grade's deck_num, copies that are upgraded or in a deck are always kept, and plain level
    /// 1 copies fill the remaining slots up to deck_num; the rest are returned. For example,
    /// deck_num 2 with one Lv 3 copy and four plain Lv 1 copies keeps the Lv 3 copy and one plain
    /// copy and returns three.
    /// </summary>
    public List<Card> GetBreakCards()
    {
        List<Card> list = new List<Card>();
        for (var enumerator = this.serverCardList.GetEnumerator(); enumerator.MoveNext(); )
        {
            KeyValuePair<uint, List<SyncCardMsg.CardData>> current = enumerator.Current;
            CardConfig.card cardById = CardConfig.FindcardById((int)current.Key, false);
            CardGradeConfig.cardgrade cardgradeById = CardGradeConfig.FindcardgradeById(cardById.grade, false);
            // When the copy count is at or below deck_num, the card id has no surplus and is
            // skipped, as are ids whose grade config is missing.
            if (cardgradeById != null && current.Value.Count > cardgradeById.deck_num)
            {
                List<SyncCardMsg.CardData> list2 = new List<SyncCardMsg.CardData>();
                List<SyncCardMsg.CardData> list3 = new List<SyncCardMsg.CardData>();
                foreach (SyncCardMsg.CardData current2 in current.Value)
                {
                    // A copy above level 1 or in any deck is protected, whatever the slot count.
                    if (current2.level > 1u || this.IsJoinCardGroup(current2.uuid))
                    {
                        list2.Add(current2);
                    }
                    else
                    {
                        list3.Add(current2);
                    }
                }

                // num is the number of slots left after the protected copies. When protected
                // copies already fill or exceed deck_num, num is 0 or below, nothing is removed,
                // and every plain level 1 copy counts as surplus. For example, deck_num 2 with
                // three protected copies gives num -1.
                int num = cardgradeById.deck_num - list2.Count;
                if (num > 0)
                {
                    // Removes from the front, so the plain copies kept are the earliest in server
                    // record order and the later ones are offered for breakdown.
                    list3.RemoveRange(0, num);
                }

                foreach (SyncCardMsg.CardData current3 in list3)
                {
                    Card cardByUid = this.GetCardByUid(current3.uuid);
                    // A record with no Card is logged and left out instead of failing the whole
                    // list.
                    if (cardByUid == null)
                    {
                        Debug.LogError("找不到该卡牌,uid:" + current3.uuid);
                    }
                    else
                    {
                        list.Add(cardByUid);
                    }
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Keeps only the surplus cards that appear in _autoCards and are grade 1. Matching uses
    /// List.Contains on the Card objects.
    /// </summary>
    public List<Card> GetAutoBreakCards(List<Card> _autoCards)
    {
        List<Card> result = new List<Card>();
        List<Card> breakCards = this.GetBreakCards();
        foreach (Card current in breakCards)
        {
            if (_autoCards.Contains(current) && current.card.grade == 1)
            {
                result.Add(current);
            }
        }

        return result;
    }

    /// <summary>
    /// _removeCardList holds cards the player has excluded from breakdown, and GetCurBreakCard
    /// subtracts them from the surplus.
    /// </summary>
    public void RemoveBreakCard(Card _card)
    {
        if (this._removeCardList != null && this._removeCardList.Contains(_card))
        {
            this._removeCardList.Remove(_card);
        }
    }

    /// <summary>
    /// Ignores duplicates, so each card is listed at most once.
    /// </summary>
    public void AddBreakCard(Card _card)
    {
        if (!this._removeCardList.Contains(_card))
        {
            this._removeCardList.Add(_card);
        }
    }

    /// <summary>
    /// Empties the exclusion list, after which GetCurBreakCard returns the full surplus again.
    /// </summary>
    public void ClearBreakCard()
    {
        this._removeCardList.Clear();
    }

    /// <summary>
    /// Recomputes the surplus on every call and then removes the excluded cards, so an excluded
    /// card that is no longer surplus has no effect.
    /// </summary>
    public List<Card> GetCurBreakCard()
    {
        List<Card> breakCards = this.GetBreakCards();
        if (breakCards != null && breakCards.Count > 0)
        {
            foreach (Card current in this._removeCardList)
            {
                if (breakCards.Contains(current))
                {
                    breakCards.Remove(current);
                }
            }
        }

        return breakCards;
    }

    public bool ContainsCardGroup(int groupId)
    {
        return this.syncCardGroup.ContainsKey(groupId);
    }

    public List<CardGroupData> GetNormalCardGroup()
    {
        return GetCardGroupData(false);
    }
    public List<CardGroupData> GetWeeklyCardGroup()
    {
        return GetCardGroupData(true);
    }
    /// <summary>
    /// Decks with GroupID 0 are always skipped. weekly selects ids above 10000 and normal selects
    /// ids up to and including 10000, so 10000 is normal and 10001 is weekly. GetGroupCards splits
    /// at 10000 differently: there a deck with id 10000 takes the special-activity branch.
    /// </summary>
    private List<CardGroupData> GetCardGroupData(bool weekly)
    {
        //业务逻辑修改GroupID等于0的时候就移除了

        List<CardGroupData> list = new List<CardGroupData>();
        // Iterates over a snapshot list, in the dictionary's current order, so the result follows
        // that order.
        var temp_list = this.syncCardGroup.Values.ToList<CardGroupData>();   
        foreach (CardGroupData groupData in temp_list)
        {
            if(groupData.GroupID == 0){
                continue;
            }
            if(weekly)
            {
                if (groupData.GroupID > 10000)
                {
                    list.Add(groupData);
                }
            }
            else
            {
                if(groupData.GroupID <= 10000){
                    list.Add(groupData);
                }
            }
        }

        return list;
    }
    public MSG.CardGroupData GetLastGroupData()
    {
        // Returns null when no deck sync has set the id (it is still -1) or when that deck has
        // since been deleted.
        return this.GetGroupData(this._lastCardGroupId);
    }
    public MSG.CardGroupData GetGroupData(int groupId)
    {
        return this.syncCardGroup.ContainsKey(groupId) ? this.syncCardGroup[groupId] : null;
    }

    /// <summary> 检测卡组数据是否被修改过 </summary>
    public bool IsCardGroupChange(int groupId, List<Card> cards)
    {
        // Returns true when the edited cards differ from the stored deck. When a deck with uids
        // has the same count as cards, any card with a non-zero uid that is missing from the deck
        // means a change, and uid 0 cards are not checked. Otherwise the config ids of cards are
        // turned into a string and compared with recommend_cards. A missing deck is logged and
        // reported as unchanged.
        bool result = false;
        MSG.CardGroupData groupData = this.GetGroupData(groupId);
        if (groupData != null)
        {
            if (groupData.CardUUID.Count == cards.Count)
            {
                foreach (Card current in cards)
                {
                    if (!groupData.CardUUID.Contains(current.Uid) && current.Uid != 0u)
                    {
                        RENMERIODebuger.LogError("card.uid: " + current.Uid);
                        result = true;
                        break;
                    }
                }
            }
            else
            {
				//对比cardid来判断卡组能不能修改
				List<int> cardIDs = new List<int>();
				foreach (Card current in cards)
				{
					cardIDs.Add(current.card.id);
				}

				// Equal strings mean the recommended deck still holds the same cards, so it counts
				// as unchanged.
				if(groupData.recommend_cards == ToolUtils.Cardgroup2string(cardIDs))
				{
					result = false;
				}
				else
				{
					result = true;
				}
            }
        }
        else
        {
            Debug.LogError("查找不到卡组数据,id:" + groupId);
        }

        return result;
    }

    /// <summary>
    /// Searches every card id's record list for the uid and returns the matching record, or null
    /// when there is none.
    /// </summary>
    private SyncCardMsg.CardData GetCardServerCardByUID(uint uid)
    {
        SyncCardMsg.CardData result = null;
        foreach (List<SyncCardMsg.CardData> current in this.serverCardList.Values)
        {
            foreach (SyncCardMsg.CardData current2 in current)
            {
                if (current2.uuid == uid)
                {
                    result = current2;
                    break;
                }
            }
        }

        return result;
    }

    /// <summary> 获取卡牌皮肤数据 </summary>
    public MSG.CardSkinsData GetCardSkinDataById(int cardID)
    {
        return this.skinDataDict.ContainsKey(cardID) ? this.skinDataDict[cardID] : null;
    }

    /// <summary> 是否拥有该卡牌皮肤 </summary>
    public bool IsHasCardSkin(int cardId, int skinId)
    {
        // Skin id 0 stands for the default skin and counts as owned for every card, even one with
        // no skin entry.
        bool result = false;
        if (skinId == 0)
        {
            result = true;
        }
        else
        {
            if (this.skinDataDict.ContainsKey(cardId))
            {
                for (int i = 0; i < this.skinDataDict[cardId].card_skin.Count; i++)
                {
                    // Widens both sides to long so the stored uint and the int argument compare by
                    // value.
                    if ((long)((ulong)this.skinDataDict[cardId].card_skin[i]) == (long)skinId)
                    {
                        result = true;
                        break;
                    }
                }
            }
        }

        return result;
    }

    /// <summary> 是否是当前使用的皮肤 </summary>
    public bool IsUseCardSkin(int cardId, int skinId)
    {
        return (this.skinDataDict.ContainsKey(cardId) && (long)((ulong)this.skinDataDict[cardId].now_card_skin) == (long)skinId)//这张牌在皮肤列表中，而且id等于当前卡牌id
            || (!this.skinDataDict.ContainsKey(cardId) && skinId == 0); //皮肤列表中没有这个卡，皮肤id为0，是当前使用的卡牌皮肤
    }

    /// <summary> 卡牌的贴图名字 </summary>
    public string GetCardSkinName(int cardId, uint playerId, bool isBattle)
    {
        // Falls back in this order: empty string when the card config is missing, then the card's
        // base pic when there is no skin or the skin's picture name is empty, otherwise the skin's
        // picture.
        CardConfig.card cardById = CardConfig.FindcardById(cardId, false);
        if (cardById == null)
        {
            return string.Empty;
        }

        CardSkinConfig.cardskin cardSkinData = null;
        cardSkinData = this.GetCardSkinData(cardId, playerId, isBattle);
        if (cardSkinData == null)
        {
            return cardById.pic;
        }

        if (string.IsNullOrEmpty(cardSkinData.skin_card_pic))
        {
            return cardById.pic;
        }

        return cardSkinData.skin_card_pic;
    }

    /// <summary> 获取卡牌的模型名字 </summary>
    public string GetCardHeroSkinName(int cardId, uint playerId, bool isBattle)
    {
        // Uses the skin's model when a skin is found with a non-zero skin_model, and otherwise the
        // hero config's model_id. That id is resolved through ResModelConfig to a model name, and
        // an empty string comes back when the id is 0 or has no resource entry.
        int modelId = 0;
        CardConfig.card cardById = CardConfig.FindcardById(cardId, false);
        if (cardById == null)
        {
            return string.Empty;
        }
        CardSkinConfig.cardskin cardSkinData= null;
        cardSkinData = this.GetCardSkinData(cardId, playerId, isBattle);
        if (cardSkinData == null)
        {
            HeroConfig.hero hero = HeroConfig.FindheroById(cardId, false);
            modelId = hero.model_id;
        }
        else if (cardSkinData.skin_model != 0)
        {
            modelId = cardSkinData.skin_model;
        }
        else
        {
            HeroConfig.hero hero = HeroConfig.FindheroById(cardId, false);
            modelId = hero.model_id;
        }
        if (modelId != 0)
        {
            ResModelConfig.resmodel resmodel = ResModelConfig.FindresmodelById(modelId, false);
            if (resmodel != null)
            {
                return resmodel.model_name;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// In battle, skins come from the room's versus data for playerId; the matching card_skins
    /// entry with a non-zero skin decides, and a later match overrides an earlier one. Outside
    /// battle, only the logged-in player's own skin cache is consulted, so other players get null
    /// and therefore the default look.
    /// </summary>
    private CardSkinConfig.cardskin GetCardSkinData(int cardId, uint playerId, bool isBattle)
    {
        CardConfig.card cardById = CardConfig.FindcardById(cardId, false);
        if (cardById == null)
        {
            return null;
        }

        CardSkinConfig.cardskin result = null;
        if (isBattle)
        {
            MSG.PlayerVSData vsData = Singleton<ProxyRoom>.Instance.GetVsData(playerId);
            if (vsData != null)
            {
                for (int i = 0; i < vsData.card_skins.Count; i++)
                {
                    if ((long)((ulong)vsData.card_skins[i].id) == (long)cardId)
                    {
                        uint skin = vsData.card_skins[i].skin;
                        if (skin != 0u)
                        {
                            result = CardSkinConfig.FindcardskinById((int)skin, false);
                        }
                    }
                }
            }
        }
        else if ((long)((ulong)playerId) == (long)int.Parse(Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id))
        {
            MSG.CardSkinsData cardSkinDataById = this.GetCardSkinDataById(cardId);
            if (cardSkinDataById != null && cardSkinDataById.now_card_skin != 0u)
            {
                result = CardSkinConfig.FindcardskinById((int)cardSkinDataById.now_card_skin, false);
            }
        }
        return result;
    }

    /// <summary> 配置表的卡类现在读取出来每个等级都是一样的数据，现在提供一个统一修改数据的方法 </summary>
    public string SetLvRelatedData(string desc, int lv, Card card = null)
    {
        string text = desc;
        // Each pass replaces the first {id} placeholder with that skill effect's absolute value at
        // lv. The loop runs while any '{' appears in the text.
        while (!string.IsNullOrEmpty(text) && text.IndexOf('{') >= 0)
        {
            // Takes the first '{' and the first '}' in the text. For example, "Deal {101} damage"
            // gives text2 "101", removes "{101}" and later inserts the effect's value at the same
            // index.
            int num = text.IndexOf('{');
            int num2 = text.IndexOf('}');
            if (num2 < 0)
            {
                // Without a closing brace the placeholder could never be removed, so an error text
                // is returned instead of looping.
                return "这个卡牌的等级伤害值描述填错了！！！！";
            }

            string text2 = text.Substring(num + 1, (num2 - num) - 1);
            text = text.Remove(num, (num2 - num) + 1);
            SkillEffectConfig.skilleffect effect = SkillEffectConfig.FindskilleffectById(int.Parse(text2), false);
            int value = 0;
            int num3 = 0;
            // The value comes from the skill effect at the given level. The absolute value is
            // applied below, so negative effects display as positive numbers.
            value = BattleUtil.GetAttBySkillEffectConfig(int.Parse(text2), lv);
            if (effect != null)
            {
                num3 = effect.type;
            }
            value = Mathf.Abs(value);
            string empty = string.Empty;
            empty = value.ToString();
            // When the card has MagicDouble, the doubled value is wrapped in a rich-text colour
            // tag: ff0000 for effect type 1 and 00ff00 for any other type. For example, a value of
            // 30 with type 1 becomes <color=#ff0000>60</color>.
            if (card != null && card.MagicDouble)
            {
                empty = string.Format("<color=#{0}>{1}</color>", (num3 == 1) ? "ff0000" : "00ff00", value * 2);
            }

            text = text.Insert(num, empty);
        }

        // Escaping runs once, after every placeholder has been replaced.
        return ToolUtils.Escaping(text);
    }

    /// <summary> 配置表的卡类现在读取出来每个等级都是一样的数据，现在提供一个统一修改数据的方法 </summary>
    public string SetLvRelatedData(CardConfig.card config, int lv, Card card = null)
    {
        // Chooses the skill list by level tier: below CardUpgrade1 uses skills_id, below
        // CardUpgrade2 uses skills_id2, and anything higher uses skills_id3. The descriptions of
        // the skills found are joined with a full-width semicolon, and the joined text goes
        // through the string overload to fill its placeholders.
        string str = string.Empty;
        List<int> list = null;
        if (lv < GlobalValue.CardUpgrade1)
        {
            list = ToolUtils.GetFirstSplitStringToInt(config.skills_id);
        }
        else if (lv < GlobalValue.CardUpgrade2)
        {
            list = ToolUtils.GetFirstSplitStringToInt(config.skills_id2);
        }
        else
        {
            list = ToolUtils.GetFirstSplitStringToInt(config.skills_id3);
        }

        if (list != null)
        {
            for (int i = 0, count = list.Count; i < count; i++)
            {
                SkillConfig.skill skill = SkillConfig.FindskillById(list[i], false);
                if (skill != null)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        str += "；";
                    }

                    str += LanguageConfig.Get(TextUtil.GetDescByItemId(TableType.SkillConfig, skill.id, true));
                }
            }
        }

        return this.SetLvRelatedData(str, lv, card);
    }

    #region 卡牌数据
    /// <summary>
    /// Handles the full card list. Each record is merged into serverCardList and creates or
    /// re-inits its Card. Entries missing from the message stay in place, and no card is marked as
    /// new.
    /// </summary>
    private void _InitCardData(List<MSG.SyncCardMsg.CardData> cards)
    {
        if (cards == null)
        {
            return;
        }

        for (int i = 0, count = cards.Count; i < count; i++)
        {
            this.AddServerCard(cards[i]);
            if (!this.syncCardDic.ContainsKey(cards[i].uuid))
            {
                this.syncCardDic.Add(cards[i].uuid, new Card(cards[i]));
            }
            else
            {
                this.syncCardDic[cards[i].uuid].Init(cards[i]);
            }
        }
    }

    private void _AddCardData(List<MSG.SyncCardMsg.CardData> cards)
    {
        if (cards == null)
        {
            return;
        }

        for (int i = 0, count = cards.Count; i < count; i++)
        {
            // A card id is marked new only when the player held no copy before this record. The
            // check comes before AddServerCard, so a second copy of the same id in one message
            // finds the id already present and is not added twice.
            if (!this.serverCardList.ContainsKey(cards[i].id) && !this._newCardIds.Contains(cards[i].id))
            {
                this._newCardIds.Add(cards[i].id);
            }

            this.AddServerCard(cards[i]);
            if (!this.syncCardDic.ContainsKey(cards[i].uuid))
            {
                this.syncCardDic.Add(cards[i].uuid, new Card(cards[i]));
            }
            else
            {
                this.syncCardDic[cards[i].uuid].Init(cards[i]);
            }
        }
    }

    private void _RemoveCardData(List<MSG.SyncCardMsg.CardData> cards)
    {
        if (cards == null)
        {
            return;
        }

        for (int i = 0, count = cards.Count; i < count; i++)
        {
            // When the local Card disagrees with the server record's id, the record is corrected
            // to the local id before RemoveServerCard. This order matters: it makes the removal
            // search the serverCardList bucket where AddServerCard filed the card.
            int oldId = (int)cards[i].id;
            if (this.syncCardDic.ContainsKey(cards[i].uuid))
            {
                if (oldId != this.syncCardDic[cards[i].uuid].card.id)
                {
                    RENMERIODebuger.LogError(string.Format("矫正 card id, 原id:{0}, 矫正为id:{1}", oldId, syncCardDic[cards[i].uuid].card.id));
                    cards[i].id = (uint)this.syncCardDic[cards[i].uuid].card.id;
                }
                this.syncCardDic.Remove(cards[i].uuid);
            }
            this.RemoveServerCard(cards[i]);
        }
    }
    private void _UpdateCardData(List<MSG.SyncCardMsg.CardData> cards)
    {
        if (cards == null)
        {
            return;
        }

        for (int i = 0, count = cards.Count; i < count; i++)
        {
            // Only the level is copied into the stored raw record, while the Card is fully
            // re-initialised from the new record. Uids with no Card are skipped.
            this.UpdateServerCard(cards[i]);
            if (this.syncCardDic.ContainsKey(cards[i].uuid))
            {
                this.syncCardDic[cards[i].uuid].Init(cards[i]);
            }
        }
    }

    /// <summary>
    /// Replaces any stored record with the same uuid instead of adding a second one. The new record
    /// always goes to the end of the list, which changes the order GetBreakCards uses to pick which
    /// copies to keep.
    /// </summary>
    public void AddServerCard(MSG.SyncCardMsg.CardData card)
    {
        if (this.serverCardList.ContainsKey(card.id))
        {
            int num = this.serverCardList[card.id].FindIndex(delegate(SyncCardMsg.CardData item)
            {
                return item.uuid == card.uuid;
            });

            if (num > -1)
            {
                this.serverCardList[card.id].RemoveAt(num);
            }

            this.serverCardList[card.id].Add(card);
        }
        else
        {
            List<MSG.SyncCardMsg.CardData> list = new List<MSG.SyncCardMsg.CardData>();
            list.Add(card);
            this.serverCardList.Add(card.id, list);
        }
    }

    /// <summary>
    /// When no record with the uuid is found, cardData stays null, Remove(null) changes nothing,
    /// and the list is kept. A list emptied by the removal drops its key.
    /// </summary>
    public void RemoveServerCard(MSG.SyncCardMsg.CardData card)
    {
        if (this.serverCardList.ContainsKey(card.id))
        {
            MSG.SyncCardMsg.CardData cardData = null;
            foreach (MSG.SyncCardMsg.CardData current in this.serverCardList[card.id])
            {
                if (current.uuid == card.uuid)
                {
                    cardData = current;
                    break;
                }
            }

            this.serverCardList[card.id].Remove(cardData);
            if (this.serverCardList[card.id].Count <= 0)
            {
                this.serverCardList.Remove(card.id);
            }
        }
    }

    /// <summary>
    /// Updates only the level of the matching record in place. An unknown card id or uuid is
    /// ignored.
    /// </summary>
    public void UpdateServerCard(MSG.SyncCardMsg.CardData card)
    {
        if (this.serverCardList.ContainsKey(card.id))
        {
            foreach (MSG.SyncCardMsg.CardData current in this.serverCardList[card.id])
            {
                if (current.uuid == card.uuid)
                {
                    current.level = card.level;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 皮肤修改请求
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="cardSkinId"></param>
    public void MSG_CHANGE_CARD_SKIN_REQ(uint cardId, uint cardSkinId)
    {
        // Changes nothing locally; the cache changes when MSG_CHANGE_CARD_SKIN_RES reports
        // success.
        MSG.ChangeCardSkinReqMsg changeCardSkinReqMsg = new MSG.ChangeCardSkinReqMsg();
        changeCardSkinReqMsg.cardid = cardId;
        changeCardSkinReqMsg.cardskinid = cardSkinId;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_CHANGE_CARD_SKIN_REQ, changeCardSkinReqMsg, GameSocketType.GameServer);
    }

    /// <summary>
    /// 分解卡牌
    /// </summary>
    public void MSG_CARDBREAKCARD_REQ(List<uint> uidList, MSG.BreakCardReqMsg.type breakType)
    {
        // Copies the uids in order and sends the break type as its uint value. The result arrives
        // in MSG_BREAK_SELL_CARD_RES.
        MSG.BreakCardReqMsg breakCardReqMsg = new MSG.BreakCardReqMsg();
        for (int i = 0; i < uidList.Count; i++)
        {
            breakCardReqMsg.carduuid.Add(uidList[i]);
        }

        breakCardReqMsg.breaktyep = (uint)breakType;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_BREAK_CARD_REQ, breakCardReqMsg, GameSocketType.GameServer);
    }

    public void MSG_CARDGROUP_NAME_REQ(int cardGroupID, string name)
    {
        // Only sends the request; the local name changes when MSG_CARDGROUP_NAME_RES reports
        // success.
        MSG.CardGroupNameReqMsg cardGroupNameReqMsg = new MSG.CardGroupNameReqMsg();
        cardGroupNameReqMsg.GroupID = (uint)cardGroupID;
        cardGroupNameReqMsg.GroupName = name;
        RENMERIODebuger.LogError(string.Format("groupId:{0}, name:{1}", cardGroupNameReqMsg.GroupID, cardGroupNameReqMsg.GroupName));
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_CARDGROUP_NAME_REQ, cardGroupNameReqMsg, GameSocketType.GameServer);
    }

    public void MSG_UPLEVEL_CARD_REQ(uint uid)
    {
        MSG.UplevelCardReqMsg uplevelCardReqMsg = new MSG.UplevelCardReqMsg();
        uplevelCardReqMsg.uuid = uid;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_UPLEVEL_CARD_REQ, uplevelCardReqMsg, GameSocketType.GameServer);
    }

    /// <summary>
    /// With isRecommond the ids are sent only as a recommend_cards string and CardUUID stays empty.
    /// Otherwise the uids are sent and recommend_cards is cleared. The stored deck is replaced when
    /// MSG_UPDATE_CARDGROUP_RES succeeds.
    /// </summary>
    public void MSG_UPDATE_CARDGROUP_REQ(uint groupId, List<uint> cardUId, bool isRecommond = false)
    {
        MSG.UpdateCardGroupReqMsg updateCardGroupReqMsg = new MSG.UpdateCardGroupReqMsg();
        updateCardGroupReqMsg.GroupID = groupId;
        if (isRecommond)
        {
            updateCardGroupReqMsg.recommend_cards = ToolUtils.CardgroupUInt2string(cardUId);
        }
        else
        {
            updateCardGroupReqMsg.CardUUID.AddRange(cardUId);
            updateCardGroupReqMsg.recommend_cards = string.Empty;
        }

        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_UPDATE_CARDGROUP_REQ, updateCardGroupReqMsg, GameSocketType.GameServer);
    }

    public void MSG_SELECT_INIT_CARD_GROUP(int cardGroupId)
    {
        MSG.msg_IntValue msg = new msg_IntValue();
        msg._value = cardGroupId;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_SELECT_INIT_CARD_GROUP, msg, GameSocketType.GameServer);
    }

    // 添加卡组
    public void SendAddCardGroup(string cardGroupName)
    {
        // A new deck is requested with id 0; the deck id used locally is the one returned in
        // MSG_CARDGROUP_MANAGE_RES.
        MSG_CARDGROUP_MANAGE_REQ(MSG.CardGroupManageReqMsg.Manage_TYPE.ADD, 0, cardGroupName);
    }
    // 删除卡组
    public void SendDeleteCardGroup(int groupID)
    {
        MSG_CARDGROUP_MANAGE_REQ(MSG.CardGroupManageReqMsg.Manage_TYPE.DEL, groupID, string.Empty);
    }

    /// <summary>
    /// Shared by the add and delete helpers. The manage type is sent as its uint value, and the
    /// response handler reads managetype 0 as add and 1 as delete.
    /// </summary>
    private void MSG_CARDGROUP_MANAGE_REQ(MSG.CardGroupManageReqMsg.Manage_TYPE type, int groupId = 0, string groupName = "")
    {
        MSG.CardGroupManageReqMsg cardGroupManageReqMsg = new MSG.CardGroupManageReqMsg();
        cardGroupManageReqMsg.Manage = (uint)type;
        cardGroupManageReqMsg.GroupID = (uint)groupId;
        cardGroupManageReqMsg.GroupName = groupName;
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_CARDGROUP_MANAGE_REQ, cardGroupManageReqMsg, GameSocketType.GameServer);
    }
    #endregion

    #region 网络消息处理
    /// <summary>
    /// Deserialises the notify payload as a create-character message and sends it straight back as
    /// MSG_CREATE_CHAR_REQ, leaving the card stores unchanged.
    /// </summary>
    private void MSG_NOTIFY_CREATE_CHAR(byte[] _msgData)
    {
        MSG.CreateCharReqMsg createCharReq = GameSocketManager.ProtoBuf_Deserialize<MSG.CreateCharReqMsg>(_msgData);
        Singleton<GameSocketManager>.Instance.SendMsg(MSG.MSG_TYPE.MSG_CREATE_CHAR_REQ, createCharReq, GameSocketType.GameServer);
    }

    private void MSG_SYNC_CARD(byte[] _msgData)
    {
        MSG.SyncCardMsg syncCardMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncCardMsg>(_msgData);
        // Type 0 loads the full list without a broadcast. Types 1, 2 and 3 add, remove or update
        // cards and broadcast only after the stores are updated, so listeners read the new data.
        // Any other type is ignored.
        switch (syncCardMsg.type)
        {
            case 0:
                this._InitCardData(syncCardMsg.cards);
                break;
            case 1:
                this._AddCardData(syncCardMsg.cards);
                Messenger.Broadcast(MSG_CARD.MSG_CARD_ADD.ToString());
                break;
            case 2:
                this._RemoveCardData(syncCardMsg.cards);
                Messenger.Broadcast(MSG_CARD.MSG_CARD_REMOVE.ToString());
                break;
            case 3:
                this._UpdateCardData(syncCardMsg.cards);
                Messenger.Broadcast(MSG_CARD.MSG_CARD_UPDATE.ToString());

                break;
        }
    }

    private void MSG_SYNC_CARD_SKIN(byte[] _msgData)
    {
        // Each entry replaces the whole cached entry for its card id. The skin update is broadcast
        // even when the message carried no entries.
        MSG.SyncCardSkinMsg syncCardSkinMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncCardSkinMsg>(_msgData);
        if (syncCardSkinMsg != null)
        {
            for (int i = 0; i < syncCardSkinMsg.cardskins.Count; i++)
            {
                if (this.skinDataDict.ContainsKey((int)syncCardSkinMsg.cardskins[i].card_id))
                {
                    this.skinDataDict[(int)syncCardSkinMsg.cardskins[i].card_id] = syncCardSkinMsg.cardskins[i];
                }
                else
                {
                    this.skinDataDict.Add((int)syncCardSkinMsg.cardskins[i].card_id, syncCardSkinMsg.cardskins[i]);
                }
            }

            Messenger.Broadcast(MSG_CARD.MSG_CARD_SKIN_UPDATE.ToString());
        }
    }

    private void MSG_SYNC_CARDGROUP(byte[] _msgData)
    {
        MSG.SyncCardGroupMsg syncCardGroupMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.SyncCardGroupMsg>(_msgData);
        // Reset first, so a message with no groups leaves the id at -1. Groups are merged, not
        // replaced: decks missing from the message stay, and the last group processed sets
        // _lastCardGroupId.
        this._lastCardGroupId = -1;
        for (int i = 0, count = syncCardGroupMsg.Group.Count; i < count; i++)
        {
            int num = (int)syncCardGroupMsg.Group[i].GroupID;
            if (this.syncCardGroup.ContainsKey(num))
            {
                this.syncCardGroup[num] = syncCardGroupMsg.Group[i];
            }
            else
            {
                this.syncCardGroup.Add(num, syncCardGroupMsg.Group[i]);
            }

            this._lastCardGroupId = num;
        }
        // Rebuilds the dictionary in ascending key order. Code that reads the first or iterates
        // decks, such as GetDefaultCardGroupID, sees them sorted by id.
        syncCardGroup = syncCardGroup.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);
    }
    private void MSG_CARDGROUP_MANAGE_RES(byte[] _msgData)
    {
        MSG.CardGroupManageResMsg cardGroupManageResMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.CardGroupManageResMsg>(_msgData);
        if (ToolUtils.CheckSucess(cardGroupManageResMsg.errorCode))
        {
            int num = (int)cardGroupManageResMsg.GroupID;
            // managetype 0 is an add and 1 is a delete; other values are only logged. A failed
            // errorCode skips everything, with no broadcast.
            if (cardGroupManageResMsg.managetype == 0u)
            {
                if (!this.syncCardGroup.ContainsKey(num))
                {
                    // The new deck has only its id and name and no cards. It is inserted and then
                    // the dictionary is re-sorted, as in the sync handler.
                    CardGroupData cardGroupData = new CardGroupData();
                    cardGroupData.GroupID = cardGroupManageResMsg.GroupID;
                    cardGroupData.GroupName = cardGroupManageResMsg.GroupName;

                    this.syncCardGroup.Add(num, cardGroupData);
                    this.syncCardGroup = this.syncCardGroup.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);

                    Messenger.Broadcast(MSG_CARD.MSG_CARD_GROUP_ADD.ToString());
                    // After the add event, a second event carries the new id, so the UI can open
                    // that deck.
                    Messenger.Broadcast<uint>(MSG_CARD.MSG_CARD_GROUP_LOOK.ToString(), cardGroupManageResMsg.GroupID);
                }
                else
                {
                    RENMERIODebuger.LogError("添加卡组id失败");
                }
            }
            else if (cardGroupManageResMsg.managetype == 1u)
            {
                if (this.syncCardGroup.ContainsKey(num))
                {
                    // Deleting does not reset _lastCardGroupId, so GetLastGroupData can then
                    // return null.
                    this.syncCardGroup.Remove(num);
                    Messenger.Broadcast(MSG_CARD.MSG_CARD_GROUP_DEL.ToString());
                }
                else
                {
                    RENMERIODebuger.LogError("删除卡组id失败");
                }
            }
            else
            {
                RENMERIODebuger.LogError("请添加其它消息类型处理方法");
            }
        }
    }

    private void MSG_UPDATE_CARDGROUP_RES(byte[] _msgData)
    {
        MSG.UpdateCardGroupResMsg updateCardGroupResMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.UpdateCardGroupResMsg>(_msgData);
        string tip = string.Empty;
        if (ToolUtils.CheckSucess(updateCardGroupResMsg.errorCode))
        {
            int num = (int)updateCardGroupResMsg.Group.GroupID;
            if (this.syncCardGroup.ContainsKey(num))
            {
                // The server's deck replaces the stored one whole, uids and recommend string
                // included. An id the client does not know is only logged.
                this.syncCardGroup[num] = updateCardGroupResMsg.Group;
                Messenger.Broadcast(MSG_CARD.MSG_CARD_GROUP_UPDATE.ToString());
            }
            else
            {
                RENMERIODebuger.LogError("查找不到对应卡组 id:" + num);
            }
        }
        else
        {
            // Error codes 1, 2 and 3 map to specific tips, and any other failure shows a generic
            // one.
            if (updateCardGroupResMsg.errorCode == 1u)
            {
                tip = TextUtil.Card_Repeat;
            }
            else if (updateCardGroupResMsg.errorCode == 2u)
            {
                tip = TextUtil.Card_Count_Limit_Tip;
            }
            else if (updateCardGroupResMsg.errorCode == 3u)
            {
                tip = TextUtil.Card_Color_Limit_Tip;
            }
            else
            {
                tip = TextUtil.Card_Other_Error;
            }
        }
        // tip is set only on failure, so a successful update shows no tooltip.
        if (!string.IsNullOrEmpty(tip))
        {
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, tip, null);
        }
    }

    private void MSG_CARDGROUP_NAME_RES(byte[] _msgData)
    {
        MSG.CardGroupNameResMsg cardGroupNameResMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.CardGroupNameResMsg>(_msgData);
        if (ToolUtils.CheckSucess(cardGroupNameResMsg.errorCode))
        {
            int num = (int)cardGroupNameResMsg.GroupID;
            if (this.syncCardGroup.ContainsKey(num))
            {
                // The name is changed on the stored deck object in place. Success for an unknown
                // id does nothing and shows no tip.
                this.syncCardGroup[num].GroupName = cardGroupNameResMsg.GroupName;
                TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, TextUtil.ChangeCardGroupName, null);
            }
        }
        else
        {
            RENMERIODebuger.LogError("卡组重命名失败");
        }

        // Broadcast on success and on failure, so listeners refresh either way.
        Messenger.Broadcast(MSG_CARD.MSG_CARD_GROUP_NAME_UPDATE.ToString());
    }

    private void MSG_CHANGE_CARD_SKIN_RES(byte[] _msgData)
    {
        MSG.ChangeCardSkinResMsg changeCardSkinResMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.ChangeCardSkinResMsg>(_msgData);
        if (ToolUtils.CheckSucess(changeCardSkinResMsg.errorCode))
        {
            CardSkinsData cardSkinDataById = this.GetCardSkinDataById((int)changeCardSkinResMsg.cardid);
            // Updates the cached skin entry in place. The matching request method never touches
            // the cache, so this is the only place a chosen skin takes effect outside a skin sync.
            cardSkinDataById.now_card_skin = changeCardSkinResMsg.cardskinid;
            Messenger.Broadcast(MSG_CARD.MSG_CARD_SKIN_UPDATE.ToString());
        }
    }

    private void MSG_SELECT_INIT_CARD_GROUP_RES(byte[] _msgData)
    {

        MSG.msg_IntValue msg_i = GameSocketManager.ProtoBuf_Deserialize<MSG.msg_IntValue>(_msgData);

        // Closes the initial deck choice UI, opens the deck reward UI for the chosen id, and then
        // reports guide step 10000.
        Singleton<UIManager>.Instance.CloseUI(UIType.CardGroupInitUI, false, false);
        CardGroupGetUI.Open(msg_i._value);
        Singleton<ProxyGuide>.Instance.MSG_ADD_GUIDE_NEW_FUN(10000);
    }

    /// <summary>
    /// 卡牌分解
    /// </summary>
    /// <param name="_msgData"></param>
    private void MSG_BREAK_SELL_CARD_RES(byte[] _msgData)
    {
        MSG.UseItemResMsg useItemResMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.UseItemResMsg>(_msgData);
        // errorCode is cast to uint so it can go through the same success check as the other
        // responses.
        if (ToolUtils.CheckSucess((uint)useItemResMsg.errorCode))
        {
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_fenjiekapai", 1, 1f, null, null);
            Messenger.Broadcast<MSG.UseItemResMsg>(MSG_MYCARD.BREAK_CARD.ToString(), useItemResMsg);
            Singleton<AwardManager>.Instance.Reward(useItemResMsg);
        }
        else
            TooltipUI.Instance.OpenTooltip(TooltipType.SmallTip, "一键分解错误！", (Action)null);
    }

    public void MSG_UPLEVEL_CARD_RES(byte[] _msgData)
    {
        uint num = 0u;
        MSG.UplevelCardResMsg uplevelCardResMsg = GameSocketManager.ProtoBuf_Deserialize<MSG.UplevelCardResMsg>(_msgData);
        if (ToolUtils.CheckSucess(uplevelCardResMsg.errorCode))
        {
            // The level gain is worked out before the stored level is overwritten. For example, a
            // card going from level 3 to 5 gives num 2.
            MSG.SyncCardMsg.CardData cardServerCardByUID = this.GetCardServerCardByUID(uplevelCardResMsg.CardUUID);
            num = uplevelCardResMsg.Level - cardServerCardByUID.level;
            cardServerCardByUID.level = uplevelCardResMsg.Level;
            if (this.syncCardDic.ContainsKey(uplevelCardResMsg.CardUUID))
            {
                // The raw record and the Card are both set to the new level, so queries over
                // either store agree.
                this.syncCardDic[uplevelCardResMsg.CardUUID].SetLv((int)uplevelCardResMsg.Level);
            }
            
            Messenger.Broadcast(MSG_CARD.MSG_CARD_UPDATE.ToString());
            Singleton<AudioManager>.Instance.PlaySound(AudioManager.MixerGroupType.UI, "UISfx_kapaishengji", 1, 1f, null, null);
            // Sends one analytics event per level gained, so a two-level jump logs two events.
            for (int i = 0; (long)i < (long)((ulong)num); i++)
            {
                TalkingDataMono.Instance.OnEvent("卡牌升级", new Dictionary<string, object>
                                              {{"用户id", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_id},
                                              {"用户昵称", Singleton<ProxyLogin>.Instance.GetDbPlayerData().player_name}});
            }
        }
        else
        {
            Debug.LogError("卡牌升级失败");
        }
    }

    // 卡组推荐数据
    public Dictionary<int, RecCardGroups> GetRecommendCardGroup()
    {
        // Builds one RecCardGroups for each key in the recommended deck config, keyed the same
        // way.
        Dictionary<int, RecCardGroups> result = new Dictionary<int, RecCardGroups>();
        Dictionary<int, RecommendCardGroup.recommendcardgroup> dict = RecommendCardGroup.GetDict();
        for(var enumerator = dict.GetEnumerator(); enumerator.MoveNext(); )
        {
            result.Add(enumerator.Current.Key, new RecCardGroups(enumerator.Current.Key));
        }
        return result;
    }

    public void ConvertRealCards(List<Card> convertCards)
    {
    }
    #endregion

    public void AddWeeklyCardGroups()
    {
        // Looks only at activities whose window_temp parses to 11. For a closed activity, every
        // deck id in its param_list is removed. For an open one, each id with a CardDeckConfig
        // entry that is not already present is added as a recommended deck. Decks added here are
        // not re-sorted into key order.
        List<MSG.msg_ActivityData> activityData = Singleton<ProxyActivity>.Instance._activitylist;
        if(activityData != null && activityData.Count > 0)
        {
            foreach(MSG.msg_ActivityData  activity in activityData)
            {
                if (!string.IsNullOrEmpty(activity.window_temp) && int.Parse(activity.window_temp) == 11)
                {

                    if (activity.is_open != 1 && activity.param_list != null && activity.param_list.Count > 0)
                    {
                        // remove card group
                        foreach(uint groupId in activity.param_list)
                        {
                            if (syncCardGroup.ContainsKey((int)groupId))
                            {
                                syncCardGroup.Remove((int)groupId);
                            }
                        }
                    }
                    if (activity.is_open == 1 && activity.param_list != null && activity.param_list.Count > 0)
                    {
						// 添加卡组
                        foreach (uint groupId in activity.param_list)
                        {
                            CardDeckConfig.carddeck cardDeck = CardDeckConfig.FindcarddeckById((int)groupId, false);
                            if (cardDeck != null && !syncCardGroup.ContainsKey((int)groupId))
                            {
                                CardGroupData cardData = new CardGroupData();
                                cardData.GroupID = groupId;
                                // The deck holds only a recommend string built from the config
                                // deck and no uids, so GetGroupCards returns level 1 clones for
                                // it.
                                cardData.recommend_cards = ToolUtils.Cardgroup2string(ToolUtils.GetCardDeck(cardDeck));
                                syncCardGroup.Add((int)groupId, cardData);
                            }
                        }
                    }
                }
            }
        }
        // Broadcast on every call, even when no activity matched and nothing changed.
        Messenger.Broadcast(MSG_CARD.MSG_WEEKLY_CARDGROUP.ToString());

    } 
    /// <summary>
    /// 获得周推荐卡组当中的不可用卡
    /// </summary>
    /// <param name="_weeklyCardGroup"></param>
    /// <returns></returns>
    public List<Card> GetWeeklyExemptCards(CardGroupData _weeklyCardGroup)
    {
        // Every card is cloned at level 1 with uid 9998, whatever the deck id, unlike
        // GetGroupCards, which picks the uid from the deck id. An empty recommend string gives an
        // empty list.
        List<Card> result = new List<Card>();
        if (_weeklyCardGroup.recommend_cards != string.Empty)
        {
            List<int> list2 = ToolUtils.FindCardDateByStrID(ToolUtils.ToHexCardGroup(_weeklyCardGroup.recommend_cards));
            if (list2 != null && list2.Count > 0)
            {
                foreach (int current in list2)
                {
                    Card cardClone = new Card(current, 1, 9998u, false, false);
                    if (cardClone != null)
                    {
                        result.Add(cardClone);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// 卡牌战斗力变化
    /// </summary>
    /// <param name="list1"></param>
    public void CardsFightChange(List<Card> list1)
    {
        // Shows the old and new fight values only when they differ, then stores the new value as
        // the baseline for the next comparison.
        int cardsFight = Singleton<ProxyExpedition>.Instance.getCardsFight(list1);
        if (cardsFight != this._myCardFight)
        {
            TooltipUI.Instance.OpenFightChangetip(this._myCardFight, cardsFight, null);
            this._myCardFight = Singleton<ProxyExpedition>.Instance.getCardsFight(list1);
        }
    }

    public void SetMyCardList(List<Card> list)
    {
        // Sets the baseline without any tip, so a later CardsFightChange compares against this
        // list.
        this._myCardFight = Singleton<ProxyExpedition>.Instance.getCardsFight(list);
    }

    public void ClearAllDatas()
    {
        // Resets the card, record and deck stores, the new-card marks, the fight baseline and the
        // last deck id. skinDataDict and _removeCardList are left as they are.
        this.syncCardDic.Clear();
        this.syncCardGroup.Clear();
        this.serverCardList.Clear();
        this._newCardIds.Clear();
        this._myCardFight = 0;
        this._lastCardGroupId = -1;
    }
}
