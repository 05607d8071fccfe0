// Stands in for DOTween's settings and control extension methods (TweenSettingsExtensions,
// TweenExtensions): ease, delay, loops, auto-kill, id, callbacks, sequence building, and
// Kill/Complete/Goto and the state queries.
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { t.onKill = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { return s.Put(s.duration, t, null); }
        public static Sequence Join(this Sequence s, Tween t) { return s.Put(s.LastStart, t, null); }
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) { return s.Put(atPosition, t, null); }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { return s.Put(s.duration, null, callback); }
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false) { TweenManager.Kill(t, complete); }

        public static void Complete(this Tween t)
        {
            if (!t.active || t.complete) return;
            t.StartIfNeeded();
            t.RenderAt(t.loops < 0 ? t.duration : t.FullDuration);
            t.Finish();
        }

        /// <summary>Sends the tween to a time after its delay; from there it goes on as it was
        /// (the game's text tweens skip the part already shown and type the rest).</summary>
        public static void Goto(this Tween t, float to, bool andPlay = false)
        {
            if (!t.active) return;
            t.delayElapsed = t.delay;
            t.StartIfNeeded();
            t.complete = false;
            t.RenderAt(to);
            if (andPlay) t.playing = true;
            if (t.elapsed >= t.FullDuration) t.Finish();
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsPlaying(this Tween t) { return t.active && t.playing && !t.complete; }
    }
}
