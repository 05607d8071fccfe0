/*
 * Changes the cost of cards in a player's hand while the buff is active, and undoes the change
 * when the buff is removed. OnCreate reads the cost change and an optional card type from the
 * effect message. OnAdd applies the change to matching hand cards and records them in
 * _toBattleCard. OnDrawCardToHand extends the change to newly drawn cards of the chosen type, and
 * OnRemove subtracts the same amount from recorded cards still in hand. Each of these paths
 * broadcasts UPDATE_CARD_COST_DISPLAY so the shown costs refresh.
 */
using MSG;
using System.Collections.Generic;
using UnityEngine;

public class BuffRateRelief : BuffBase
{
    private int _addCost;
    private Define.CardType _cardType;

    /// <summary>
    /// Cards whose cost this buff has changed. OnRemove reverses only these, and OnDrawCardToHand
    /// checks this list so a slot is not changed twice.
    /// </summary>
    private List<BattleCard> _toBattleCard = new List<BattleCard>();

    public BuffRateRelief()
    {

    }

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, MSG.msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
        // ext_list index 1 is the signed cost change and index 2 is the card type. Without index
        // 2, _cardType keeps its default value.
        _addCost = _msg.ext_list[1];
        if (_msg.ext_list.Count >= 3)
        {
            _cardType = (Define.CardType)_msg.ext_list[2];
        }

        Debug.LogError("减少法术\t\t" + _addCost + "\t\t");
    }

    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        // Cleared before filling so that OnRemove only reverses changes made by this OnAdd.
        _toBattleCard.Clear();
        if(_battleCardItem != null)
        {
            // Matches by hand slot: the card whose HandCardIndex equals the targeted item's Index
            // gets the change.
            foreach (var card in Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_msg.player_id].AllBattleCards[Define.BattleCardAreaType.HandArea])
            {
                if (_battleCardItem.Index == card.HandCardIndex)
                {
                    card.AddCost(_addCost);
                    _toBattleCard.Add(card);
                }
            }
        }
        else if (_battleOppoCardItem != null)
        {
            foreach (var card in Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_msg.player_id].AllBattleCards[Define.BattleCardAreaType.HandArea])
            {
                if (_battleOppoCardItem.Index == card.HandCardIndex)
                {
                    card.AddCost(_addCost);
                    _toBattleCard.Add(card);
                }
            }
        }
        else if (_character != null)
        {
            // With a character target, every hand card of _cardType is changed instead of a single
            // slot.
            foreach (var card in Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_msg.player_id].AllBattleCards[Define.BattleCardAreaType.HandArea])
            {
                if ((int)_cardType == card.Card.card.type)
                {
                    card.AddCost(_addCost);
                    _toBattleCard.Add(card);
                }
            }
        }

        Messenger.Broadcast(MSG_UI.UPDATE_CARD_COST_DISPLAY.ToString(), (uint)_msg.player_id);


        // When there is no character or SceneGrid, the draw listener is released, so only
        // character-targeted buffs keep changing newly drawn cards.
        if (_character == null || SceneGrid == null)
            ReleaseListener();
    }

    public override void OnRemove()
    {
        base.OnRemove();

        // A player id of 0 logs and returns without reversing anything or refreshing the display.
        if (_msg.player_id == 0)
        {
            RENMERIODebuger.LogError(string.Empty);
            return;
        }

        // If the player or their hand area is no longer present, removal ends without
        // broadcasting.
        if (!Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos.ContainsKey((uint)_msg.player_id))
            return;

        if (!Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_msg.player_id].AllBattleCards.ContainsKey(Define.BattleCardAreaType.HandArea))
            return;

        List<BattleCard> curCards = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_msg.player_id].AllBattleCards[Define.BattleCardAreaType.HandArea];

        for (int i = 0; i < _toBattleCard.Count; i++)
        {
            // Cards that have left the hand are skipped, and their cost is not reversed.
            if (curCards.Contains(_toBattleCard[i]))
            {
                _toBattleCard[i].AddCost(-_addCost);
            }
        }

        Messenger.Broadcast(MSG_UI.UPDATE_CARD_COST_DISPLAY.ToString(), (uint)_msg.player_id);
    }

    public override bool AddListener()
    {
        if (base.AddListener())
        {
            Messenger.AddListener<BattleCard>(MSG_UI.MSG_UI_ON_DRAW_CARD_TO_HAND.ToString(), OnDrawCardToHand);
            return true;
        }
        return false;
    }

    public override bool ReleaseListener()
    {
        if (base.ReleaseListener())
        {
            Messenger.RemoveListener<BattleCard>(MSG_UI.MSG_UI_ON_DRAW_CARD_TO_HAND.ToString(), OnDrawCardToHand);
            return true;
        }
        return false;
    }
    
    public void OnDrawCardToHand(BattleCard battleCard)
    {
        if (battleCard == null)
        {
            return;
        }

        if (_msg.player_id != (int)battleCard.PlayerId)
        {
            return;
        }

        // A drawn card whose HandCardIndex matches an already tracked card is ignored, so the same
        // slot is not changed again.
        for (int i = 0; i < _toBattleCard.Count; i++)
        {
            if (_msg.player_id == (int)battleCard.PlayerId)
            {
                if (_toBattleCard[i].HandCardIndex == battleCard.HandCardIndex)
                {
                    return;
                }
            }
        }

        // The card is looked up again by index in the player's areas and gets the change only when
        // its type equals _cardType. For example, an _addCost of -1 turns a cost 3 card into 2.
        BattleCard card = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_msg.player_id].FindByIndex(battleCard.HandCardIndex);
        if (card != null)
        {
            if ((int)_cardType == card.Card.card.type)
            {
                card.AddCost(_addCost);
                _toBattleCard.Add(card);
            }
        }
        Messenger.Broadcast(MSG_UI.UPDATE_CARD_COST_DISPLAY.ToString(), (uint)_msg.player_id);
    }
}
