/*
 * Manages background music on one AudioSource held in a static field, shared by every instance.
 * FindClip resolves a SoundTemplate key to a clip, prefers a language-specific folder and falls
 * back to "Audio/". It assigns the clip without playing it, so PlayBackgroundMusic must follow to
 * start it from the beginning.
 */
using System;
using UnityEngine;

public class ZWBackgroundMusic : MonoBehaviour
{
    public static ZWBackgroundMusic instance;
    // 音频资源路径
    private const string s_default_audio_path = "Audio/";
    private static AudioSource g_BackgroundMusic;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        g_BackgroundMusic = GetComponent<AudioSource>();
        // Clearing the remembered name on each Awake lets the same track be reassigned to a
        // freshly found AudioSource.
        s_lastPlayingBgMusicName = string.Empty;
    }

    public void FindClip(string key)
    {
        if (SoundTemplate.Tem(key) == null)
        {
            return;
        }

        string clipName = SoundTemplate.Tem(key).Name;

        // The template name may list several clips separated by ':'; one is picked at random, so
        // "a:b" yields either "a" or "b".
        string[] clipNames = clipName.Split(':');
        clipName = clipNames[UnityEngine.Random.Range(0, clipNames.Length)];

        // Requesting the clip already assigned does nothing, so the current playback is left
        // untouched.
        if ( clipName == s_lastPlayingBgMusicName)
        {
            return;
        }

        // 先尝试加载本地语言版的背景音乐，若不存在该本地化音乐则加载通用的背景音乐
        if (s_localization_audio_path == null)
        {
            // The language path is built once and cached statically, so later language changes do
            // not alter it.
            s_localization_audio_path = s_default_audio_path + TORVILOR.SettingReader.ScriptableObject.Language.ToString() + "/";
        }
        var temp_clip = Resources.Load<AudioClip>(s_localization_audio_path + clipName);

        if (null == temp_clip)
        {
            temp_clip = Resources.Load<AudioClip>(s_default_audio_path + clipName);
        }

        if (null == temp_clip)
        {
            Debug.LogWarning(string.Format("未找到  Audio Clip :{0} 和 {1}", s_localization_audio_path + clipName, s_default_audio_path + clipName));
            return;
        }

        if (temp_clip != null)
        {
            s_lastPlayingBgMusicName = clipName;
            g_BackgroundMusic.clip = temp_clip;
            // Volume is forced back to full on every new clip.
            g_BackgroundMusic.volume = 1;
        }
        else
        {
            Debug.Log("not found audio clip " + clipName);
        }

        print(temp_clip);
    }

    public void PlayBackgroundMusic()
    {
        // Rewinding to 0 restarts the track, whereas ResumeBackgroundMusic continues from the
        // paused position.
        g_BackgroundMusic.time = 0;
        g_BackgroundMusic.Play();
    }

    public void PauseBackgroundMusic()
    {
        g_BackgroundMusic.Pause();
    }

    public void ResumeBackgroundMusic()
    {
        g_BackgroundMusic.Play();
    }

    static string s_lastPlayingBgMusicName = string.Empty;
    static string s_localization_audio_path = null; // 本地语言的音频资源
}
