/*
 * Drives an AudioSource already on the same object, removing this component when there is none,
 * and turns it down as the player train speeds up.
 */
using UnityEngine;

public class LoopSoundGame : MonoBehaviour
{
	public bool isEngineTrain;

	private AudioSource itemAudio;

	private void Start()
	{
		if (GetComponent<AudioSource>())
		{
			itemAudio = GetComponent<AudioSource>();
		}
		else
		{
			Object.Destroy(this);
		}
	}

	private void Update()
	{
		if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal)
		{
			itemAudio.mute = true;
			return;
		}
		if (!UserSettings.SoundEnabled)
		{
			itemAudio.mute = true;
			return;
		}
		itemAudio.mute = false;
		// Precedence makes this 1 - 1.5 × speed/maxSpeed: half speed gives 0.25, and from two
		// thirds of max speed on the value is zero or below.
		float a = 1f - Train.player.trainController.speed / Train.player.trainController.maxSpeed * 1.5f;
		itemAudio.volume = a * UserSettings.SoundVolume;
	}
}
