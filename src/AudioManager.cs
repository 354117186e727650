/*
 * Plays music and sound effects on AudioSource components it adds to its own game object, and
 * stores both volume settings in PlayerPrefs so they persist between runs. Music and one-shot
 * effects each use one lazily created source, and keyed sounds get one reusable source per key.
 * Each looping effect gets a fresh source that fades in; when stopped through its RepeatingSfx
 * handle, it fades out and is destroyed. The SfxVolume setter pushes the new value to every effect
 * source it tracks, which is why keyed and looping sources are kept in collections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Persistent audio service: one looping music source, SFX played on their own sources, sound
/// keys resolved through DataModel.GameSoundDefinitions to Resources paths, and the music and
/// SFX volumes kept across runs in PlayerPrefs.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    /// <summary>
    /// A looping sound that plays until stopped.
    /// </summary>
    public class RepeatingSfx
    {
        /// <summary>
        /// The handle only holds the source; the manager's repeating list does the tracking.
        /// </summary>
        readonly AudioSource source;

        public RepeatingSfx(AudioSource source)
        {
            this.source = source;
        }

        public void Stop(float fade)
        {
            // Removed before the fade so later SfxVolume changes no longer reset its volume while
            // it fades to 0 and is destroyed.
            instance.repeating.Remove(source);
            instance.StartCoroutine(instance.Fade(source, 0f, fade, true));
        }
    }

    public float MaxVolume
    {
        // This is also the default both volume getters return before any value has been saved.
        get { return 1f; }
    }

    AudioSource music;
    AudioSource sfx;
    /// <summary>
    /// One source per sound key, created on first use and kept for the life of the manager.
    /// </summary>
    readonly Dictionary<string, AudioSource> keyed = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Looping sources still playing; entries leave only through RepeatingSfx.Stop.
    /// </summary>
    readonly List<AudioSource> repeating = new List<AudioSource>();

    public float MusicVolume
    {
        // Read from PlayerPrefs on every access rather than cached.
        get { return PlayerPrefs.GetFloat("MusicVolume", MaxVolume); }
        set
        {
            PlayerPrefs.SetFloat("MusicVolume", value);
            // Written to disk at once rather than at application exit.
            PlayerPrefs.Save();
            Music().volume = value;
        }
    }

    public float SfxVolume
    {
        get { return PlayerPrefs.GetFloat("SfxVolume", MaxVolume); }
        set
        {
            PlayerPrefs.SetFloat("SfxVolume", value);
            PlayerPrefs.Save();
            Sfx().volume = value;
            // Applied to every tracked effect source, so sounds already playing change volume too.
            foreach (AudioSource source in keyed.Values)
            {
                source.volume = value;
            }
            foreach (AudioSource source in repeating)
            {
                source.volume = value;
            }
        }
    }

    public void PlayMusic(AudioClip clip)
    {
        AudioSource source = Music();
        source.clip = clip;
        // Reapplied on each play so the saved value always governs the music source.
        source.volume = MusicVolume;
        source.Play();
    }

    public AudioClip CurrentMusic()
    {
        return Music().clip;
    }

    public void PlaySfx(AudioClip clip)
    {
        if (clip != null)
        {
            // PlayOneShot lets several clips overlap on the one shared source.
            Sfx().PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Plays the sound of a key on that key's own source, so the caller can stop it.
    /// </summary>
    public AudioSource playSoundFromStringKey(string key)
    {
        AudioSource source;
        if (!keyed.TryGetValue(key, out source))
        {
            // Assigned to the dictionary and the local in one statement; later calls for the same
            // key reuse and restart this source.
            keyed[key] = source = gameObject.AddComponent<AudioSource>();
        }
        // The clip is null when the key has no definition; the warning is logged by
        // createAudioClipFromStringKey.
        source.clip = createAudioClipFromStringKey(key);
        source.volume = SfxVolume;
        source.Play();
        return source;
    }

    public RepeatingSfx PlayRepeatingSfx(AudioClip clip, float fadeIn)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = clip;
        source.loop = true;
        // Starts silent and reaches SfxVolume after fadeIn seconds; the target is the volume at
        // call time.
        source.volume = 0f;
        source.Play();
        repeating.Add(source);
        StartCoroutine(Fade(source, SfxVolume, fadeIn, false));
        return new RepeatingSfx(source);
    }

    public AudioClip createAudioClipFromPath(string path)
    {
        return Resources.Load<AudioClip>(path);
    }

    public AudioClip createAudioClipFromStringKey(string key)
    {
        GameSoundDefinition sound;
        // Keys map to GameSoundDefinition entries whose Value is passed on as the Resources path.
        if (!DataModel.current.GameSoundDefinitions.TryGetValue(key, out sound))
        {
            Log.Warning("AudioManager: no sound for key {0}", key);
            return null;
        }
        return createAudioClipFromPath(sound.Value);
    }

    AudioSource Music()
    {
        if (music == null)
        {
            music = gameObject.AddComponent<AudioSource>();
            music.loop = true;
            music.volume = MusicVolume;
        }
        return music;
    }

    AudioSource Sfx()
    {
        if (sfx == null)
        {
            sfx = gameObject.AddComponent<AudioSource>();
            sfx.volume = SfxVolume;
        }
        return sfx;
    }

    /// <summary>
    /// Moves the volume of source to target over seconds; a stopped fade ends with the source
    /// removed.
    /// </summary>
    IEnumerator Fade(AudioSource source, float target, float seconds, bool stop)
    {
        float from = source.volume;
        // t accumulates frame times, so with seconds of 0 or less the loop never runs and the
        // volume jumps straight to target; for example, from 0 to 0.8 over 2 s, at t = 0.5 the
        // volume is 0.2.
        for (float t = 0f; t < seconds; t += Time.deltaTime)
        {
            source.volume = Mathf.Lerp(from, target, t / seconds);
            yield return null;
        }
        // Sets the exact target, because the last loop step stops short of t / seconds reaching 1.
        source.volume = target;
        if (stop)
        {
            source.Stop();
            // Destroy removes only the AudioSource component, not the manager's game object.
            Destroy(source);
        }
    }
}
