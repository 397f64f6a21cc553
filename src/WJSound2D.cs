/*
 * A static sound player whose AudioSources all sit on one hidden root object that survives scene
 * loads; if that root is destroyed, the next use makes a new one and clears the tables. Each
 * effect gets an id from a rising counter and an entry holding its source and an expected end time
 * in real, unscaled seconds. Entries are dropped lazily by RemoveFinished at the start of each
 * play or lookup, which is what frees their source for reuse. Mute is stored in PlayerPrefs and
 * pushed to every AudioSource in the scene when set and after each scene load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays sound effects and background music through AudioSources on one hidden object kept across scenes.
public static class WJSound2D
{
    public class PlayingEffectInfo
    {
        public int Id;
        public AudioSource Source;
        public bool IsPaused;
        /// <summary>
        /// Real time by which a one-shot should be over, float.MaxValue for loops; while paused it
        /// holds the time left instead.
        /// </summary>
        internal float EndTime;
    }

    public delegate void EventMute(bool isMute);
    public static event EventMute OnMuteCallback;

    private const string MUTE_KEY = "WJSound2D_Mute";
    private static GameObject sRoot;
    private static AudioSource sMusic;
    private static readonly List<AudioSource> sSources = new List<AudioSource>();
    private static readonly Dictionary<int, PlayingEffectInfo> sEffects = new Dictionary<int, PlayingEffectInfo>();
    /// <summary>
    /// Ids start at 1, so -1 never names a playing effect.
    /// </summary>
    private static int sNextId = 1;

    public static bool Mute
    {
        // Nothing saved yet counts as not muted.
        get { return PlayerPrefs.GetInt(MUTE_KEY, 0) == 1; }
        set
        {
            PlayerPrefs.SetInt(MUTE_KEY, value ? 1 : 0);
            PlayerPrefs.Save();
            // Reaches every AudioSource found in the scene, not only this class's own.
            MuteAll(value);
            if (OnMuteCallback != null)
            {
                OnMuteCallback(value);
            }
        }
    }

    public static int PlayEffect(string name, bool isLoop, float volume = 1f, float delay = 0f)
    {
        return PlayEffect(LoadClip(name), isLoop, volume, delay);
    }

    public static int PlayEffect(AudioClip clip, bool isLoop, float volume = 1f, float delay = 0f)
    {
        // Pruning first frees the sources of finished effects so GetFreeSource can hand them out
        // again.
        RemoveFinished();
        if (clip == null)
        {
            // A missing clip, such as no Resources/Audio asset by that name, gives -1, which every
            // lookup treats as unknown.
            return -1;
        }
        AudioSource source = GetFreeSource();
        source.clip = clip;
        source.loop = isLoop;
        source.volume = volume;
        source.mute = Mute;
        source.PlayDelayed(delay);

        PlayingEffectInfo info = new PlayingEffectInfo();
        info.Id = sNextId++;
        info.Source = source;
        // Example: a 1.5 s clip with a 0.5 s delay started at real time 10 gets EndTime 12, and
        // RemoveFinished drops it after that.
        info.EndTime = isLoop ? float.MaxValue : Now() + delay + clip.length;
        sEffects[info.Id] = info;
        return info.Id;
    }

    /// <summary>
    /// The id is discarded, so this sound cannot be stopped or paused later.
    /// </summary>
    public static void PlayEffectOneShot(string name, float volume = 1f)
    {
        PlayEffect(LoadClip(name), false, volume, 0f);
    }

    public static void PlayEffectOneShot(AudioClip clip, float volume = 1f)
    {
        PlayEffect(clip, false, volume, 0f);
    }

    public static void StopEffect(int soundId)
    {
        PlayingEffectInfo info = FindEffect(soundId);
        if (info != null)
        {
            info.Source.Stop();
            // Removing the entry marks its source free for the next effect.
            sEffects.Remove(soundId);
        }
    }

    public static void PauseEffect(int soundId)
    {
        PlayingEffectInfo info = FindEffect(soundId);
        if (info != null && !info.IsPaused)
        {
            info.Source.Pause();
            info.IsPaused = true;
            info.EndTime -= Now();      // time left while paused
        }
    }

    public static void ResumeEffect(int soundId)
    {
        PlayingEffectInfo info = FindEffect(soundId);
        if (info != null && info.IsPaused)
        {
            info.Source.UnPause();
            info.IsPaused = false;
            // Adds back the current time: EndTime 12 paused at 11 becomes 1, and resuming at 20
            // makes it 21, one second from now.
            info.EndTime += Now();
        }
    }

    /// <summary>
    /// Paused, finished and unknown ids all give false.
    /// </summary>
    public static bool IsPlaying(int soundId)
    {
        PlayingEffectInfo info = FindEffect(soundId);
        return info != null && !info.IsPaused;
    }

    public static PlayingEffectInfo FindEffect(int soundId)
    {
        RemoveFinished();
        PlayingEffectInfo info;
        sEffects.TryGetValue(soundId, out info);
        return info;
    }

    /// <summary>
    /// The music source is kept apart from the effect pool and made once per root; a new call
    /// replaces the clip and restarts it.
    /// </summary>
    public static void PlayBackgroundMusic(AudioClip clip, float volume)
    {
        if (sMusic == null)
        {
            sMusic = Root().AddComponent<AudioSource>();
        }
        sMusic.clip = clip;
        sMusic.loop = true;
        sMusic.volume = volume;
        sMusic.mute = Mute;
        sMusic.Play();
    }

    public static void PauseBackgroundMusic()
    {
        if (sMusic)
        {
            sMusic.Pause();
        }
    }

    public static void ResumeBackgroundMusic()
    {
        if (sMusic && sMusic.clip != null && !sMusic.isPlaying)
        {
            sMusic.UnPause();
        }
    }

    private static AudioClip LoadClip(string name)
    {
        // Clips come from Resources/Audio/; a missing one loads as null.
        return Resources.Load<AudioClip>("Audio/" + name);
    }

    private static float Now()
    {
        return Time.realtimeSinceStartup;
    }

    private static void RemoveFinished()
    {
        float now = Now();
        List<int> done = null;
        foreach (PlayingEffectInfo info in sEffects.Values)
        {
            // An entry goes when its source was destroyed or, if not paused, its end time has
            // passed; looping entries never time out.
            if (!info.Source || (!info.IsPaused && now > info.EndTime))
            {
                // Ids are gathered first because the dictionary cannot change while it is being
                // enumerated.
                if (done == null) done = new List<int>();
                done.Add(info.Id);
            }
        }
        if (done == null) return;
        foreach (int id in done)
        {
            // The source is stopped before it becomes free, so a new clip never overlaps leftover
            // sound.
            if (sEffects[id].Source) sEffects[id].Source.Stop();
            sEffects.Remove(id);
        }
    }

    private static AudioSource GetFreeSource()
    {
        // Drops sources destroyed along with an earlier root.
        sSources.RemoveAll(s => !s);
        // A source is free when no tracked effect holds it, checked against every entry.
        foreach (AudioSource source in sSources)
        {
            bool used = false;
            foreach (PlayingEffectInfo info in sEffects.Values)
            {
                if (info.Source == source) { used = true; break; }
            }
            if (!used) return source;
        }
        // With no free source the pool grows by one, so its size follows the most effects playing
        // at once.
        AudioSource created = Root().AddComponent<AudioSource>();
        sSources.Add(created);
        return created;
    }

    // Every source follows the saved mute, a page's own too: those there now, and those of each scene loaded later.
    private static void MuteAll(bool mute)
    {
        // FindObjectsOfType returns only active objects, so sources on inactive objects keep their
        // mute until their scene's next load.
        foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>())
        {
            source.mute = mute;
        }
    }

    private static GameObject Root()
    {
        if (!sRoot)
        {
            sRoot = new GameObject("WJSound2D");
            Object.DontDestroyOnLoad(sRoot);
            // Hooked when the root is made: each newly loaded scene's sources get the saved mute.
            SceneManager.sceneLoaded += (scene, mode) => MuteAll(Mute);
            // A new root means the old sources are gone, so entries pointing at them are cleared.
            sSources.Clear();
            sEffects.Clear();
            sMusic = null;
        }
        return sRoot;
    }
}
