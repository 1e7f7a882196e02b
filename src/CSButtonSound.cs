/*
 * Plays the button click sound; UI buttons call ButtonSound from their click events.
 */
using UnityEngine;

public class CSButtonSound : MonoBehaviour 
{


	public void ButtonSound()
	{
		CSAudioManager.PlaySound(CSAudioManager.AUDIO_INDEX.CLICK_BUTTON);
	}
}
