// Stand-in for DOTween: tweens run for real over scaled game time, with easing, OnComplete, DOKill
// and WaitForCompletion.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum Ease { OutQuad, Linear }
    public enum RotateMode { Fast }

    public class Tween
    {
        internal object target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal Ease ease = Ease.OutQuad;
        internal AnimationCurve curve;
        internal TweenCallback onComplete;
        internal bool active = true;
        internal float Eval(float t)
        {
            if (curve != null) return curve.Evaluate(t);
            return ease == Ease.Linear ? t : 1 - (1 - t) * (1 - t);
        }
        class Waiter : CustomYieldInstruction { public Tween t; public override bool keepWaiting => t.active; }
        public CustomYieldInstruction WaitForCompletion() => new Waiter { t = this };
    }
    public class Tweener : Tween { }

    public static class DOTween
    {
        static readonly List<Tween> tweens = new List<Tween>();
        internal static Tweener Add(object target, float duration, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }
        /// <summary>
        /// Real DOTween advances tweens on its own every frame; here nothing moves until the host
        /// calls Step, and only by the dt it passes.
        /// </summary>
        public static void Step(float dt)
        {
            foreach (var t in tweens.ToList())
            {
                if (!t.active) { tweens.Remove(t); continue; }
                if (t.target is UnityEngine.Object o && !o) { t.active = false; tweens.Remove(t); continue; }
                t.elapsed += dt;
                float k = t.duration <= 0 ? 1 : Mathf.Clamp01(t.elapsed / t.duration);
                t.apply(t.Eval(k));
                if (k >= 1) { t.active = false; tweens.Remove(t); t.onComplete?.Invoke(); }
            }
        }
        public static int Kill(object target) { int n = 0; foreach (var t in tweens.Where(t => t.target == target).ToList()) { t.active = false; tweens.Remove(t); n++; } return n; }
        public static void KillAll() { foreach (var t in tweens) t.active = false; tweens.Clear(); }
    }

    public static class TweenExtensions
    {
        public static T SetEase<T>(this T t, Ease e) where T : Tween { t.ease = e; return t; }
        public static T SetEase<T>(this T t, AnimationCurve c) where T : Tween { t.curve = c; return t; }
        public static T OnComplete<T>(this T t, TweenCallback cb) where T : Tween { t.onComplete = cb; return t; }
        /// <summary>
        /// complete is ignored: given true, real DOTween first jumps the tweens to their end and
        /// runs OnComplete, while here they stop where they are.
        /// </summary>
        public static int DOKill(this Component c, bool complete = false) => DOTween.Kill(c);

        public static Tweener DOFade(this UnityEngine.UI.Graphic g, float end, float duration)
        {
            float a0 = g.color.a;
            return DOTween.Add(g, duration, k => { var c = g.color; c.a = a0 + (end - a0) * k; g.color = c; });
        }
        public static Tweener DOMove(this Transform tr, Vector3 end, float duration)
        {
            Vector3 p0 = tr.position;
            return DOTween.Add(tr, duration, k => tr.position = Vector3.LerpUnclamped(p0, end, k));
        }
        public static Tweener DOLocalMoveX(this Transform tr, float end, float duration)
        {
            float x0 = tr.localPosition.x;
            return DOTween.Add(tr, duration, k => { var p = tr.localPosition; p.x = x0 + (end - x0) * k; tr.localPosition = p; });
        }
        public static Tweener DOLocalMoveZ(this Transform tr, float end, float duration)
        {
            float z0 = tr.localPosition.z;
            return DOTween.Add(tr, duration, k => { var p = tr.localPosition; p.z = z0 + (end - z0) * k; tr.localPosition = p; });
        }
        public static Tweener DOLocalRotate(this Transform tr, Vector3 end, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion r0 = tr.localRotation, r1 = Quaternion.Euler(end);
            return DOTween.Add(tr, duration, k => tr.localRotation = Quaternion.Slerp(r0, r1, k));
        }
    }
}
