/*
 * Carries the settings used to create one effect. These include movement type and speed, parent
 * and position, rotation, lifetime, layer change, hit delay and the target a bullet flies to. All
 * fields are hidden in the Inspector. SetDynamicsData parents the effect and then places it.
 */
using UnityEngine;
using System;
using MSG;

[Serializable]
public class FxUtilData
{
    [HideInInspector]
    public MoveBehaviorType MoveBehaviorType;
    [HideInInspector]
    public CharacterBase Character;
    [HideInInspector]
    public SceneGrid SceneGrid;    
    [HideInInspector]
    public BattleCardItem BattleCardItem;
    [HideInInspector]
    public BattleOppoCardItem BattleOppoCardItem;
    [HideInInspector]
    public int LiftTime = -1;
    [HideInInspector]
    public Transform ParentTrans;
    [HideInInspector]
    public Vector3 Pos;
    [HideInInspector]
    public float Speed = 10f;
    [HideInInspector]
    public FxType FxType = FxType.Normal;
    [HideInInspector]
    public UnityEngine.Space space = Space.Self;
    [HideInInspector]
    public bool RandomRotate;
    [HideInInspector]
    public int RotateValue;
    [HideInInspector]
    public System.Action<IPoolObject> OnAttackOver;
    [HideInInspector]
    public TargetData BulletTarget;
    [HideInInspector]
    public bool MirrorWhenOppo;
    [HideInInspector]
    public int ChangeLayer = -1;
    [HideInInspector]
    public float DelayHitWhenHit;

    public void SetDynamicsData(FxBase fx) {
        fx.transform.SetParent(ParentTrans);
        // Position is set after parenting, so a local Pos is measured from ParentTrans; a null
        // ParentTrans puts the effect at the scene root.
        if (space == Space.World) {
            fx.transform.position = Pos;
        } else {
            fx.transform.localPosition = Pos;
        }
    }
}
