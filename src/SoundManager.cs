using System.Collections;
using UnityEngine;

/// <summary>
/// ISound on the hub. Clips load from Resources/Sounds. The music loop plays on the holder's own
/// AudioSource; each effect plays on a child of its holder, and each special sound gets a source
/// of its own on its holder.
/// </summary>
public class SoundManager : MonoBehaviour, ISound
{
    const string soundsFolder = "Sounds/";
    /// <summary>
    /// Seconds a fade takes to go between silence and full volume.
    /// </summary>
    const float fadeTime = 1f;

    float musicVolume;
    float fxVolume;
    AudioSource loopSource;

    public void InitializeSoundManager(float _musicVolume, float _fxVolume)
    {
        musicVolume = _musicVolume;
        fxVolume = _fxVolume;
    }

    public float GetFxVolume()
    {
        return fxVolume;
    }

    /// <summary>
    /// Plays the effect only while sound is on, which is unknown until the game status exists. A
    /// looping effect keeps playing; any other is removed when its clip ends.
    /// </summary>
    public void AddFxSound(GameObject holder, string soundName, bool loop)
    {
        GameStatus gameStatus = GameManager.Instance.GetGameStatus();
        if (gameStatus == null || !gameStatus.savedProperties.soundOn)
            return;
        AudioClip clip = LoadClip(soundName);
        if (clip == null)
            return;

        // A child of its own keeps the holder's first AudioSource free for the music.
        GameObject fx = new GameObject(clip.name);
        fx.transform.SetParent(holder.transform, false);
        AudioSource source = fx.AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = fxVolume;
        source.loop = loop;
        source.Play();
        if (!loop)
            Destroy(fx, clip.length);
    }

    /// <summary>
    /// Puts the clip on the holder's AudioSource at music volume. The same clip already playing
    /// goes on from where it is; play false stops the source.
    /// </summary>
    public void AddLoopSound(GameObject holder, string clipName, bool play, bool loop)
    {
        AudioClip clip = LoadClip(clipName);
        if (clip == null)
            return;

        // A fade still running would otherwise take the new volume back down.
        StopAllCoroutines();
        loopSource = holder.GetComponent<AudioSource>();
        if (loopSource == null)
            loopSource = holder.AddComponent<AudioSource>();

        if (loopSource.clip == null || loopSource.clip.name != clip.name)
        {
            loopSource.Stop();
            loopSource.clip = clip;
        }
        loopSource.loop = loop;
        loopSource.volume = musicVolume;
        if (!play)
            loopSource.Stop();
        else if (!loopSource.isPlaying)
            loopSource.Play();
    }

    /// <summary>
    /// Adds a looping source for the sound's clip at effects volume and stores it in the sound;
    /// the caller starts it.
    /// </summary>
    public void AddSpecialSound(GameObject holder, SpecialSounds specialSound)
    {
        AudioSource source = holder.AddComponent<AudioSource>();
        source.clip = LoadClip(specialSound.name);
        source.loop = true;
        source.volume = fxVolume;
        specialSound.audioSource = source;
    }

    /// <summary>
    /// Fades the music to silence, then stops it.
    /// </summary>
    public void FadeOutLoop()
    {
        if (loopSource == null || !loopSource.isPlaying)
            return;
        StopAllCoroutines();
        StartCoroutine(FadeLoop(0f));
    }

    /// <summary>
    /// Starts the music from silence if it is stopped, and fades it up to music volume.
    /// </summary>
    public void FadeInLoop()
    {
        if (loopSource == null)
            return;
        StopAllCoroutines();
        if (!loopSource.isPlaying)
        {
            loopSource.volume = 0f;
            loopSource.Play();
        }
        StartCoroutine(FadeLoop(musicVolume));
    }

    IEnumerator FadeLoop(float targetVolume)
    {
        while (loopSource != null && loopSource.volume != targetVolume)
        {
            loopSource.volume = Mathf.MoveTowards(loopSource.volume, targetVolume, Time.deltaTime / fadeTime);
            yield return null;
        }
        if (loopSource != null && targetVolume == 0f)
            loopSource.Stop();
    }

    AudioClip LoadClip(string soundName)
    {
        AudioClip clip = Resources.Load(soundsFolder + soundName) as AudioClip;
        if (clip == null)
            DebugMessages.Write("Sound not found: " + soundsFolder + soundName);
        return clip;
    }
}
