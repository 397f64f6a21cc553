// Stand-in for the DOTween tween engine (not the real library): tweens and sequences advanced on StubEngine frames with eases, loops, ids and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T value);
}

namespace DG.Tweening.Plugins.Options
{
    // Present so that `using DG.Tweening.Plugins.Options;` resolves; the stand-in needs no plugin options.
    public struct NoOptions { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these eases exist in this stub; DOTween has many more, such as InOutQuad or OutCubic.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, InQuad, OutQuad, InBack, OutBack, OutBounce }
    /// <summary>
    /// DOTween also has FastBeyond360, which this stub lacks.
    /// </summary>
    public enum RotateMode { Fast, WorldAxisAdd, LocalAxisAdd }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D, TopDown2D }

    public abstract class Tween
    {
        public TweenCallback onComplete, onUpdate;
        internal object id, target;
        internal int loops = 1, completedLoops;
        internal Ease ease;
        internal bool unscaled, killed, completed, loopStarted;
        internal float pos;
        internal Sequence parent;

        internal abstract float duration { get; }
        internal float FullDuration => duration * Math.Max(1, loops);
        // Renders the state at time p (0..duration) within the current loop, moving forward.
        internal abstract void Goto(float p);
        // Puts every started part back to its start value (loop restart inside a sequence).
        internal abstract void Rewind();

        internal static void Guard(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { StubEngine.Print("[error] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        }

        internal bool TargetGone => target is UnityEngine.Object o && !o;

        internal string Label => target is UnityEngine.Object o ? o.name : id != null ? id.ToString() : this is Sequence ? "sequence" : "tween";

        // One frame of a top-level tween.
        internal void Advance(float dt)
        {
            if (TargetGone) { killed = true; return; }
            if (duration <= 0)
            {
                // A zero-length tween runs one whole loop per frame.
                if (loopStarted) Rewind();
                loopStarted = true;
                Goto(0);
                if (killed) return;
                completedLoops++;
                Guard(onUpdate);
                if (!killed && loops >= 0 && completedLoops >= loops) Finish();
                return;
            }
            pos += dt;
            while (!killed)
            {
                if (pos < duration) { Goto(pos); break; }
                Goto(duration);
                if (killed) return;
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops) { Guard(onUpdate); if (!killed) Finish(); return; }
                pos -= duration;
                Rewind();
            }
            if (!killed) Guard(onUpdate);
        }

        internal void Finish()
        {
            completed = true;
            // Each completion is also printed through StubEngine, which DOTween does not do.
            StubEngine.Print("[tween] complete " + Label);
            Guard(onComplete);
            killed = true;
        }

        // Used when the tween sits inside a sequence: t is the time from its start (0..FullDuration).
        internal void GotoNested(float t)
        {
            if (killed || TargetGone) return;
            float d = duration;
            if (d <= 0) { Goto(0); return; }
            int loop = t >= FullDuration ? Math.Max(1, loops) - 1 : (int)(t / d);
            if (loop != completedLoops) { completedLoops = loop; Rewind(); }
            Goto(Math.Min(t - loop * d, d));
        }

        internal void KillNow(bool complete)
        {
            if (killed) return;
            if (complete && !completed)
            {
                Goto(duration);
                if (killed) return;
                completed = true;
                Guard(onComplete);
            }
            killed = true;
            if (this is Sequence s) foreach (var it in s.items) if (it.tween != null) it.tween.killed = true;
        }
    }

    public class Tweener : Tween
    {
        readonly float dur;
        readonly Action startup;
        readonly Action<float> apply;
        bool started;
        internal Tweener(object target, float duration, Action startup, Action<float> apply)
        {
            this.target = target; dur = duration; this.startup = startup; this.apply = apply; ease = Ease.OutQuad;
        }
        internal override float duration => dur;
        internal override void Goto(float p)
        {
            if (!started) { started = true; if (!Safe(startup)) return; }
            float e = EaseMath.Evaluate(ease, dur > 0 ? p / dur : 1f);
            Safe(() => apply(e));
        }
        internal override void Rewind() { if (started) Safe(() => apply(0f)); }

        // Like safe mode: a failing getter/setter ends the tween instead of breaking the frame.
        bool Safe(Action a)
        {
            try { a(); return true; }
            catch (Exception e)
            {
                StubEngine.Print("[tween] killed " + Label + ": " + e.GetType().Name + ": " + e.Message);
                killed = true;
                return false;
            }
        }
    }

    public sealed class Sequence : Tween
    {
        internal sealed class Item { public float start; public Tween tween; public TweenCallback callback; public bool done; }
        internal readonly List<Item> items = new List<Item>();
        float length, lastStart;
        bool sorted;
        internal Sequence() { ease = Ease.Linear; }
        internal override float duration => length;

        Sequence Add(float start, Tween t, TweenCallback cb)
        {
            if (t != null)
            {
                if (t.parent != null || t == this) return this;
                t.parent = this;
                DOTween.tweens.Remove(t);
                length = Math.Max(length, start + t.FullDuration);
            }
            items.Add(new Item { start = start, tween = t, callback = cb });
            lastStart = start;
            sorted = false;
            return this;
        }
        public Sequence Append(Tween t) => Add(length, t, null);
        public Sequence Join(Tween t) => Add(lastStart, t, null);
        public Sequence Insert(float atPosition, Tween t) => Add(atPosition, t, null);
        public Sequence AppendCallback(TweenCallback callback) => Add(length, null, callback);
        public Sequence AppendInterval(float interval)
        {
            lastStart = length;
            length += Math.Max(0f, interval);
            return this;
        }

        internal override void Goto(float p)
        {
            if (!sorted) { var s = items.OrderBy(i => i.start).ToList(); items.Clear(); items.AddRange(s); sorted = true; }
            float sp = length > 0 ? Mathf.Clamp(EaseMath.Evaluate(ease, p / length), 0f, 1f) * length : 0f;
            foreach (var it in items.ToArray())
            {
                if (killed) return;
                if (it.done || sp < it.start) continue;
                if (it.callback != null) { it.done = true; Guard(it.callback); continue; }
                float t = sp - it.start, full = it.tween.FullDuration;
                if (t >= full) { t = full; it.done = true; }
                it.tween.GotoNested(t);
                if (it.done && !it.tween.completed) { it.tween.completed = true; Guard(it.tween.onComplete); }
            }
        }

        internal override void Rewind()
        {
            for (int i = items.Count - 1; i >= 0; i--)
            {
                var it = items[i];
                it.done = false;
                if (it.tween != null) { it.tween.completed = false; it.tween.completedLoops = 0; it.tween.Rewind(); }
            }
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();

        static DOTween()
        {
            StubEngine.AddPersistentTicker(Tick);
            StubEngine.Resetting += () => tweens.Clear();
        }

        internal static T Add<T>(T t) where T : Tween { tweens.Add(t); return t; }

        static void Tick(float dt)
        {
            foreach (var t in tweens.ToArray())
                if (!t.killed && t.parent == null) t.Advance(t.unscaled ? Time.unscaledDeltaTime : dt);
            tweens.RemoveAll(t => t.killed);
        }

        static bool Matches(Tween t, object targetOrId) =>
            !t.killed && targetOrId != null && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId));

        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener(null, duration, () => from = getter(), e => setter(from + (endValue - from) * e)));
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            Color from = default;
            return Add(new Tweener(null, duration, () => from = getter(), e => setter(from + (endValue - from) * e)));
        }

        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            float from = 0;
            return Add(new Tweener(null, duration, () => from = getter().a, e =>
            {
                Color c = getter();
                c.a = from + (endValue - from) * e;
                setter(c);
            }));
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
                if (Matches(t, targetOrId)) { t.KillNow(complete); n++; }
            return n;
        }

        public static bool IsTweening(object targetOrId) => tweens.Any(t => Matches(t, targetOrId));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t != null) t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { if (t != null) t.loops = loops == 0 ? 1 : loops; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.unscaled = isIndependentUpdate; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        // Nested tweens are driven by their sequence and cannot be killed on their own.
        public static void Kill(this Tween t, bool complete = false) { if (t != null && t.parent == null) t.KillNow(complete); }
        public static float Duration(this Tween t, bool includeLoops = true) =>
            t == null ? 0f : !includeLoops ? t.duration : t.loops < 0 ? float.PositiveInfinity : t.duration * t.loops;
    }

    internal static class EaseMath
    {
        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
                case Ease.InQuad: return t * t;
                case Ease.InBack: return t * t * (2.70158f * t - 1.70158f);
                case Ease.OutBack:
                    {
                        const float s = 1.70158f;
                        float u = t - 1f;
                        return u * u * ((s + 1f) * u + s) + 1f;
                    }
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return t * (2f - t); // OutQuad, the default
            }
        }
    }
}
