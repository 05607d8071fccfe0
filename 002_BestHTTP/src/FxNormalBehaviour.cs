/*
 * Reports an effect's hit either at once or after DelayHitWhenHit seconds. While the delay runs,
 * the effect holds one count on BattleManager's Lock_DelayHitWhenHit_Count. The count is released
 * when the delay elapses or when End runs.
 */
using UnityEngine;

public class FxNormalBehaviour : FxBehaviourBase
{
    private bool _attackOver;
    private bool _triggerrrrr;

    public override void Trigger() {
        base.Trigger();
        _attackOver = false;
        if (_fx.FxUtilData.DelayHitWhenHit <= 0) {
            _fx.OnAttackOver();
            _attackOver = true;
            End();
        } else {
            _lockDelayHit();
        }
    }

    private void _lockDelayHit() {
        // The _triggerrrrr flag pairs each lock with one unlock, so repeated Trigger or End calls
        // change the count at most once in each direction.
        if (!_triggerrrrr) {
            Singleton<BattleManager>.Instance.Lock_DelayHitWhenHit_Count++;
            _triggerrrrr = true;
        }
    }

    private void _unlockDelayHit() {
        if (_triggerrrrr) {
            Singleton<BattleManager>.Instance.Lock_DelayHitWhenHit_Count--;
            _triggerrrrr = false;
        }
    }

    public override void End() {
        base.End();
        _unlockDelayHit();
    }

    public override void Update() {
        base.Update();
        if (!_attackOver && _timing >= _fx.FxUtilData.DelayHitWhenHit) {
            _unlockDelayHit();
            _fx.OnAttackOver();
            _attackOver = true;
            End();
        }
    }
}
