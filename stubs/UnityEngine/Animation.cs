// Stand-in for the Unity engine: Animator and Animation. Nothing moves; they keep the state they
// are told to play, and an Animator's state info answers for that state (normalizedTime runs
// with the frames, so code that waits for a state to finish sees it finish after its length).
// An Animation's clip, when a prefab gives it one, runs its length and calls its events.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public AnimationClip this[string name] { get { AnimationClip c; m_Overrides.TryGetValue(name, out c); return c; } set { m_Overrides[name] = value; } }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1;
        public float frameRate { get; set; } = 60;
        public WrapMode wrapMode { get; set; }
        // The events the clip calls as it plays (time, method); a prefab writes them (PrefabLoader).
        internal readonly List<KeyValuePair<float, string>> m_Events = new List<KeyValuePair<float, string>>();
    }

    public enum WrapMode { Loop = 2 }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        // Unity's ease curve has flat tangents at both keys: a smoothstep between them.
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            var c = new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
            c.m_Smooth = true;
            return c;
        }
        [SerializeField] bool m_Smooth;
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    float t = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                    return m_Smooth ? Mathf.SmoothStep(keys[i - 1].value, keys[i].value, t) : Mathf.Lerp(keys[i - 1].value, keys[i].value, t);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        internal float m_Time, m_Length;
        public float normalizedTime { get { return m_Length > 0 ? m_Time / m_Length : 1; } }
        internal bool m_Loop;
        public bool loop { get { return m_Loop; } }
        public float speed { get { return 1; } }
        public bool IsName(string name) { return Animator.StringToHash(name) == m_Hash || Animator.StringToHash(name.Substring(name.LastIndexOf('.') + 1)) == m_Hash; }
    }

    public struct AnimatorClipInfo
    {
        internal AnimationClip m_Clip;
        public AnimationClip clip { get { return m_Clip; } }
    }

    public sealed class Animator : Behaviour
    {
        int m_State;
        string m_StateName;
        float m_StartTime;

        // The controller is an asset of the model's art, which has no file here: a blank one, no clips.
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        public float speed { get; set; } = 1;

        public static int StringToHash(string name) { return name == null ? 0 : name.GetHashCode(); }

        AnimationClip Clip()
        {
            var c = runtimeAnimatorController;
            if (c == null || m_StateName == null) return null;
            var o = c as AnimatorOverrideController;
            if (o != null && o[m_StateName] != null) return o[m_StateName];
            foreach (var clip in c.animationClips) if (clip != null && clip.name == m_StateName) return clip;
            return null;
        }
        public void Play(string stateName) { Play(stateName, -1, 0); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0); }
        public void Play(string stateName, int layer, float normalizedTime) { m_StateName = stateName; m_State = StringToHash(stateName); m_StartTime = Time.time; }
        public void PlayInFixedTime(string stateName) { Play(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            var clip = Clip();
            return new AnimatorStateInfo { m_Hash = m_State, m_Length = clip != null ? clip.length : 1, m_Time = (Time.time - m_StartTime) * speed, m_Loop = clip != null && clip.wrapMode == WrapMode.Loop };
        }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            var clip = Clip();
            return clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { m_Clip = clip } };
        }
        public void SetBool(string name, bool value) { }
        public void StopPlayback() { }
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class ScriptableObject : Object { }

    public class AnimationState
    {
        public float speed { get; set; } = 1;
    }

    // Its states would come from the clips set in the Inspector, which are art: it has none. Its
    // clip plays its length over the frames while the object is active, calling the clip's events
    // on the object's components (the methods by name, as Unity's animation events do).
    public sealed class Animation : Behaviour, IEnumerable
    {
        int m_Play;
        public AnimationClip clip { get; set; }
        public bool Play()
        {
            if (clip == null) return false;
            var c = clip;
            int play = ++m_Play;
            float t = 0;
            int next = 0;
            PlayerLoop.s_FrameTasks.Add(() =>
            {
                if (play != m_Play || m_Destroyed || gameObject == null) return false;
                if (!isActiveAndEnabled) return true;
                t += Time.deltaTime;
                for (; next < c.m_Events.Count && c.m_Events[next].Key <= t; next++)
                    foreach (var comp in gameObject.GetComponents<MonoBehaviour>())
                    {
                        var m = comp.GetType().GetMethod(c.m_Events[next].Value, Type.EmptyTypes);
                        if (m != null) { try { m.Invoke(comp, null); } catch (System.Reflection.TargetInvocationException e) { Debug.LogException(e.InnerException); } }
                    }
                return t < c.length || next < c.m_Events.Count;
            });
            return true;
        }
        public void Stop() { m_Play++; }
        public IEnumerator GetEnumerator() { return new AnimationState[0].GetEnumerator(); }
    }
}
