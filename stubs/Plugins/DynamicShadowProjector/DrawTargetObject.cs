// Stands in for the Dynamic Shadow Projector asset's DrawTargetObject (renders a target's shadow
// into a projector texture): nothing is drawn here, so it only keeps its target.
using UnityEngine;

namespace DynamicShadowProjector
{
    public class DrawTargetObject : MonoBehaviour
    {
        public Transform target;
    }
}
