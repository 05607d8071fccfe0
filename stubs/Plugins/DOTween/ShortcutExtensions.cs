// Stands in for DOTween's shortcut extensions (DO... on Transform, RectTransform, Camera,
// Material, Graphic, Image, Text, CanvasGroup): each makes a tween whose target is the component, reading
// the start value when the tween starts and writing the eased value every frame.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Each shortcut records its start value when the tween starts and then applies a lerp toward
    /// the end value for every eased fraction e. Rotations take the short way on each axis, and
    /// jumps, paths, shakes and typed text use simple curves of their own.
    /// </summary>
    public static class ShortcutExtensions
    {
        static float L(float a, float b, float e) { return a + (b - a) * e; }
        static Vector3 L(Vector3 a, Vector3 b, float e) { return new Vector3(L(a.x, b.x, e), L(a.y, b.y, e), L(a.z, b.z, e)); }
        static Vector2 L(Vector2 a, Vector2 b, float e) { return new Vector2(L(a.x, b.x, e), L(a.y, b.y, e)); }
        static Color L(Color a, Color b, float e) { return new Color(L(a.r, b.r, e), L(a.g, b.g, e), L(a.b, b.b, e), L(a.a, b.a, e)); }
        static float Snap(float v, bool snapping) { return snapping ? (float)Math.Round(v) : v; }
        static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v; }

        static Tweener Vec3(object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, bool snapping = false)
        {
            return new Tweener(target, duration, () => { var a = get(); var b = end(a); return e => set(Snap(L(a, b, e), snapping)); });
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenManager.KillWhere(t => ReferenceEquals(t.target, target), complete);
        }

        public static int DOKill(this Material target)
        {
            return TweenManager.KillWhere(t => ReferenceEquals(t.target, target), false);
        }

        public static Tweener DOColor(this Material m, Color endValue, string property, float duration)
        {
            return new Tweener(m, duration, () => { var a = m.GetColor(property); return e => m.SetColor(property, L(a, endValue, e)); });
        }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            return Vec3(t, duration, () => t.position, v => t.position = v, a => endValue);
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration)
        {
            return Vec3(t, duration, () => t.position, v => t.position = v, a => new Vector3(a.x, endValue, a.z));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Vec3(t, duration, () => t.localPosition, v => t.localPosition = v, a => endValue, snapping);
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            return Vec3(t, duration, () => t.localPosition, v => t.localPosition = v, a => new Vector3(endValue, a.y, a.z));
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            return Vec3(t, duration, () => t.localPosition, v => t.localPosition = v, a => new Vector3(a.x, endValue, a.z));
        }

        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration)
        {
            return Vec3(t, duration, () => t.localPosition, v => t.localPosition = v, a => new Vector3(a.x, a.y, endValue));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Vec3(t, duration, () => t.localScale, v => t.localScale = v, a => endValue);
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration)
        {
            return t.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform t, float endValue, float duration)
        {
            return Vec3(t, duration, () => t.localScale, v => t.localScale = v, a => new Vector3(endValue, a.y, a.z));
        }

        /// <summary>Fast turns each axis the short way round to the end angles.</summary>
        static Tweener Rotate(Transform t, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 endValue)
        {
            float Delta(float a, float b) { return ((b - a) % 360f + 540f) % 360f - 180f; }
            return new Tweener(t, duration, () =>
            {
                var a = get();
                var d = new Vector3(Delta(a.x, endValue.x), Delta(a.y, endValue.y), Delta(a.z, endValue.z));
                return e => set(new Vector3(a.x + d.x * e, a.y + d.y * e, a.z + d.z * e));
            });
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            return Rotate(t, duration, () => t.eulerAngles, v => t.eulerAngles = v, endValue);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            if (mode == RotateMode.LocalAxisAdd)
                return new Tweener(t, duration, () => { var a = t.localRotation; return e => t.localRotation = a * Quaternion.Euler(endValue * e); });
            return Rotate(t, duration, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue);
        }

        public static Tweener DOLookAt(this Transform t, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            return new Tweener(t, duration, () =>
            {
                var a = t.rotation;
                var dir = towards - t.position;
                if (axisConstraint == AxisConstraint.X) dir.x = 0f;
                else if (axisConstraint == AxisConstraint.Y) dir.y = 0f;
                else if (axisConstraint == AxisConstraint.Z) dir.z = 0f;
                var b = Quaternion.LookRotation(dir, up ?? Vector3.up);
                return e => t.rotation = Quaternion.Slerp(a, b, e);
            });
        }

        /// <summary>Jumps numJumps times, each an arc jumpPower high, while moving to endValue.</summary>
        public static Tweener DOLocalJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            // Each jump here is the parabola 4f(1−f) over the eased fraction, so it peaks at
            // jumpPower halfway through the jump. For example, with numJumps 2 and e 0.25, f is
            // 0.5 and the height is the full jumpPower. DOTween's DOLocalJump returns a Sequence
            // rather than a Tweener.
            return new Tweener(t, duration, () =>
            {
                var a = t.localPosition;
                return e =>
                {
                    float f = e * Math.Max(1, numJumps) % 1f;
                    if (e >= 1f) f = 0f;
                    var p = L(a, endValue, e);
                    p.y += jumpPower * 4f * f * (1f - f);
                    t.localPosition = p;
                };
            });
        }

        /// <summary>Moves through the waypoints (from the current position), each leg taking an
        /// equal share of the time; CatmullRom curves through them.</summary>
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution)
        {
            return new Tweener(t, duration, () =>
            {
                var p = new Vector3[path.Length + 1];
                p[0] = t.position;
                Array.Copy(path, 0, p, 1, path.Length);
                return e =>
                {
                    // Every leg gets an equal share of the time whatever its length, and this stub
                    // ignores resolution and pathMode. DOTween uses resolution to subdivide curved
                    // paths.
                    int legs = p.Length - 1;
                    if (legs < 1 || e >= 1f) { t.position = p[legs < 0 ? 0 : legs]; return; }
                    float x = Math.Max(0f, e) * legs;
                    int i = Math.Min((int)x, legs - 1);
                    float u = x - i;
                    if (pathType == PathType.Linear) { t.position = L(p[i], p[i + 1], u); return; }
                    Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, legs)];
                    float u2 = u * u, u3 = u2 * u;
                    t.position = 0.5f * ((2f * p1) + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 + (3f * p1 - p0 - 3f * p2 + p3) * u3);
                };
            });
        }

        /// <summary>Shakes the local position vibrato times a second, fading out if asked, and
        /// puts it back where it was at the end.</summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            return Shake(t, t, duration, strength, vibrato, randomness, snapping, fadeOut);
        }

        public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return Shake(t, t, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        }

        public static Tweener DOShakePosition(this Camera camera, float duration, float strength, int vibrato, float randomness)
        {
            return Shake(camera, camera.transform, duration, new Vector3(strength, strength, strength), vibrato, randomness, false, true);
        }

        static Tweener Shake(object target, Transform t, float duration, Vector3 strength, int vibrato, float randomness, bool snapping, bool fadeOut)
        {
            var random = new System.Random();
            return new Tweener(target, duration, () =>
            {
                var a = t.localPosition;
                int step = -1;
                var offset = Vector3.zero;
                return e =>
                {
                    if (e >= 1f) { t.localPosition = a; return; }
                    int s = (int)(e * duration * vibrato);
                    if (s != step)
                    {
                        step = s;
                        // In this stub, randomness only scales how large each axis offset can be:
                        // 90 gives up to the full strength, and 0 is clamped to a tenth. DOTween
                        // instead treats randomness as an angle in degrees that varies the
                        // direction of the shake.
                        float spread = randomness / 90f;
                        float R() { return (float)(random.NextDouble() * 2 - 1) * Math.Max(spread, 0.1f); }
                        float k = fadeOut ? 1f - e : 1f;
                        offset = new Vector3(strength.x * R() * k, strength.y * R() * k, strength.z * R() * k);
                    }
                    t.localPosition = Snap(a + offset, snapping);
                };
            });
        }

        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration)
        {
            return new Tweener(t, duration, () => { var a = t.anchoredPosition; return e => t.anchoredPosition = L(a, endValue, e); });
        }

        public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration)
        {
            return new Tweener(t, duration, () => { var a = t.anchoredPosition; return e => t.anchoredPosition = new Vector2(L(a.x, endValue, e), a.y); });
        }

        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration)
        {
            return Vec3(t, duration, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, a => endValue);
        }

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
        {
            return new Tweener(g, duration, () => { var a = g.color; return e => g.color = L(a, endValue, e); });
        }

        public static Tweener DOFade(this Graphic g, float endValue, float duration)
        {
            return new Tweener(g, duration, () => { var a = g.color.a; return e => { var c = g.color; c.a = L(a, endValue, e); g.color = c; }; });
        }

        public static Tweener DOFade(this CanvasGroup g, float endValue, float duration)
        {
            return new Tweener(g, duration, () => { var a = g.alpha; return e => g.alpha = L(a, endValue, e); });
        }

        public static Tweener DOFillAmount(this Image image, float endValue, float duration)
        {
            return new Tweener(image, duration, () => { var a = image.fillAmount; return e => image.fillAmount = L(a, endValue, e); });
        }

        /// <summary>Types endValue out: the share e of its characters shows (rich-text tags whole,
        /// not counted).</summary>
        public static Tweener DOText(this Text text, string endValue, float duration)
        {
            return new Tweener(text, duration, () => e => text.text = Typed(endValue ?? string.Empty, e));
        }

        static string Typed(string s, float e)
        {
            if (e >= 1f) return s;
            int visible = 0;
            for (int i = 0; i < s.Length; i++)
                if (s[i] == '<' && s.IndexOf('>', i) > 0) i = s.IndexOf('>', i); else visible++;
            int show = (int)Math.Round(visible * Math.Max(0f, e)), n = 0, end = 0;
            for (; end < s.Length && n < show; end++)
            {
                if (s[end] == '<' && s.IndexOf('>', end) > 0) end = s.IndexOf('>', end); else n++;
            }
            return s.Substring(0, end);
        }
    }
}
