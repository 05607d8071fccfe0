/*
 * Inspector holder for straight move settings; Init exposes their move type.
 */
using UnityEngine;

public class MoveParamStraghtMono : MoveParamMono
{
    public MoveParam_Straight MoveParam_Straight;

    public override void Init()
    {
        _moveBehaviorType = MoveParam_Straight.MoveBehaviorType;
    }
}
