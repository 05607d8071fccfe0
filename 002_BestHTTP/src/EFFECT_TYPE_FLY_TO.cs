/*
 * Moves a hero to a target cell. Init resolves the character by hero index, and Excute starts a
 * linear repel tween toward the cell; the effect ends only when the tween calls End.
 */
using static Define;
using UnityEngine;

public class EFFECT_TYPE_FLY_TO : EFFECT_BASE
{
    uint _heroIdx;
    int _playerId;
    Vector2Int _toPos;

    CharacterBase _character;

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);
        _heroIdx = data.target.t_idx;
        _playerId = data.player_id;
        _toPos = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_data.target.pos.column, (int)_data.target.pos.row));
        if (_heroIdx == 0)
        {
            RENMERIODebuger.LogError("没有找到瞬移的英雄idx");
            return;
        }
        // The character is resolved at Init time, which is when the factory creates the effect,
        // not when the effect starts.
        _character = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId((int)_heroIdx);

    }

    public override void Excute()
    {
        base.Excute();

        _character.CharacterMoveBase.TriggerRepel(_toPos, DG.Tweening.Ease.Linear, 2000, End);
    }
}
