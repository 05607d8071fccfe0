// Stands in for DOTween's static entry points (DG.Tweening.DOTween), its option enums and its
// ease curves: the eases the game names (and their In/Out/InOut siblings) are evaluated here.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InQuart, OutQuart, InOutQuart, InBack, OutBack, InOutBack, Flash, InFlash, OutFlash, InOutFlash }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D }
    public enum AxisConstraint { None, X, Y, Z }

    public static class DOTween
    {
        /// <summary>Scales the time of every tween.</summary>
        public static float timeScale = 1f;

        public static Sequence Sequence() { return new Sequence(); }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () => { float a = getter(); return e => setter(a + (endValue - a) * e); });
        }

        /// <summary>A tween of no target: setter gets the value from startValue to endValue.</summary>
        public static Tweener To(Action<float> setter, float startValue, float endValue, float duration)
        {
            return new Tweener(null, duration, () => e => setter(startValue + (endValue - startValue) * e));
        }

        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float a = getter().a;
                return e => { var c = getter(); c.a = a + (endValue - a) * e; setter(c); };
            });
        }

    }

    internal static class EaseCurve
    {
        const float Overshoot = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.Unset:
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
                case Ease.InOutQuart: { if (t < 0.5f) return 8f * t * t * t * t; float u = t - 1f; return 1f - 8f * u * u * u * u; }
                case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
                case Ease.OutBack: { float u = t - 1f; return u * u * ((Overshoot + 1f) * u + Overshoot) + 1f; }
                case Ease.InOutBack:
                    {
                        float s = Overshoot * 1.525f, u = t * 2f;
                        if (u < 1f) return 0.5f * (u * u * ((s + 1f) * u - s));
                        u -= 2f;
                        return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                    }
                // The flash eases blink the value on its way; the way itself follows these curves.
                case Ease.Flash: return Flash(t, t);
                case Ease.InFlash: return Flash(t, t * t);
                case Ease.OutFlash: return Flash(t, -t * (t - 2f));
                case Ease.InOutFlash: return Flash(t, t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f);
            }
            return t;
        }

        /// <summary>Two blinks: the value drops back towards the start halfway through each, and
        /// lands on the end.</summary>
        static float Flash(float t, float way)
        {
            if (t >= 1f) return 1f;
            float blink = (float)Math.Abs(Math.Sin(t * Math.PI * 2));
            return way * (1f - 0.5f * blink * (1f - t));
        }
    }
}
