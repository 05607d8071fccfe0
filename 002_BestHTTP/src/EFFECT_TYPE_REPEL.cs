/*
 * Moves a hero to a destination cell through TriggerRepel with an OutQuart ease, and ends when
 * that movement calls back.
 */
using UnityEngine;

public class EFFECT_TYPE_REPEL : EFFECT_BASE
{
    private uint _heroIdx;
    private int _playerId;
    private Vector2Int _toPos;

    private CharacterBase _character;

    public EFFECT_TYPE_REPEL() { }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);

        RENMERIODebuger.LogError("EFFECT_TYPE_REPEL");

        _heroIdx = data.target.t_idx;
        _playerId = data.player_id;
        // The destination is the target cell, mapped from the server column and row to a local
        // grid index.
        _toPos = BattleUtil.GetLocalGridIndex(new Vector2Int((int)_data.target.pos.column, (int)_data.target.pos.row));

        // Hero index 0 leaves _character null, so Excute only calls End.
        if (_heroIdx == 0)
        {
            RENMERIODebuger.LogError("没有找到击退的英雄idx");
            return;
        }

        _character = Singleton<BattleManager>.Instance.SceneCharacterControl.FindCharacterByHeroId((int)_heroIdx);
    }

    public override void Excute()
    {
        base.Excute();

        if (_character == null)
        {
            End();
            return;
        }

        // End is the completion callback, so the effect chain waits for the movement to finish.
        _character.CharacterMoveBase.TriggerRepel(_toPos, DG.Tweening.Ease.OutQuart, 500f, End);
    }
}
