/// <summary>
/// Moves a card from the card heap to the hand and notifies the UI. The card is found by the target
/// index in the card areas of the result's player.
/// </summary>
public class EFFECT_TYPE_TRANSITION_LEFT_CARD : EFFECT_BASE
{
    private uint _cardIdx;
    private int _cardId;
    private int _cardLv;

    public EFFECT_TYPE_TRANSITION_LEFT_CARD() { }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);

        _cardIdx = data.target.t_idx;

        _cardId = data.ext_list[0];

        _cardLv = data.ext_list[1];
    }

    public override void Excute()
    {
        base.Excute();

        // The card areas are keyed by the result's player_id, not by anything in the target.
        var cardData = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[(uint)_data.player_id].FindByIndex(_cardIdx);
        // A card missing from the area is skipped with no message, and the effect still ends.
        if (cardData != null)
        {
            // 通知界面，移动卡牌到手牌
            Messenger.Broadcast(MSG_UI.NOTIFY_YUEQIAN.ToString(), cardData);
            Singleton<ProxyRoom>.Instance.AddCardFromToInfos((uint)_data.player_id, Define.BattleCardAreaType.CardHeap, Define.BattleCardAreaType.HandArea, cardData, ChangeCardAreaType.YueQianToHand);
        }
        else
        {
        }

        End();
    }
}
