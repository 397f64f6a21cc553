// Stand-in for the Spine runtime (not the real library): named animations on tracks, each lasting 1 s, with Start/Complete/End events on stand-in time.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; }
        public float Duration { get; }
    }

    public class Skeleton
    {
        readonly Component owner;
        internal Skeleton(Component owner) { this.owner = owner; }
        public bool FlipX;
        public float A = 1;
        public void SetSkin(string skinName)
        {
            // Here this only prints a line. The Spine runtime instead swaps the skeleton's
            // attachments to the named skin, and throws when no skin has that name.
            StubEngine.Print("[spine] " + owner.name + " skin " + skinName);
        }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TrackTime { get; set; }
        public float TimeScale { get; set; } = 1;
        public TrackEntry Next { get; internal set; }
        internal int completions;
        public event AnimationState.TrackEntryDelegate Start, End, Complete;

        internal void Raise(AnimationState s, int kind)
        {
            (kind == 0 ? Start : kind == 1 ? End : Complete)?.Invoke(this);
            s.Raise(this, kind);
        }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Start, End, Complete;
        public float TimeScale { get; set; } = 1;
        internal readonly Behaviour owner;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        internal AnimationState(Behaviour owner) { this.owner = owner; Clock.Add(this); }

        internal void Raise(TrackEntry e, int kind) => (kind == 0 ? Start : kind == 1 ? End : Complete)?.Invoke(e);

        public TrackEntry GetCurrent(int trackIndex) => trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var old = GetCurrent(trackIndex);
            if (old != null) old.Next = null;
            var e = NewEntry(animationName, loop);
            SetCurrent(trackIndex, e);
            return e;
        }

        // Queues after the last entry of the track; delay <= 0 means "when that entry's current loop ends" plus delay.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null)
            {
                var first = SetAnimation(trackIndex, animationName, loop);
                first.Delay = Math.Max(0, delay);
                return first;
            }
            while (last.Next != null) last = last.Next;
            var e = NewEntry(animationName, loop);
            if (delay <= 0)
            {
                float d = last.Animation.Duration;
                delay += d <= 0 ? last.TrackTime : last.Loop ? d * ((int)(last.TrackTime / d) + 1) : Math.Max(d, last.TrackTime);
            }
            e.Delay = delay;
            last.Next = e;
            return e;
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) ClearTrack(i);
        }

        public void ClearTrack(int trackIndex)
        {
            var e = GetCurrent(trackIndex);
            if (e == null) return;
            tracks[trackIndex] = null;
            e.Next = null;
            e.Raise(this, 1);
        }

        /// <summary>
        /// Any name gives a 1-second animation here, so a misspelt name still plays. The Spine
        /// runtime looks the name up in the skeleton data and throws when it finds none.
        /// </summary>
        TrackEntry NewEntry(string name, bool loop) =>
            new TrackEntry { Animation = new Animation(name, 1f), Loop = loop };

        void SetCurrent(int i, TrackEntry e)
        {
            while (tracks.Count <= i) tracks.Add(null);
            var old = tracks[i];
            tracks[i] = e;
            if (old != null) { old.Next = null; old.Raise(this, 1); }
            if (tracks[i] != e) return;
            StubEngine.Print("[spine] " + (owner != null ? owner.name : "?") + " " + e.Animation.Name);
            e.Raise(this, 0);
        }

        internal void Update(float dt)
        {
            dt *= TimeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                var e = tracks[i];
                if (e == null) continue;
                float d = dt * e.TimeScale;
                if (e.Delay > 0) { e.Delay -= d; if (e.Delay > 0) continue; d = -e.Delay; e.Delay = 0; }
                e.TrackTime += d;
                float dur = e.Animation.Duration;
                int target = dur > 0 ? (int)((e.TrackTime + 1e-4f) / dur) : 1;
                if (!e.Loop) target = Math.Min(target, 1);
                while (e.completions < target && tracks[i] == e) { e.completions++; e.Raise(this, 2); }
                var n = e.Next;
                if (tracks[i] != e || n == null || e.TrackTime + 1e-4f < n.Delay) continue;
                n.TrackTime = Math.Max(0, e.TrackTime - n.Delay);
                n.Delay = 0;
                SetCurrent(i, n);
            }
        }

        // Advances every live skeleton's state on the stand-in engine's frame tick.
        static class Clock
        {
            static readonly List<AnimationState> states = new List<AnimationState>();
            static Clock()
            {
                StubEngine.AddPersistentTicker(Tick);
                StubEngine.Resetting += states.Clear;
            }
            internal static void Add(AnimationState s) => states.Add(s);
            static void Tick(float dt)
            {
                foreach (var s in states.ToArray())
                {
                    if (s.owner == null) states.Remove(s);
                    else if (s.owner.isActiveAndEnabled) s.Update(dt);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        // Runtime objects are kept outside the component's fields so Instantiate gives a clone fresh ones, as Unity does.
        static readonly ConditionalWeakTable<SkeletonRenderer, Skeleton> skeletons = new ConditionalWeakTable<SkeletonRenderer, Skeleton>();
        public Skeleton skeleton => skeletons.GetValue(this, r => new Skeleton(r));
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        static readonly ConditionalWeakTable<SkeletonAnimation, AnimationState> states = new ConditionalWeakTable<SkeletonAnimation, AnimationState>();
        // Scene data: the animation started when the component wakes.
        public string AnimationName;
        public bool loop;

        public AnimationState state => states.GetValue(this, a => new AnimationState(a));
        public AnimationState AnimationState => state;

        void Awake()
        {
            if (!string.IsNullOrEmpty(AnimationName)) state.SetAnimation(0, AnimationName, loop);
        }
    }

    // Plays through the Animator on the same object (added if missing, as RequireComponent would).
    public class SkeletonAnimator : SkeletonRenderer
    {
        public class MecanimTranslator
        {
            public Animator Animator { get; internal set; }
        }

        public MecanimTranslator Translator =>
            new MecanimTranslator { Animator = GetComponent<Animator>() ?? gameObject.AddComponent<Animator>() };
    }
}
