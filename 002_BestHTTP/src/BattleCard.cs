/*
 * Wraps one hand card for use in battle. The constructor copies the player id and hand index and
 * builds a Card from the hand data's card id and level. It also sets the target type to hand card,
 * and the other methods pass their work on to that Card.
 */
using System;
using UnityEngine;
using DG.Tweening;
using MSG;

[Serializable]
public class BattleCard
{
    public uint PlayerId;
    public uint HandCardIndex;
    public Card Card;
    public TARGET_CARD_TYPE TARGET_CARD_TYPE;
    public CardSpecialType CardSpecialType;
    public Define.BattleCardAreaType AreaType;
    public object ExtParam;

    public BattleCard(uint playerId, HandCardData handCardData, Define.BattleCardAreaType areaType = Define.BattleCardAreaType.New) {
        PlayerId = playerId;
        HandCardIndex = handCardData.index;
        Card = new Card((int)handCardData.cardid, (int)handCardData.level, 0u, false, false);
        TARGET_CARD_TYPE = TARGET_CARD_TYPE.TARGET_HAND_CARD;
        AreaType = areaType;
    }

    public void ResetCard(uint cardId, uint level) {
        // Swaps in the new id and level while passing back the Card's current Uid, IsMark and
        // IsBind values.
        Card.Init((int)cardId, (int)level, Card.Uid, Card.IsMark, Card.IsBind);
    }

    public void AddCost(int addCost) {
        Card.AddCost(addCost);
    }
}
