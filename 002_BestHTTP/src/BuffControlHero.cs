/*
 * Hands a character to another player while attached. OnCreate reads the new player id and looks
 * up that player's camp in the battle-begin data. OnAdd saves the character's player and group ids
 * before overwriting them, and OnRemove restores them, refreshing the display each time.
 */
using UnityEngine;
using MSG;

public class BuffControlHero : BuffBase
{
    private uint _playerId;
    private uint _groupId;

    private uint _oldPlayerId;
    private uint _oldGroupId;

    public override void OnCreate(BUFF_EFFECT_TYPE buffType, msg_EffectResultData msg, uint skillId)
    {
        base.OnCreate(buffType, msg, skillId);
        // ext_list position 0 holds the buff type read by BuffFactory; position 1 holds the player
        // id.
        _playerId = (uint)_msg.ext_list[1];
        // If no player matches, _groupId keeps its previous value.
        for (int i = 0; i < Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.playerDatas.Count; i++)
        {
            if (Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.playerDatas[i].player_id == _playerId)
            {
                _groupId = Singleton<ProxyRoom>.Instance.NotifyBattleBeginMsg.playerDatas[i].camp_id;
                break;
            }
        }
    }
    public override void OnAdd(IPoolObject target, BuffControl buffCtrl)
    {
        base.OnAdd(target, buffCtrl);

        // Only character targets carry owner ids, so other targets skip the swap.
        if (_character == null) return;
        _oldGroupId = _character.CharacterUtilData.GroupId;
        _oldPlayerId = _character.CharacterUtilData.PlayerId;

        _character.CharacterUtilData.GroupId = _groupId;
        _character.CharacterUtilData.PlayerId = _playerId;
        _character.UpdateDisplay();
    }

    public override void OnRemove()
    {
        base.OnRemove();
        // Restores the ids after base.OnRemove has cleared the visual.
        if (_character == null) return;
        _character.CharacterUtilData.GroupId = _oldGroupId;
        _character.CharacterUtilData.PlayerId = _oldPlayerId;
        _character.UpdateDisplay();
        RENMERIODebuger.LogError("buff control hero");
    }
}
