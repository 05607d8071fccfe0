/*
 * Base component whose MoveBehaviorType is set by subclass Init overrides.
 */
using UnityEngine;

public class MoveParamMono : MonoBehaviour
{
    protected MoveBehaviorType _moveBehaviorType;

    public MoveBehaviorType MoveBehaviorType
    {
        get { return _moveBehaviorType; }
    }

    public virtual void Init()
    {
        
    }
}
