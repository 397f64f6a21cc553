// Stand-in for UnityEngine animation, particles, audio and plain assets (not the real library): Animator state + parameters, timed particle/audio playback, ScriptableObject, TextAsset.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            o.name = "";
            Core.Call(o, "Awake");
            Core.Call(o, "OnEnable");
            return o;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; } = "";
        TextAsset() { }
        public override string ToString() => text;
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        /// <summary>
        /// Only the bare state name or the Base Layer path matches here. Unity matches the state's
        /// full path on whatever layer it belongs to.
        /// </summary>
        public bool IsName(string name) => stateName != null && (name == stateName || name == "Base Layer." + stateName);
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // No state graph here: Play(state) switches the current state (logged); parameters are stored; a state lasts 1 s.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parms = new Dictionary<string, object>();
        readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        string state;
        float spd = 1f, acc, t0;

        // Stand-in member for the host: behaviours that the controller's states would hold.
        public void AddBehaviour(StateMachineBehaviour b) => behaviours.Add(b);

        public float speed
        {
            get => spd;
            set { acc += (Time.time - t0) * spd; t0 = Time.time; spd = value; }
        }
        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        /// <summary>
        /// The switch happens at once here: OnStateExit and OnStateEnter run inside Play, and the
        /// layer argument is ignored. Unity applies Play on the next animator update. The default
        /// normalizedTime (negative infinity) always restarts at 0 here, whereas Unity lets a state
        /// that is already playing keep its current time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (state != null) foreach (var b in behaviours.ToArray()) b.OnStateExit(this, Info(), 0);
            int dot = stateName.LastIndexOf('.');
            state = dot >= 0 ? stateName.Substring(dot + 1) : stateName;
            acc = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime; t0 = Time.time;
            StubEngine.Print("[anim] " + name + " " + state);
            foreach (var b in behaviours.ToArray()) b.OnStateEnter(this, Info(), 0);
        }
        AnimatorStateInfo Info() => new AnimatorStateInfo { stateName = state, length = 1f, normalizedTime = acc + (Time.time - t0) * spd };
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info();

        /// <summary>
        /// A trigger stays set until ResetTrigger and any name is accepted here. Unity clears a
        /// trigger when a transition consumes it and warns about parameters the controller does not
        /// define.
        /// </summary>
        public void SetTrigger(string n) { parms[n] = true; StubEngine.Print("[anim] " + name + " trigger " + n); }
        public void ResetTrigger(string n) => parms.Remove(n);
        public void SetBool(string n, bool v) => parms[n] = v;
        public bool GetBool(string n) => parms.TryGetValue(n, out var v) && v is bool b && b;
        public void SetInteger(string n, int v) => parms[n] = v;
    }

    // Plays for duration (+ startLifetime while particles fade out) unless looping.
    public class ParticleSystem : Component
    {
        public float duration = 1f, startLifetime = 1f;
        public bool loop;
        float start = float.NegativeInfinity, stopAt = float.NegativeInfinity;
        bool Emitting => start > stopAt && (loop || Time.time - start < duration);
        public bool isPlaying => Emitting || IsAlive(false);
        public bool isStopped => !isPlaying;
        public bool IsAlive(bool withChildren = true)
        {
            float end = start > stopAt ? (loop ? float.PositiveInfinity : start + duration) : stopAt;
            bool alive = start > float.NegativeInfinity && Time.time < end + startLifetime;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) alive |= c != this && c.IsAlive(false);
            return alive;
        }
        public void Play(bool withChildren = true)
        {
            start = Time.time;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Play(false);
        }
        public void Stop(bool withChildren = true)
        {
            if (Emitting) stopAt = Time.time;
            if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Stop(false);
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f; // a blank clip lasts 1 s unless the host sets it
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f;
        public bool loop, mute, playOnAwake = true;
        public AudioRolloffMode rolloffMode;
        float start, pos; // start: when play began (shifted back by the resume position); pos: position while not playing
        bool playing;
        float Length => clip ? clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)) : 0f;
        public bool isPlaying => playing && clip != null && Time.time >= start && (loop || Time.time - start < Length);
        public float time
        {
            get => !playing ? pos : Time.time < start ? 0f : loop && Length > 0 ? (Time.time - start) % Length * pitch : Mathf.Min(Time.time - start, Length) * pitch;
            set { pos = Mathf.Max(0, value); if (playing) start = Time.time - pos / Mathf.Max(0.01f, Mathf.Abs(pitch)); }
        }
        public void Play() => PlayDelayed(0f);
        public void PlayDelayed(float delay)
        {
            float at = playing ? 0f : pos;
            playing = true; start = Time.time + delay - at / Mathf.Max(0.01f, Mathf.Abs(pitch));
            StubEngine.Print("[audio] play " + (clip ? clip.name : "<none>") + (delay > 0 ? " after " + delay + "s" : ""));
        }
        public void Stop() { playing = false; pos = 0; }
        public void Pause() { if (playing) { pos = time; playing = false; } }
        public void UnPause() => Play();
    }
}
