/*
 * A MonoInstance singleton that holds four player sounds, each with its own AudioSource wired by
 * the scene builder. Each method plays one sound; the swim sound is the only one that can also be
 * stopped.
 */
using UnityEngine;

public class AudioManager : MonoInstance<AudioManager>
{
	public AudioSource playerHitAudio;
	public AudioSource playerDeathAudio;
	public AudioSource jumpDownAudio;
	public AudioSource swimAudio;

	public void PlayPlayerHitAudio()
	{
		playerHitAudio.Play();
	}

	public void PlayPlayerDeathAudio()
	{
		playerDeathAudio.Play();
	}

	public void PlayJumpDownAudio()
	{
		jumpDownAudio.Play();
	}

	public void PlaySwimSound()
	{
		swimAudio.Play();
	}

	public void StopSwimSound()
	{
		swimAudio.Stop();
	}
}
