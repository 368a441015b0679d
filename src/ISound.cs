using UnityEngine;

/// <summary>
/// Sound names are paths under Resources/Sounds. The loop is the music on a holder's AudioSource;
/// effects and special sounds get sources of their own.
/// </summary>
public interface ISound
{
    void InitializeSoundManager(float musicVolume, float fxVolume);
    void AddFxSound(GameObject holder, string soundName, bool loop);
    void AddLoopSound(GameObject holder, string clipName, bool play, bool loop);
    void AddSpecialSound(GameObject holder, SpecialSounds specialSound);
    void FadeOutLoop();
    void FadeInLoop();
    float GetFxVolume();
}
