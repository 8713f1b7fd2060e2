/*
 * Adds a looping AudioSource whose clip follows the current train prefab index. Each frame it
 * mutes the source outside the Normal menu state or when sound is off; otherwise it sets volume
 * and pitch from the player train's speed ratio.
 */
using UnityEngine;

public class KnockTrainSound : MonoBehaviour
{
	public AudioClip[] clip = new AudioClip[5];

	private AudioSource source;

	private int soundTrain;

	private void Start()
	{
		soundTrain = TrainSpawnManager.currentPrefab;
		source = gameObject.AddComponent<AudioSource>();
		// Indices 0 to 4 pick the clip with the same index; every other index, including 5 and 12,
		// falls back to clip[0].
		switch (soundTrain)
		{
		case 0:
			source.clip = clip[0];
			break;
		case 1:
			source.clip = clip[1];
			break;
		case 2:
			source.clip = clip[2];
			break;
		case 3:
			source.clip = clip[3];
			break;
		case 4:
			source.clip = clip[4];
			break;
		case 5:
			source.clip = clip[0];
			break;
		case 12:
			source.clip = clip[0];
			break;
		default:
			source.clip = clip[0];
			break;
		}
		source.playOnAwake = false;
		source.loop = true;
		source.volume = UserSettings.SoundVolume;
		source.Play();
	}

	private void Update()
	{
		// Any menu state other than Normal mutes the sound without changing volume or pitch.
		if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal)
		{
			source.mute = true;
		}
		else if (!UserSettings.SoundEnabled)
		{
			source.mute = true;
		}
		else
		{
			float speedRatio = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
			source.volume = 1.4f * speedRatio * UserSettings.SoundVolume;
			if (source.volume > 0.85f)
			{
				source.volume = 0.85f;
			}
			// With user volume 1, a ratio of 0.2 gives 0.28, raised to the 0.35 floor once speed
			// exceeds 1; a ratio of 0.8 gives 1.12, capped at 0.85.
			if (source.volume < 0.35 && Train.player.trainController.speed > 1.0)
			{
				source.volume = 0.35f;
			}
			// At full speed this gives 1.7, so the cap holds pitch at 1.6 from about 86% of max
			// speed.
			source.pitch = 1f + speedRatio * 0.7f;
			if (source.pitch > 1.6f)
			{
				source.pitch = 1.6f;
			}
			source.mute = false;
		}
	}
}
