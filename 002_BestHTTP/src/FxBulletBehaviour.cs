/*
 * Moves a bullet effect from where it is now to a target. Trigger detaches the effect from its
 * parent, kills its tweens, restores the scale saved on the first flight and starts a move. The
 * end point is the target character's PointTrans, or else the target scene grid; if neither
 * resolves, the move is built with GetEndPointSuccess false. Update drives the move behaviour each
 * frame. On arrival the effect reports its attack, ends, shrinks to zero scale over
 * DisappearTimeIfBullet and goes back to its pool.
 */
using UnityEngine;
using DG.Tweening;
using MSG;

public class FxBulletBehaviour : FxBehaviourBase
{
    private SceneGrid _gridTarget;
    private MoveBehaviorBase _moveBehavior;
    private Vector3 _endPoint;
    private bool _getEndPointSuccess = true;
    private Vector3 _oldScale = Vector3.zero;

    public override void Trigger() {
        base.Trigger();
        _fx.transform.parent = null;
        _fx.transform.DOKill();
        if (!_oldScale.Equals(Vector3.zero)) {
            _fx.transform.localScale = _oldScale;
        }
        _startMove();
    }

    private void _startMove() {
        // Reset on every start so that a failed lookup on an earlier flight does not carry over to
        // this one.
        _getEndPointSuccess = true;
        CharacterBase target = BattleUtil.GetCharacterByTargetData(_fx.FxUtilData.BulletTarget);
        if (target == null) {
            _gridTarget = BattleUtil.GetSceneGridByTargetData(_fx.FxUtilData.BulletTarget);
            if (_gridTarget != null) {
                _endPoint = _gridTarget.transform.position;
            } else {
                _getEndPointSuccess = false;
            }
        } else if (target != null) {
            _endPoint = target.PointTrans.transform.position;
        } else {
            _getEndPointSuccess = false;
        }
        
        // The scale is captured only once, before any shrink. The exit tween drives the scale to
        // zero, so Trigger restores this saved value and a reused bullet keeps its first size.
        if (_oldScale.Equals(Vector3.zero)) {
            _oldScale = _fx.transform.localScale;
        }

        _moveBehavior = CreateMoveBehavior(_moveBehaviorType, _fx.FxUtilData.Speed, _fx.gameObject, _fx.transform.position, _endPoint, _onComplete, _moveParamMono, _getEndPointSuccess);
        _moveBehavior.StartMove();
    }

    private void _onComplete() {
        _fx.OnAttackOver();
        End();
        _fx.transform.DOKill();
        _fx.transform.DOScale(Vector3.zero, _fx.DisappearTimeIfBullet).OnComplete(_onComplete2);
    }

    private void _onComplete2() {
        _fx.Pool.UnSpawn(_fx);
    }

    public override void End() {
        base.End();
    }

    public override void Update() {
        base.Update();
        if (_moveBehavior != null) {
            _moveBehavior.Update();
        }
    }

    public MoveBehaviorBase CreateMoveBehavior(MoveBehaviorType type, float speed, GameObject moveObj, Vector3 startPoint, Vector3 endPoint, System.Action completeCallback, MoveParamMono paramMono, bool getEndPointSuccess) {
        // MoveBehaviorBase
        MoveBehaviorBase baseв = null;
        MoveParamBase moveParam = null;

        // When a MoveParamMono is present, its type replaces the type argument. Its own parameter
        // object is used only when its subclass matches the chosen behaviour; otherwise a default
        // parameter object is created.
        if (paramMono != null) {
            type = paramMono.MoveBehaviorType;
        }

        if (type == MoveBehaviorType.MoveStraight) {
            baseв = new MoveStraightBehavior();
            if (paramMono is MoveParamStraghtMono) {
                moveParam = (paramMono as MoveParamStraghtMono).MoveParam_Straight;
            } else {
                moveParam = new MoveParam_Straight();
            }
        } else if (type == MoveBehaviorType.MoveBezier) {
            baseв = new MoveBezierBehavior();
            if (paramMono is MoveParamBezierMono) {
                moveParam = (paramMono as MoveParamBezierMono).MoveParam_Bezier;
            } else {
                moveParam = new MoveParam_Bezier();
            }
        } else {
            baseв = new MoveStraightBehavior();
            moveParam = new MoveParam_Straight();
        }

        // A speed of zero keeps the speed already held in the parameter object.
        if (speed != 0) {
            moveParam.Speed = speed;
        }

        moveParam.MoveObject = moveObj;
        moveParam.StartPoint = startPoint;
        moveParam.EndPoint = endPoint;
        moveParam.GetEndPointSuccess = getEndPointSuccess;
        moveParam.CompleteCallback = completeCallback;
        baseв.Init(moveParam);
        return baseв;
    }
}
