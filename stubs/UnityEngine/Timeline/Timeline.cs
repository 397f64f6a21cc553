// Stand-in for UnityEngine.Timeline (not the real package): timeline, track and clip assets that the stand-in PlayableDirector plays.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackColorAttribute : Attribute { public TrackColorAttribute(float r, float g, float b) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class TrackClipTypeAttribute : Attribute { public TrackClipTypeAttribute(Type clipClass) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackBindingTypeAttribute : Attribute { public TrackBindingTypeAttribute(Type type) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TrackMediaTypeAttribute : Attribute { public TrackMediaTypeAttribute(TimelineAsset.MediaType mediaType) { } }

    public class TimelineClip
    {
        public Object asset;
        public string displayName;
        public double start;
        public double duration;
        public double end => start + duration;
    }

    public class TrackAsset : PlayableAsset
    {
        public bool muted;
        readonly List<TimelineClip> clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips() => clips;

        // For whoever builds the timeline: a new clip after the last one (5 s unless its asset has a duration).
        public TimelineClip CreateClip<T>() where T : PlayableAsset, new()
        {
            var a = new T { name = typeof(T).Name };
            var c = new TimelineClip { asset = a, displayName = a.name, start = clips.Count > 0 ? clips[clips.Count - 1].end : 0, duration = a.duration > 0 ? a.duration : 5 };
            clips.Add(c);
            return c;
        }

        public virtual Playable CreateTrackMixer(PlayableGraph graph, GameObject go, int inputCount) => Playable.Create(graph, inputCount);

        // The track's output: its mixer with one input per clip, fed by the clip asset's playable.
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner)
        {
            var list = new List<TimelineClip>(clips);
            var mixer = CreateTrackMixer(graph, owner, list.Count);
            mixer.clips = list;
            for (int i = 0; i < list.Count; i++)
                mixer.Connect(i, (list[i].asset as PlayableAsset)?.CreatePlayable(graph, owner) ?? Playable.Create(graph));
            return mixer;
        }

        public override double duration
        {
            get { double d = 0; foreach (var c in clips) d = Math.Max(d, c.end); return d; }
        }
    }

    public class TimelineAsset : PlayableAsset
    {
        public enum MediaType { Animation, Audio, Texture, Video, Script, Hybrid, Group }
        readonly List<TrackAsset> tracks = new List<TrackAsset>();

        public IEnumerable<TrackAsset> GetOutputTracks() => tracks;

        /// <summary>
        /// This stub ignores the parent argument and adds every track at the top level of the
        /// timeline, so GetOutputTracks also returns tracks given a parent. Unity instead nests a
        /// track under a non-null parent.
        /// </summary>
        public T CreateTrack<T>(TrackAsset parent, string name) where T : TrackAsset, new()
        {
            var t = new T { name = name };
            tracks.Add(t);
            return t;
        }

        /// <summary>
        /// This stub returns a bare playable with no inputs and does not build the tracks' mixers.
        /// Unity's timeline playable drives each output track.
        /// </summary>
        public override Playable CreatePlayable(PlayableGraph graph, GameObject owner) => Playable.Create(graph);

        public override double duration
        {
            get { double d = 0; foreach (var t in tracks) d = Math.Max(d, t.duration); return d; }
        }
    }
}
