/*
 * Enables or disables the AudioSource at the given index to match the saved sound-on setting.
 */
using UnityEngine;

public class PlaySoundIntro : MonoBehaviour
{
    public AudioSource[] audioSource;

    public void PlaySound(int audioSourceNumber)
    {
        audioSource[audioSourceNumber].enabled = GameManager.Instance.GetGameStatus().savedProperties.soundOn;
    }
}
