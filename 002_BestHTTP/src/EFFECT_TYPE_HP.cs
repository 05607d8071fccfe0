/*
 * Applies a server-sent health change to the unit on a target cell. Init reads the change amount,
 * a second health value and an optional flag from the result data. Excute hits the cell's default
 * character, or the cell's ancient when there is no default character. When the flag is set, the
 * character hit is delayed through TimerManager while Lock_SummonerHitting is held, and
 * _battleFieldDefaultCharacterHit releases the lock when it runs.
 */
using UnityEngine;

public class EFFECT_TYPE_HP : EFFECT_BASE
{
    protected int _addHp;
    protected int _curHp;
    protected bool _piLao;

    private SceneGrid _targetSceneGrid;

    public EFFECT_TYPE_HP() { }

    public override void Init(MSG.msg_EffectResultData data, uint skillId)
    {
        base.Init(data, skillId);

        // 血量加
        _addHp = data.e_value;

        // 当前血量
        _curHp = data.ext_list[0];

        // 是否疲劳攻击 客户端特有的属性
        if (data.ext_list.Count > 1)
        {
            // Only a second entry equal to 1 sets the flag, and a missing second entry clears it.
            _piLao = data.ext_list[1] == 1 ? true : false;
        }
        else
        {
            _piLao = false;
        }
    }

    public override void Excute()
    {
        base.Excute();

        // 控制英雄数据
        // 控制格子数据
        if (_data.target.t_type == (uint)TARGET_TYPE.TARGET_HERO)
        {
            // This runs only for hero targets, and every other type falls through to End. The
            // server column and row are mapped to a local grid index before the lookup.
            _targetSceneGrid = Singleton<BattleManager>.Instance.SceneControl.MapControl.GetSceneGrid(BattleUtil.GetLocalGridIndex(new Vector2Int((int)_data.target.pos.column, (int)_data.target.pos.row)));

            if (_targetSceneGrid != null && _targetSceneGrid.GetDefaultCharacter() != null)
            {
                // The flagged path holds the lock, schedules the hit 1.5 s later and broadcasts
                // the owner's player id with the amount right away. End below still runs now, so
                // the next effect can start before the delayed hit lands.
                if (_piLao)
                {
                    Singleton<BattleManager>.Instance.Lock_SummonerHitting = true;

                    TimerManager.Instance.Excute(1.5f, _battleFieldDefaultCharacterHit);

                    var character = _targetSceneGrid.GetDefaultCharacter();
                    Messenger.Broadcast(MSG_UI.ON_DRAW_CARD_EMPTY.ToString(), (int)character.CharacterUtilData.PlayerId, _addHp);
                }
                else
                {
                    _battleFieldDefaultCharacterHit();
                }
            }
            else if (_targetSceneGrid != null && _targetSceneGrid.GetAncient() != null)
            {
                var code = _targetSceneGrid.GetAncient();

                _targetSceneGrid.GetAncient().OnHit(_addHp, _curHp, null, true, true);

                // A positive amount raises both treatment messages, so +3 broadcasts them and -3
                // does not.
                if (_addHp > 0)
                {
                    Messenger.Broadcast(MSG_BATTLE.ON_SELF_TREATMENT.ToString(), code.CharacterMoveBase.CurIndex);
                    Messenger.Broadcast(MSG_BATTLE.ON_ANY_TREATMENT.ToString());
                }
            }
            else
            {
                RENMERIODebuger.LogError("没有找到TargetData的格子或者英雄或者水晶");
                End();
                return;
            }

            // This marks an enemy hero hurt during the local player's round. It needs this
            // client's player to own the round, a Hero default character outside this player's
            // camp and a negative amount, so ancient targets never set it.
            if (Singleton<BattleManager>.Instance.BattleMode.PlayerIdInRound == Singleton<ProxyRoom>.Instance.GetMyPlayerData().player_id &&
                _targetSceneGrid != null && _targetSceneGrid.GetDefaultCharacter() != null &&
                _targetSceneGrid.GetDefaultCharacter().CharacterUtilData.CharacterType == CharacterType.Hero &&
                _targetSceneGrid.GetDefaultCharacter().CharacterUtilData.GroupId != Singleton<ProxyRoom>.Instance.GetMyPlayerData().camp_id)
            {
                if (_addHp < 0)
                {
                    Singleton<BattleManager>.Instance.BattleMode.OppoSummonerHurtInMyRound = true;
                }
            }
        }

        End();
    }

    private void _battleFieldDefaultCharacterHit()
    {
        // The lock is cleared before the null check, so it is released even if the character left
        // the cell during the delay. The character is read again from the stored grid at call
        // time.
        Singleton<BattleManager>.Instance.Lock_SummonerHitting = false;

        var character = _targetSceneGrid.GetDefaultCharacter();
        if (character == null)
        {
            return;
        }

        character.OnHit(_addHp, _curHp, null, true, true);

        if (_addHp > 0)
        {
            Messenger.Broadcast(MSG_BATTLE.ON_SELF_TREATMENT.ToString(), character.CharacterMoveBase.CurIndex);
            Messenger.Broadcast(MSG_BATTLE.ON_ANY_TREATMENT.ToString());
        }

        if (_piLao)
        {
            FxUtilData fxUtilData = new FxUtilData();
            fxUtilData.FxType = FxType.Normal;
            fxUtilData.ParentTrans = character.RootTrans;
            fxUtilData.Pos = new Vector3(0, 0, 0);
            fxUtilData.space = Space.Self;
            Singleton<BattleManager>.Instance.SceneFxControl.CreateFx(FxUtil.Fx_Default_Hit, fxUtilData);
        }

        // 根据血量改变更新数据
        BattleUtil.UpdatePropertyUpdateTypeByHealth(character);
    }
}
