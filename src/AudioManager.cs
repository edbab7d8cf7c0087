/*
 * Persistent audio singleton: one-shot effects play on this object's AudioSource and background
 * music on its first child's AudioSource. The sound on/off choice is stored in PlayerPrefs and
 * applied to both as volume 0 or 1. Every static method except PlayBGM assumes Start has already
 * set _instance.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static bool SoundState
    {
        // Default 1 means sound is on when the key was never saved.
        get { return PlayerPrefs.GetInt("Sound", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("Sound", value ? 1 : 0);
            SetVolume(value ? 1 : 0);
        }
    }
    public static AudioManager Instance
    {
        get { return _instance; }
    }
    static AudioManager _instance;
    AudioSource bgmSource;

    void Start()
    {
        // A later copy destroys itself, so the first instance and its music carry on across
        // scenes.
        if (_instance)
            Destroy(gameObject);
        else
        {
            _instance = this;
            bgmSource = transform.GetChild(0).audio;
            DontDestroyOnLoad(gameObject);

            if (!SoundState)
                SetVolume(0);
        }
    }

    public static void PlayAudio(AudioClip clip)
    {
        _instance.audio.PlayOneShot(clip);
    }

    /// <summary>
    /// PlayBGM does nothing when no instance exists yet.
    /// </summary>
    public static void PlayBGM(AudioClip bgm)
    {
        if (_instance)
        {
            _instance.bgmSource.clip = bgm; 
            _instance.bgmSource.Play();
        }
    }

    public static void StopBGM()
    {
        _instance.bgmSource.Stop();
    }

    /// <summary>
    /// SoundState's setter calls this with 0 or 1.
    /// </summary>
    public static void SetVolume(float vol)
    {
        _instance.audio.volume = vol;
        _instance.bgmSource.audio.volume = vol;
    }
}
