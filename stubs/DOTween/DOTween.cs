/*
 * Stand-in for the DOTween plug-in (DG.Tweening): the DO* shortcuts the game calls, SetEase,
 * OnComplete and the onComplete field, DOKill and the eases it names. Tweens advance each frame by
 * game time, run side by side on one target, end exactly at their end value (a shake ends where it
 * began), call their completion once, and are dropped silently when their target is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        Linear,
        InOutSine,
        OutSine,
        OutCubic,
    }

    public class Tween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        public TweenCallback onComplete;
        internal Object target;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal Action<float> apply;

        internal static void Step(float deltaTime)
        {
            foreach (Tween t in all.ToArray())
            {
                if (!all.Contains(t)) continue;
                if (t.target == null)
                {
                    all.Remove(t);
                    continue;
                }
                t.elapsed += deltaTime;
                float p = t.duration <= 0 ? 1 : Math.Min(1, t.elapsed / t.duration);
                Host.Safe(() => t.apply(p >= 1 ? 1 : Eased(t.ease, p)));
                if (p < 1) continue;
                all.Remove(t);
                if (t.onComplete != null) Host.Safe(() => t.onComplete());
            }
        }

        static float Eased(Ease ease, float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InOutSine: return (1 - MathF.Cos(MathF.PI * p)) / 2;
                case Ease.OutSine: return MathF.Sin(MathF.PI * p / 2);
                case Ease.OutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
                default: return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.position;
            return To(t, duration, p => t.position = Lerp(from, endValue, p));
        }

        public static Tweener DOMoveX(this Transform t, float endValue, float duration)
        {
            float from = t.position.x;
            return To(t, duration, p => t.position = new Vector3(Lerp(from, endValue, p), t.position.y, t.position.z));
        }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.localPosition;
            return To(t, duration, p => t.localPosition = Lerp(from, endValue, p));
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration)
        {
            float from = t.localPosition.x;
            return To(t, duration, p => t.localPosition.x = Lerp(from, endValue, p));
        }

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
        {
            float from = t.localPosition.y;
            return To(t, duration, p => t.localPosition.y = Lerp(from, endValue, p));
        }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            Vector3 from = t.localScale;
            return To(t, duration, p => t.localScale = Lerp(from, endValue, p));
        }

        /// <summary>Turns the rotation towards endValue (normalised linear blend).</summary>
        public static Tweener DORotateQuaternion(this Transform t, Quaternion endValue, float duration)
        {
            Quaternion a = t.localRotation, b = endValue;
            return To(t, duration, p =>
            {
                if (p >= 1)
                {
                    t.localRotation = b;
                    return;
                }
                float x = Lerp(a.x, b.x, p), y = Lerp(a.y, b.y, p), z = Lerp(a.z, b.z, p), w = Lerp(a.w, b.w, p);
                float n = MathF.Sqrt(x * x + y * y + z * z + w * w);
                t.localRotation = n == 0 ? b : new Quaternion(x / n, y / n, z / n, w / n);
            });
        }

        /// <summary>Swings the rotation about Z by up to strength degrees, vibrato half-swings,
        /// fading out if asked, and ends where it began.</summary>
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Quaternion q = t.localRotation;
            return To(t, duration, p =>
            {
                // The randomness argument is ignored and the swing is only about Z, the same on
                // every run. DOTween instead varies the shake direction randomly.
                float angle = p >= 1 ? 0 : strength * (fadeOut ? 1 - p : 1) * MathF.Sin(MathF.PI * vibrato * p) * MathF.PI / 360;
                float s = MathF.Sin(angle), c = MathF.Cos(angle);
                t.localRotation = new Quaternion(q.x * c + q.y * s, q.y * c - q.x * s, q.z * c + q.w * s, q.w * c - q.z * s);
            });
        }

        /// <summary>Moves the world position to endValue in numJumps hops of jumpPower height.</summary>
        public static Tweener DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
        {
            Vector3 from = t.position;
            // The snapping argument is ignored here. In DOTween, true snaps the tweened values to
            // whole numbers.
            return To(t, duration, p => t.position = Lerp(from, endValue, p) + new Vector3(0, p >= 1 ? 0 : jumpPower * MathF.Abs(MathF.Sin(MathF.PI * numJumps * p)), 0));
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            float from = target.fillAmount;
            return To(target, duration, p => target.fillAmount = Lerp(from, endValue, p));
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            float from = target.color.a;
            return To(target, duration, p => target.color.a = Lerp(from, endValue, p));
        }

        /// <summary>Stops every tween on the target without completing it.</summary>
        public static int DOKill(this Component target)
        {
            return Tween.all.RemoveAll(t => t.target == target);
        }

        static Tweener To(Object target, float duration, Action<float> apply)
        {
            Tweener t = new Tweener { target = target, duration = duration, apply = apply };
            Tween.all.Add(t);
            return t;
        }

        static float Lerp(float a, float b, float p)
        {
            return p >= 1 ? b : a + (b - a) * p;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float p)
        {
            return p >= 1 ? b : a + (b - a) * p;
        }
    }
}
