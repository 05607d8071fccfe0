// Stands in for the spine-runtimes / spine-unity parts the game names (Spine.Animation,
// AnimationState, TrackEntry; Spine.Unity.AnimationReferenceAsset, IAnimationStateComponent).
// Nothing is drawn here, so the animation state only keeps, per track, the entry that plays and
// the ones queued after it.
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        public Animation(string name) { Name = name; }
        public string Name { get; private set; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TimeScale { get; set; } = 1f;
        public TrackEntry Next { get; internal set; }
    }

    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            return tracks[trackIndex] = new TrackEntry { Animation = animation, Loop = loop };
        }

        /// <summary>Queues the animation after the last one on the track (or sets it on an empty track).</summary>
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null) return tracks[trackIndex] = new TrackEntry { Animation = animation, Loop = loop, Delay = delay };
            while (last.Next != null) last = last.Next;
            return last.Next = new TrackEntry { Animation = animation, Loop = loop, Delay = delay };
        }
    }
}

namespace Spine.Unity
{
    public interface IAnimationStateComponent
    {
        AnimationState AnimationState { get; }
    }

    /// <summary>An asset naming one animation of a skeleton.</summary>
    public class AnimationReferenceAsset : UnityEngine.ScriptableObject
    {
        Animation animation;
        public Animation Animation { get { return animation ?? (animation = new Animation(name)); } }
    }
}
