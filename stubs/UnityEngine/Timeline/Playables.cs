// Stand-in for UnityEngine.Playables (not the real engine): a PlayableDirector that plays a timeline over stand-in time and drives its behaviours.
using System;
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine
{
    public interface IExposedPropertyTable
    {
        Object GetReferenceValue(string id, out bool idValid);
    }

    // A scene object referenced from an asset: looked up by exposedName in the resolver (the director), else defaultValue.
    public struct ExposedReference<T> where T : Object
    {
        public string exposedName;
        public Object defaultValue;

        public T Resolve(IExposedPropertyTable resolver)
        {
            if (resolver != null && !string.IsNullOrEmpty(exposedName))
            {
                var v = resolver.GetReferenceValue(exposedName, out bool ok);
                if (ok) return v as T;
            }
            return defaultValue as T;
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }
    public enum DirectorWrapMode { Hold, Loop, None }

    public struct FrameData { }

    public abstract class PlayableBehaviour
    {
        public virtual void OnPlayableCreate(Playable playable) { }
        public virtual void OnPlayableDestroy(Playable playable) { }
        public virtual void OnBehaviourPlay(Playable playable, FrameData info) { }
        public virtual void OnBehaviourPause(Playable playable, FrameData info) { }
        public virtual void ProcessFrame(Playable playable, FrameData info, object playerData) { }
    }

    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract Playable CreatePlayable(PlayableGraph graph, GameObject owner);
        public virtual double duration => 0;
    }

    public class PlayableGraph
    {
        internal IExposedPropertyTable resolver;
        internal readonly List<Playable> playables = new List<Playable>();
        public IExposedPropertyTable GetResolver() => resolver;
    }

    /// <summary>
    /// Playable is a class here, and an unset input is null. In Unity, Playable is a struct, and an
    /// empty input is an invalid handle that is tested with IsValid or IsNull rather than compared
    /// with null.
    /// </summary>
    public class Playable
    {
        internal PlayableGraph graph;
        internal PlayableBehaviour behaviour;
        internal List<TimelineClip> clips;   // on a track mixer: the clip behind each input
        internal bool playing;
        readonly List<Playable> inputs = new List<Playable>();
        readonly List<float> weights = new List<float>();

        public static Playable Create(PlayableGraph graph, int inputCount = 0) => Init(new Playable(), graph, null, inputCount);

        internal static P Init<P>(P p, PlayableGraph graph, PlayableBehaviour b, int inputCount) where P : Playable
        {
            p.graph = graph;
            p.behaviour = b;
            graph.playables.Add(p);
            p.SetInputCount(inputCount);
            b?.OnPlayableCreate(p);
            return p;
        }

        public int GetInputCount() => inputs.Count;
        public Playable GetInput(int i) => inputs[i];
        public float GetInputWeight(int i) => weights[i];
        public void SetInputWeight(int i, float w) => weights[i] = w;

        public void SetInputCount(int n)
        {
            while (inputs.Count < n) { inputs.Add(null); weights.Add(0); }
            if (inputs.Count > n) { inputs.RemoveRange(n, inputs.Count - n); weights.RemoveRange(n, weights.Count - n); }
        }

        internal void Connect(int i, Playable source)
        {
            if (inputs.Count <= i) SetInputCount(i + 1);
            inputs[i] = source;
        }

        internal void SetPlaying(bool on, FrameData fd)
        {
            if (playing == on) return;
            playing = on;
            if (on) behaviour?.OnBehaviourPlay(this, fd);
            else behaviour?.OnBehaviourPause(this, fd);
        }
    }

    public class ScriptPlayable<T> : Playable where T : PlayableBehaviour, new()
    {
        /// <summary>
        /// Unity's ScriptPlayable&lt;T&gt; gives access to its behaviour through GetBehaviour. This
        /// one keeps the behaviour only in the internal field.
        /// </summary>
        public static ScriptPlayable<T> Create(PlayableGraph graph, int inputCount = 0) => Init(new ScriptPlayable<T>(), graph, new T(), inputCount);
    }

    public class PlayableDirector : Behaviour, IExposedPropertyTable
    {
        PlayableAsset asset;
        PlayableGraph graph;
        readonly List<(Playable mixer, Object binding)> outputs = new List<(Playable, Object)>();
        readonly Dictionary<Object, Object> bindings = new Dictionary<Object, Object>();
        readonly Dictionary<string, Object> references = new Dictionary<string, Object>();
        bool started;

        public bool playOnAwake = true;
        public DirectorWrapMode extrapolationMode = DirectorWrapMode.None;
        public double time { get; set; }
        public PlayState state { get; private set; }
        public double duration => asset != null ? asset.duration : 0;
        public event Action<PlayableDirector> stopped;

        public PlayableAsset playableAsset
        {
            get => asset;
            set { if (value != asset) { Stop(); asset = value; } }
        }

        public void SetGenericBinding(Object key, Object value) => bindings[key] = value;
        public Object GetGenericBinding(Object key) => key != null && bindings.TryGetValue(key, out var v) ? v : null;
        public void SetReferenceValue(string id, Object value) => references[id] = value;
        public Object GetReferenceValue(string id, out bool idValid) => (idValid = references.TryGetValue(id, out var v)) ? v : null;

        public void Play()
        {
            started = true;
            if (asset == null) return;
            if (graph == null) Build();
            state = PlayState.Playing;
            StubEngine.Print("[timeline] " + name + " play " + asset.name);
        }

        public void Stop()
        {
            bool was = graph != null;
            if (was)
            {
                var fd = new FrameData();
                foreach (var p in graph.playables) { p.SetPlaying(false, fd); p.behaviour?.OnPlayableDestroy(p); }
                graph = null;
                outputs.Clear();
            }
            state = PlayState.Paused;
            time = 0;
            if (!was) return;
            StubEngine.Print("[timeline] " + name + " stop");
            stopped?.Invoke(this);
        }

        void Build()
        {
            graph = new PlayableGraph { resolver = this };
            if (asset is TimelineAsset tl)
            {
                foreach (var track in tl.GetOutputTracks())
                    if (!track.muted) outputs.Add((track.CreatePlayable(graph, gameObject), GetGenericBinding(track)));
            }
            else outputs.Add((asset.CreatePlayable(graph, gameObject), null));
        }

        // Each clip input has weight 1 while the time is inside the clip; behaviours get Play/Pause on the edges.
        void Evaluate(double t)
        {
            var fd = new FrameData();
            foreach (var (mixer, binding) in outputs)
            {
                for (int i = 0; i < mixer.GetInputCount(); i++)
                {
                    var c = mixer.clips != null && i < mixer.clips.Count ? mixer.clips[i] : null;
                    bool on = c != null && t >= c.start && t < c.end;
                    mixer.SetInputWeight(i, on ? 1 : 0);
                    var input = mixer.GetInput(i);
                    if (input == null) continue;
                    input.SetPlaying(on, fd);
                    if (on) input.behaviour?.ProcessFrame(input, fd, binding);
                }
                mixer.SetPlaying(true, fd);
                mixer.behaviour?.ProcessFrame(mixer, fd, binding);
            }
        }

        void Tick(float dt)
        {
            // With playOnAwake, playback starts on the director's first tick, not during Awake as
            // in Unity. A Stop made before that tick does not prevent the start, because started
            // is still false.
            if (!started && playOnAwake) Play();
            if (state != PlayState.Playing || graph == null) return;
            double d = duration;
            if (time >= d)
            {
                if (extrapolationMode == DirectorWrapMode.Loop && d > 0) time %= d;
                else if (extrapolationMode == DirectorWrapMode.Hold) time = d;
                else { Evaluate(d); Stop(); return; }
            }
            Evaluate(time);
            time += dt;
        }

        static PlayableDirector() => StubEngine.AddPersistentTicker(dt =>
        {
            foreach (var d in FindObjectsOfType<PlayableDirector>())
                if (d.isActiveAndEnabled) d.Tick(dt);
        });
    }
}
