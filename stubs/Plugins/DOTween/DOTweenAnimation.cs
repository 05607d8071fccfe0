// Stands in for DOTween Pro's DOTweenAnimation component (an animation set up in the Inspector).
// The game only holds a reference to one, so it is a plain component.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour { }
}
