/*
 * Moves a drawn card from the card heap into a player's hand or into the MuChang area. Init
 * resolves the player and the card when the effect is created. Excute hands the card to ProxyRoom,
 * records the move from CardHeap, and broadcasts a UI notice and a battle notice before ending.
 */
using UnityEngine;

public class EFFECT_TYPE_PICKCARD : EFFECT_BASE
{
    // 摸牌角色
    private uint _playerId;
    // 卡牌数据
    private BattleCard _cardData;
    // 摸牌类型
    private DrawBattleCardType _drawType = DrawBattleCardType.Draw;
    // 是否是先摸牌，后战牌的情况
    private bool _pickCardBeforeZhanCard = false;

    public EFFECT_TYPE_PICKCARD() { }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);

        // ext_list needs at least four entries, because index 3 is the drawing player's id. The
        // same id is also the key into AllBattleCardAreasInfos.
        _playerId = (uint)_data.ext_list[3];

        // 将卡牌放到手牌还是牧畅
        _drawType = _data.e_value == 1 ? DrawBattleCardType.Drop : DrawBattleCardType.Draw;

        // The card is looked up once, here, by the target index in that player's areas. The draw
        // type above treats only e_value 1 as Drop into MuChang and any other value as Draw into
        // the hand.
        _cardData = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[_playerId].FindByIndex(_data.target.t_idx);
    }

    public override void Excute()
    {
        base.Excute();

        // 手牌区摸牌
        if (_drawType == DrawBattleCardType.Draw)
        {
            Singleton<ProxyRoom>.Instance.HandleCard(Define.BattleCardAreaType.HandArea, _playerId, _cardData, ChangeCardAreaType.PickCardToHand);
            Singleton<ProxyRoom>.Instance.AddCardFromToInfos(_playerId, Define.BattleCardAreaType.CardHeap, Define.BattleCardAreaType.HandArea, _cardData, ChangeCardAreaType.PickCardToHand);
        }
        else if (_drawType == DrawBattleCardType.Drop)       // 牧畅区摸牌
        {
            Singleton<ProxyRoom>.Instance.HandleCard(Define.BattleCardAreaType.MuChang, _playerId, _cardData, ChangeCardAreaType.PickCardToDrop);
            Singleton<ProxyRoom>.Instance.AddCardFromToInfos(_playerId, Define.BattleCardAreaType.CardHeap, Define.BattleCardAreaType.MuChang, _cardData, ChangeCardAreaType.PickCardToDrop);
        }

        // 通知表现
        Messenger.Broadcast(MSG_UI.MSG_UI_ON_EFFECT_RESULT_DRAG_CARD.ToString());

        // 通知牧畅，棺材里面有那种效果的卡牌
        Messenger.Broadcast(MSG_BATTLE.ON_BATTLE_YUE_QIAN.ToString(), new Vector2Int(-1, -1));

        End();
    }
}
