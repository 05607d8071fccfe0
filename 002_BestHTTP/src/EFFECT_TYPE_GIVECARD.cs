/*
 * Gives a new card to a player. Init builds a BattleCard in the New area from the target index and
 * ext_list. Excute records the card in ProxyRoom as going to the hand, or to MuChang for a drop
 * draw. It then queues the move animation, with an effect type chosen by the card's owner and
 * type, and ends at once.
 */
using static Define;
using MSG;
using UnityEngine;

public class EFFECT_TYPE_GIVECARD : EFFECT_BASE
{
    uint _playerId;
    BattleCard _battleCard;
    DrawBattleCardType _drawType;

    public override void Init(msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);
        HandCardData card = new HandCardData();
        // ext_list holds the card id, the level and the player id in positions 0, 1 and 2; the
        // card index comes from the target.
        card.index = _data.target.t_idx;
        card.cardid = (uint)_data.ext_list[0];
        card.level = (uint)_data.ext_list[1];
        _playerId = (uint)_data.ext_list[2];
        _battleCard = new BattleCard(_playerId, card, BattleCardAreaType.New);
        // An e_value of 1 means a drop draw; any other value leaves the type at 0, which Excute
        // treats as a draw to the hand.
        _drawType = _data.e_value == 1 ? DrawBattleCardType.Drop : 0;
    }

    public override void Excute()
    {
        base.Excute();

        //给卡，显示在NEW区，然后直接动过去
        Vector3 pos = Vector3.zero;
        // The local player's cards get fx 1 for heroes and fx 2 for other cards; other players
        // always get fx 3. The move starts at Vector3.zero.
        string fxType = FxUtil.FxGiveCard_3;
        if (_playerId == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id)
        {
            if (_battleCard.Card.card.type == ((uint)Define.CardType.hero))
            {
                fxType = FxUtil.FxGiveCard_1;
            }
            else
            {
                fxType = FxUtil.FxGiveCard_2;
            }
        }
        else
        {
            fxType = FxUtil.FxGiveCard_3;
        }
        GiveCardData data = new GiveCardData(pos, fxType);

        if (_drawType == 0)
        {
            Singleton<ProxyRoom>.Instance.HandleCard(BattleCardAreaType.HandArea, _playerId, _battleCard, ChangeCardAreaType.GiveCardToHand);
            Singleton<ProxyRoom>.Instance.AddCardFromToInfos(_playerId, BattleCardAreaType.New, BattleCardAreaType.HandArea, _battleCard, ChangeCardAreaType.GiveCardToHand, data);
        }
        else if (_drawType == DrawBattleCardType.Drop)
        {
            Singleton<ProxyRoom>.Instance.HandleCard(BattleCardAreaType.MuChang, _playerId, _battleCard, ChangeCardAreaType.GiveCardToDrop);
            Singleton<ProxyRoom>.Instance.AddCardFromToInfos(_playerId, BattleCardAreaType.New, BattleCardAreaType.MuChang, _battleCard, ChangeCardAreaType.GiveCardToDrop, data);
        }

        Messenger.Broadcast(MSG_UI.MSG_UI_ON_EFFECT_RESULT_DRAG_CARD.ToString());

        End();
    }
}
