/*
 * Drives Spine animations from Mecanim: on state enter it fetches the Spine AnimationState from
 * the Animator's GameObject, may play a one-shot bridge animation picked by what the track is
 * currently playing, then sets or queues the state's own animation. The Animator layer index
 * serves as the Spine track index, and the state's speed and loop flag carry over.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
using Spine.Unity.Examples;
using Spine;
using UnityEngine.Serialization;

public class AnimationStateMecanimState : StateMachineBehaviour
{
    public AnimationReferenceAsset animation;

    [FormerlySerializedAs("transitions")]
    public List<AnimationTransition> fromTransitions = new List<AnimationTransition>();

    [System.Serializable]
    public struct AnimationTransition
    {
        public AnimationReferenceAsset from;
        public AnimationReferenceAsset transition;
    }

    Spine.AnimationState state;

    public void Initialize(Animator animator)
    {
        if (state == null)
        {
            var component = animator.GetComponent(typeof(IAnimationStateComponent)) as IAnimationStateComponent;
            state = component.AnimationState;
        }
    }

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (state == null)
            Initialize(animator);

        float speed = stateInfo.speed;

        var currentEntry = state.GetCurrent(layerIndex);
        bool setTransition = false;
        // The first matching entry wins, and its bridge animation replaces the current one without
        // looping.
        if (currentEntry != null && fromTransitions.Count > 0)
        {
            foreach (var t in fromTransitions)
            {
                if (currentEntry.Animation == t.from.Animation)
                {
                    var transitionEntry = state.SetAnimation(layerIndex, t.transition.Animation, false);
                    transitionEntry.TimeScale = speed;

                    setTransition = true;
                    break;
                }
            }
        }

        TrackEntry entry;
        // A delay of 0 queues the state animation to start when the bridge ends; without a bridge
        // it replaces the track at once.
        if (setTransition)
            entry = state.AddAnimation(layerIndex, animation.Animation, stateInfo.loop, 0f);
        else
            entry = state.SetAnimation(layerIndex, animation.Animation, stateInfo.loop);

        entry.TimeScale = speed;
    }
}
