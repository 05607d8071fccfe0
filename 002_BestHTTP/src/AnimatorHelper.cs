/*
 * Extension helpers that find animation clips on an Animator's runtime controller by name and play
 * a clip once before falling back to a follow-up state. PlayOnce plays the requested clip. When
 * that clip differs from nextAni, PlayOnce arms the AnimatorOnce component on the animator's
 * GameObject, so its onComplete callback disables it and plays nextAni. The clip queries scan the
 * controller's clip list linearly and take the first name match.
 */
using UnityEngine;

public static class AnimatorHelper {
    public static void PlayOnce(this CharacterBase character, string ani, string nextAni = "standby") {
        if (character != null && character.Animator != null) {
            if (!string.IsNullOrEmpty(ani)) {
                AnimationClip clip = character.Animator.GetClip(ani);
                if (clip == null) {
                    RENMERIODebuger.LogError("查找不到对应的动画,Name:" + ani);
                    return;
                }
                character.Animator.Play(ani);
                // When ani equals nextAni no callback is armed, so the clip just keeps playing;
                // assigning onComplete replaces any callback left from an earlier call.
                if (ani != nextAni) {
                    AnimatorOnce once = character.Animator.gameObject.GetOnly<AnimatorOnce>();
                    once.enabled = true;
                    once.onComplete = () => {
                        once.enabled = false;
                        character.Animator.Play(nextAni);
                    };
                }
            } else {
                character.Animator.Play(nextAni);
            }
        } else {
            RENMERIODebuger.LogError("CharacterBase or CharacterBase.Animator is null");
        }
    }

    public static AnimationClip GetClip(this Animator animator, string clipName) {
        AnimationClip result = null;
        foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips) {
            if (clip.name == clipName) {
                result = clip;
                break;
            }
        }
        return result;
    }
    public static bool HasClip(this Animator animator, string clipName) {
        foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips) {
            if (clip.name == clipName) {
                return true;
            }
        }
        return false;
    }
    public static float GetClipTime(this Animator animator, string clipName) {
        AnimationClip clip = animator.GetClip(clipName);
        return clip == null ? 0 : clip.length;
    }
    public static float GetClipRemainTime(this Animator animator, string clipName, int frame) {
        AnimationClip clip = animator.GetClip(clipName);
        // Subtracts the elapsed seconds: a 2 s clip at 30 fps with frame 15 gives 2 - 15/30 = 1.5,
        // and the int frame divides as a float.
        return clip == null ? 0 : clip.length - frame / clip.frameRate;
    }
}
