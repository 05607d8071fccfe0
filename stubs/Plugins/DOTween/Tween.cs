// Stands in for DOTween's tweens (DG.Tweening.Tween, Tweener, Sequence) and its update loop:
// every tween is driven frame by frame from the Update of a hidden DontDestroyOnLoad GameObject,
// with its delay, loops, ease and the OnUpdate/OnComplete callbacks. A sequence drives the tweens
// put into it on its own time line.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        public float timeScale = 1f;
        internal object target;
        internal float delay, duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool playing = true, active = true, started, complete;
        internal float elapsed, delayElapsed;
        internal Sequence parent;
        internal TweenCallback onUpdate, onComplete;

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }

        /// <summary>Takes the start values (on the first frame after the delay).</summary>
        internal abstract void Startup();
        internal abstract void Render(float t, int loop);

        internal void StartIfNeeded()
        {
            if (started) return;
            started = true;
            Startup();
        }

        /// <summary>Shows the tween as it is `elapsed` seconds after its delay.</summary>
        internal void RenderAt(float time)
        {
            elapsed = Mathf.Min(Mathf.Max(time, 0f), FullDuration);
            if (duration <= 0f) { Render(1f, 0); return; }
            int loop = (int)(elapsed / duration);
            float local = elapsed - loop * duration;
            if (elapsed >= FullDuration) { loop = loops - 1; local = duration; }
            float t = local / duration;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            Render(t, loop);
        }

        /// <summary>One frame of a tween driven by the player loop (not inside a sequence).</summary>
        internal void Advance(float dt)
        {
            if (!active || !playing || complete) return;
            if (target is UnityEngine.Object o && o == null) { TweenManager.Kill(this, false); return; }
            dt *= timeScale;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            StartIfNeeded();
            if (!active) return;
            RenderAt(elapsed + dt);
            onUpdate?.Invoke();
            if (active && elapsed >= FullDuration) Finish();
        }

        internal void Finish()
        {
            complete = true;
            playing = false;
            onComplete?.Invoke();
            // A finished top-level tween is always killed here, which matches DOTween's default,
            // but this stub has no way to keep it alive the way DOTween's SetAutoKill(false) does.
            if (parent == null) TweenManager.Kill(this, false);
        }

        internal virtual void Reset()
        {
            elapsed = delayElapsed = 0f;
            complete = false;
        }
    }

    /// <summary>A tween of one value: Startup reads the current value and returns the setter of
    /// the eased progress.</summary>
    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            TweenManager.Add(this);
        }

        internal override void Startup() { apply = startup(); }
        internal override void Render(float t, int loop) { apply(EaseCurve.Evaluate(ease, t)); }
    }

    public sealed class Sequence : Tween
    {
        readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        float lastStart;
        int lastLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
            TweenManager.Add(this);
        }

        internal Sequence Put(float at, Tween tween)
        {
            TweenManager.Remove(tween);
            tween.parent = this;
            lastStart = at;
            duration = Mathf.Max(duration, at + tween.delay + tween.FullDuration);
            items.Add((at, tween));
            return this;
        }

        internal float LastStart { get { return lastStart; } }

        internal override void Startup() { }

        internal override void Render(float t, int loop)
        {
            float time = t * duration;
            if (loop != lastLoop) { lastLoop = loop; foreach (var i in items) i.tween.Reset(); }
            foreach (var (at, tween) in items)
            {
                if (!active) return;
                if (time < at || tween.complete || !tween.active) continue;
                float local = time - at - tween.delay;
                if (local < 0f) continue;
                tween.StartIfNeeded();
                tween.RenderAt(local);
                tween.onUpdate?.Invoke();
                if (tween.elapsed >= tween.FullDuration) tween.Finish();
            }
        }

        internal override void Reset()
        {
            base.Reset();
            lastLoop = 0;
            foreach (var i in items) i.tween.Reset();
        }

        internal void KillChildren()
        {
            foreach (var i in items)
                if (i.tween.active) { i.tween.active = false; (i.tween as Sequence)?.KillChildren(); }
        }
    }

    /// <summary>Holds the running tweens; its hidden GameObject's Update advances them.</summary>
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent driver;

        internal static void Add(Tween t)
        {
            if (driver == null)
            {
                tweens.Clear(); // a destroyed driver means the engine was reset: those tweens belonged to the old world
                var go = new GameObject("[DOTween]");
                go.hideFlags = HideFlags.HideAndDontSave;
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        internal static void Update(float dt)
        {
            foreach (var t in tweens.ToArray()) t.Advance(dt * DOTween.timeScale);
        }

        internal static void Kill(Tween t, bool complete)
        {
            if (!t.active) return;
            if (complete && !t.complete)
            {
                t.StartIfNeeded();
                t.RenderAt(t.loops < 0 ? t.duration : t.FullDuration);
                t.complete = true;
                t.onComplete?.Invoke();
            }
            t.active = false;
            t.playing = false;
            tweens.Remove(t);
            (t as Sequence)?.KillChildren();
        }

        internal static int KillWhere(Func<Tween, bool> match, bool complete)
        {
            var found = tweens.FindAll(t => match(t));
            foreach (var t in found) Kill(t, complete);
            return found.Count;
        }
    }

    public sealed class DOTweenComponent : MonoBehaviour
    {
        /// <summary>
        /// Tweens advance only here, on Update, using the scaled Time.deltaTime. DOTween's own
        /// component can also run tweens on LateUpdate or FixedUpdate, or on unscaled time, when
        /// they are set up that way.
        /// </summary>
        void Update() { TweenManager.Update(Time.deltaTime); }
    }
}
