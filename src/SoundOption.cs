/*
 * Toggles audio between muted and 0.8, using TurnOff's visibility as the current state: visible
 * means muted, so a click hides it and sets music and sound volumes to 0.8, and the next click
 * mutes them again.
 */
using UnityEngine;

public class SoundOption : MonoBehaviour
{
    public GameObject TurnOff;

    public void ControlSound()
    {
        if (TurnOff.activeInHierarchy)
        {
            TurnOff.SetActive(false);
            CSAudioManager.m_AudioManager.m_MusicVolume = 0.8f;
            CSAudioManager.m_AudioManager.m_SoundVolume = 0.8f;
            CSAudioManager.SetMusicVolume(0.8f);
        }
        else if(!TurnOff.activeInHierarchy)
        {
            TurnOff.SetActive(true);
            CSAudioManager.m_AudioManager.m_MusicVolume = 0f;
            CSAudioManager.m_AudioManager.m_SoundVolume = 0f;
            CSAudioManager.SetMusicVolume(0f);
        }
    }
}
