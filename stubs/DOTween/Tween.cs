// Stand-in for DOTween (DG.Tweening): tweens, sequences, eases and loops, run once per frame from UnityEngine.Engine.onFrame.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear, OutQuad, InQuart, OutQuart, InQuint, InExpo, InBack, OutBack, OutBounce }

    public enum LoopType { Restart, Yoyo }

    public enum RotateMode { Fast, FastBeyond360 }

    public abstract class Tween
    {
        internal object target;
        internal float delay, duration, loopTime;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool started, playing = true, killed;

        // Moves the tween on by dt seconds; returns the time left over once it has ended, or -1 while it runs.
        internal virtual float Advance(float dt)
        {
            if (killed || TargetGone()) { killed = true; return dt; }
            if (!playing) return -1;
            if (delay > 0) { if (dt < delay) { delay -= dt; return -1; } dt -= delay; delay = 0; }
            if (!started) { started = true; Startup(); }
            while (true)
            {
                if (duration <= 0 && loops < 0) { Apply(1); return -1; }
                float left = duration - loopTime;
                if (dt < left) { loopTime += dt; Apply(loopTime / duration); return -1; }
                dt -= left; loopTime = 0; loopsDone++;
                if (loops >= 0 && loopsDone >= loops) { Apply(1, loopsDone - 1); Finish(); return dt; }
                Apply(0);
            }
        }

        internal bool TargetGone() { return target is UnityEngine.Object o && o == null; }

        internal void Finish()
        {
            killed = true;
            if (onComplete == null) return;
            try { onComplete(); } catch (Exception e) { UnityEngine.Engine.report(e); }
        }

        internal virtual void Startup() { }
        internal void Apply(float raw) { Apply(raw, loopsDone); }
        internal virtual void Apply(float raw, int loop) { }
    }

    public class Tweener : Tween
    {
        internal Ease ease = Ease.OutQuad;
        readonly Func<Action<float>> setup;
        Action<float> setter;

        internal Tweener(object target, float duration, Func<Action<float>> setup) { this.target = target; this.duration = duration; this.setup = setup; }

        internal override void Startup() { setter = setup(); }

        internal override void Apply(float raw, int loop)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) raw = 1 - raw;
            setter(Eases.Evaluate(ease, raw));
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        int current;

        internal Sequence() { }

        internal void Add(Tween t) { DOTween.tweens.Remove(t); parts.Add(t); }

        internal override float Advance(float dt)
        {
            if (killed) return dt;
            if (!playing) return -1;
            if (delay > 0) { if (dt < delay) { delay -= dt; return -1; } dt -= delay; delay = 0; }
            while (current < parts.Count)
            {
                dt = parts[current].Advance(dt);
                if (dt < 0) return -1;
                current++;
            }
            Finish();
            return dt;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            UnityEngine.Engine.onFrame += Update;
            UnityEngine.Engine.onReset += Reset;
        }

        public static Sequence Sequence() { return Add(new Sequence()); }

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

        internal static Tweener To(object target, float duration, Func<Action<float>> setup) { return Add(new Tweener(target, duration, setup)); }

        internal static int ForTarget(object target, Action<Tween> act)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && Equals(t.target, target)) { act(t); n++; }
            return n;
        }

        static void Update()
        {
            // In this stub every tween advances once per frame on Engine.onFrame, after
            // LateUpdate, unlike DOTween, whose default tweens update during Update.
            float dt = UnityEngine.Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                try { t.Advance(dt); }
                catch (Exception e) { t.killed = true; UnityEngine.Engine.report(e); }
            }
            tweens.RemoveAll(t => t.killed);
        }

        static void Reset()
        {
            foreach (Tween t in tweens) t.killed = true;
            tweens.Clear();
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Tweener SetEase(this Tweener t, Ease ease) { t.ease = ease; return t; }
        public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static Sequence Append(this Sequence s, Tween t) { s.Add(t); return s; }
        public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
    }

    static class Eases
    {
        const float c1 = 1.70158f, c3 = c1 + 1;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { float u = 1 - t; return 1 - u * u * u * u; }
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.InExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case Ease.InBack: return c3 * t * t * t - c1 * t * t;
                case Ease.OutBack: { float u = t - 1; return 1 + c3 * u * u * u + c1 * u * u; }
                case Ease.OutBounce: return OutBounce(t);
                default: return 1 - (1 - t) * (1 - t);
            }
        }

        static float OutBounce(float t)
        {
            const float n1 = 7.5625f, d1 = 2.75f;
            if (t < 1 / d1) return n1 * t * t;
            if (t < 2 / d1) { t -= 1.5f / d1; return n1 * t * t + 0.75f; }
            if (t < 2.5f / d1) { t -= 2.25f / d1; return n1 * t * t + 0.9375f; }
            t -= 2.625f / d1; return n1 * t * t + 0.984375f;
        }
    }
}
