/*
 * Inspector holder for Bézier move settings; Init exposes their move type.
 */
using UnityEngine;

public class MoveParamBezierMono : MoveParamMono
{
    public MoveParam_Bezier MoveParam_Bezier;

    public override void Init()
    {
        _moveBehaviorType = MoveParam_Bezier.MoveBehaviorType;
    }
}
