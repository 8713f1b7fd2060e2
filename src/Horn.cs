/*
 * Plays a looping horn and fades it out on release, reached through a static Instance set in
 * Start. PlayClip cancels any running fade and starts the loop at user volume, but only when sound
 * is enabled. Release restarts the Lerp fade, and VRHorn plays the horn and schedules Release one
 * second later.
 */
using UnityEngine;
using System.Collections;

public class Horn : MonoBehaviour
{
	public static Horn Instance;

	public AudioSource hornSource;

	public AudioClip[] clip;

	private bool isTaping;

	private float duration = 1.5f;

	private void Start()
	{
		Instance = this;
	}

	public void PlayClip()
	{
		if (UserSettings.SoundEnabled)
		{
			hornSource.volume = UserSettings.SoundVolume;
			AnalyticsGame.ControlHorn();
			SoundPlayer.Instance.Play("horn", 0.3f);
			StopCoroutine("Lerp");
			hornSource.loop = true;
			hornSource.Play();
			EventAgregator.Invoke("Horn");
			SteamStatsAndAchievements.SetAchiv(AchivData.noise_maker);
		}
	}

	public void Release()
	{
		StopCoroutine("Lerp");
		StartCoroutine("Lerp");
		SoundPlayer.Instance.Play("horn", 0.3f);
	}

	/// <summary>
	/// Fades volume from the user volume to zero over duration; Mathf.Lerp clamps past the end, so
	/// volume reaches 0 and the loop exits, or exits early once the source stops.
	/// </summary>
	private IEnumerator Lerp()
	{
		float end = Time.time + duration;
		float startNum = UserSettings.SoundVolume;
		if (hornSource.isPlaying)
		{
			while (hornSource.volume > 0f)
			{
				if (!hornSource.isPlaying)
				{
					break;
				}
				float lerpValue = (end - Time.time) / duration;
				lerpValue = 1f - lerpValue;
				hornSource.volume = Mathf.Lerp(startNum, 0f, lerpValue);
				yield return null;
			}
		}
	}

	public void VRHorn()
	{
		CancelInvoke("Release");
		CancelInvoke("Stop");
		StopCoroutine("Lerp");
		PlayClip();
		Invoke("Release", 1f);
	}
}
