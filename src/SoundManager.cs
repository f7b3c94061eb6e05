using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent sound owner. Music plays on the child BgmSource, effects on the AudioSource each
/// caller passes to Cal, and the button click on this object's own AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance = null;

    public enum SoundState
    {
        On,
        Off
    }

    public bool soundaktifmi = true;
    public SoundState MusicState = SoundState.On;

    [Header("Sesler ------------------------------------------------------------------------")]
    public AudioClip background;
    public List<AudioClip> sesler;

    AudioSource bgmSource;
    AudioSource butonSesi;

    void Awake()
    {
        // Same pattern as ReklamStart: a duplicate from a reloaded scene is removed at once, so
        // Find("/SoundManager") in the same frame returns the first instance.
        if (Instance)
        {
            DestroyImmediate(this.gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        bgmSource = transform.Find("BgmSource").GetComponent<AudioSource>();
        butonSesi = GetComponent<AudioSource>();
        // On first launch StartMenager writes "ses" and "muzik" only after this runs, so a missing
        // key counts as on.
        soundaktifmi = PlayerPrefs.GetInt("ses", 1) == 1;
        MusicState = PlayerPrefs.GetInt("muzik", 1) == 1 ? SoundState.On : SoundState.Off;
    }

    public bool IsMusicOff()
    {
        return MusicState == SoundState.Off;
    }

    public void PlayMusic(AudioClip clip, bool loop)
    {
        if (bgmSource.clip == clip && bgmSource.isPlaying)
        {
            return;
        }
        bgmSource.clip = clip;
        bgmSource.loop = loop;
        bgmSource.Play();
    }

    /// <summary>
    /// StartMenager has already flipped "ses" and soundaktifmi, so this only follows the pref.
    /// </summary>
    public void ToggleSound()
    {
        soundaktifmi = PlayerPrefs.GetInt("ses", 1) == 1;
    }

    /// <summary>
    /// StartMenager has already flipped "muzik"; the music follows it.
    /// </summary>
    public void ToggleMusic()
    {
        if (PlayerPrefs.GetInt("muzik", 1) == 1)
        {
            MusicState = SoundState.On;
            PlayMusic(background, true);
        }
        else
        {
            MusicState = SoundState.Off;
            bgmSource.Stop();
        }
    }

    public void MuzikSesiAyarla(float ses, bool cal)
    {
        bgmSource.volume = ses;
        if (!cal)
        {
            bgmSource.Stop();
        }
        else if (!IsMusicOff())
        {
            PlayMusic(background, true);
        }
    }

    public void ButtonSesiCal()
    {
        if (soundaktifmi)
        {
            butonSesi.Play();
        }
    }

    /// <summary>
    /// Plays the clip named sesAdi on the caller's source; an unknown name or a missing source
    /// plays nothing.
    /// </summary>
    public void Cal(AudioSource kaynak, string sesAdi)
    {
        if (!soundaktifmi || kaynak == null)
        {
            return;
        }
        AudioClip ses = sesler.Find(s => s != null && s.name == sesAdi);
        if (ses != null)
        {
            kaynak.clip = ses;
            kaynak.Play();
        }
    }
}
