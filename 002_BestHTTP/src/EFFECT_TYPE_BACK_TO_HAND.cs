/*
 * Returns a card to a player's hand, or to the MuChang area when _showBaoPai is set, after an
 * optional hit animation on the hero the card came from. Init reads the target and the card
 * fields. Excute decides the source area and then either waits for the hero's OnHit to call
 * _overHandCallback or calls it directly. _overHandCallback finds or builds the BattleCard, moves
 * it in ProxyRoom, queues the move animation and ends the effect.
 */
using static Define;
using MSG;
using UnityEngine;

public class EFFECT_TYPE_BACK_TO_HAND : EFFECT_BASE
{
    uint _heroIdx;
    int _cardId;
    int _lv;
    uint _playerId;
    bool _showBaoPai;
    int _cardIndex;

    BattleCard _battleCard;

    BattleCardAreaType _battleCardAreaType;
    ChangeCardAreaType _changeCardAreaType;

    Vector3 _charPos;
    bool _hasPos;

    public override void Init(msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);
        _heroIdx = data.target.t_idx;
        _playerId = (uint)data.e_value;
        // With fewer than four ext_list values, the card id, level and index stay 0 and
        // _showBaoPai stays false.
        if (data.ext_list.Count >= 4)
        {
            _cardId = data.ext_list[0];
            _lv = data.ext_list[1];
            _showBaoPai = _data.ext_list[2] == 1 ? true : false;
            _cardIndex = _data.ext_list[3];
        }
    }

    public override void Excute()
    {
        base.Excute();
        RENMERIODebuger.LogError("_heroIdxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx : " + _heroIdx);
        if (_data.target.t_type == (uint)TARGET_TYPE.TARGET_HERO)
        {
            //获取hero
            CharacterBase tempCharacter = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId((int)_heroIdx);
            // Hero targets come from the battlefield; any other target type is treated as coming
            // from MuChang.
            _battleCardAreaType = BattleCardAreaType.BattleField;

            //处理对象死亡
            if (tempCharacter == null)
            {
                // No character was found, so the card is handled at once with no start position.
                _overHandCallback();
                _hasPos = false;
            }
            else
            {
                FxBase fxBase = Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.FxRecovery.ToString(), new FxUtilData()) as FxBase;
                fxBase.transform.position = tempCharacter.transform.position;

                // The hero's world position is saved so the card animation can start from it in UI
                // space.
                _charPos = tempCharacter.transform.position;
                _hasPos = true;
                // The card is handled only when OnHit invokes the callback, so the effect stays
                // open until then.
                tempCharacter.OnHit(-2, 0, _overHandCallback);
            }
        }
        else
        {
            _battleCardAreaType = BattleCardAreaType.MuChang;
            _overHandCallback();
            _hasPos = false;
        }
    }

    private void _overHandCallback()
    {
        // Player id 0 ends the effect without touching any card area.
        if (_playerId == 0)
        {
            End();
            return;
        }

        //找找这张卡是否已经存在了
        _battleCard = Singleton<ProxyRoom>.Instance.AllBattleCardAreasInfos[_playerId].FindByIndex((uint)_cardIndex);
        if (_battleCard == null)
        {
            //就创建一张新卡
            HandCardData data = new HandCardData();
            data.index = (uint)_cardIndex;
            data.cardid = (uint)_cardId;
            data.level = (uint)_lv;
            _battleCard = new BattleCard(_playerId, data, BattleCardAreaType.BattleField);
        }

        RENMERIODebuger.LogError("EFFECT_TYPE_BACK_TO_HAND : " + _cardIndex);

        //处理收回手牌数据
        if (_battleCardAreaType == BattleCardAreaType.BattleField)
        {
            if (_showBaoPai)
            {
                _changeCardAreaType = ChangeCardAreaType.BattleFieldToDrop;
            }
            else
            {
                _changeCardAreaType = ChangeCardAreaType.BattleFieldToHand;
            }
        }
        else
        {
            if (_showBaoPai)
            {
                _changeCardAreaType = ChangeCardAreaType.MuChangToDrop;
            }
            else
            {
                _changeCardAreaType = ChangeCardAreaType.MuChangToHand;
            }
        }

        Vector3 charPos = Vector3.zero;
        // The saved world position is turned into UI-local coordinates; without one, the move
        // starts at Vector3.zero.
        if (_hasPos)
        {
            charPos = BattleUtil.GetUILocalPosFromScene(_charPos);
        }

        RENMERIODebuger.LogError("_overHandCallback : " + charPos);

        //data
        string fxType = FxUtil.FxGiveCard_3;
        // Only the local player sees the hero or other card effect. Opponents always get
        // FxGiveCard_3.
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
        GiveCardData _giveCardData = new GiveCardData(charPos, fxType);

        //处理手牌数据
        //如果是保牌
        if (_showBaoPai)
        {
            //增加保牌
            Singleton<ProxyRoom>.Instance.HandleCard(BattleCardAreaType.MuChang, _playerId, _battleCard, _changeCardAreaType);
        }
        else
        {
            //增加手牌
            Singleton<ProxyRoom>.Instance.HandleCard(BattleCardAreaType.HandArea, _playerId, _battleCard, _changeCardAreaType);
        }
        //处理移动数据
        Singleton<ProxyRoom>.Instance.AddCardFromToInfos(_playerId, _battleCardAreaType, BattleCardAreaType.HandArea, _battleCard, _changeCardAreaType, _giveCardData);

        // UI listeners are notified before End lowers the lock count.
        Messenger.Broadcast(MSG_UI.MSG_UI_ON_EFFECT_RESULT_DRAG_CARD.ToString());

        End();
    }
}
