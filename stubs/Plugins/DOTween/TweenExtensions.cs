// Stands in for DOTween's settings and control extension methods (TweenSettingsExtensions,
// TweenExtensions): ease, delay, loops, callbacks, sequence building, and Kill/Complete/Goto and
// the state queries.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }
        public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) { return s.Put(s.duration, t); }
        public static Sequence Join(this Sequence s, Tween t) { return s.Put(s.LastStart, t); }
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
        public static void Goto(this Tween t, float to)
        {
            if (!t.active) return;
            t.delayElapsed = t.delay;
            t.StartIfNeeded();
            t.complete = false;
            t.RenderAt(to);
            if (t.elapsed >= t.FullDuration) t.Finish();
        }

        public static bool IsActive(this Tween t) { return t != null && t.active; }
        public static bool IsPlaying(this Tween t) { return t.active && t.playing && !t.complete; }
    }
}
