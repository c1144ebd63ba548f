/*
 * A MonoInstance singleton that plays the shared button sound from its single AudioSource.
 */
using UnityEngine;

public class ButtonSoundController : MonoInstance<ButtonSoundController>
{
	public AudioSource buttonAudio;

	public void Play()
	{
		buttonAudio.Play();
	}
}
