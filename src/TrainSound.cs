/*
 * Adds a looping AudioSource whose clip follows the current train prefab index. Each frame it
 * mutes the source outside the Normal menu state or when sound is off; otherwise it sets volume
 * and pitch from the player train's speed ratio.
 */
using UnityEngine;

public class TrainSound : MonoBehaviour
{
	public AudioClip[] clip = new AudioClip[4];

	private AudioSource source;

	private int soundTrain;

	private void Start()
	{
		soundTrain = TrainSpawnManager.currentPrefab;
		source = gameObject.AddComponent<AudioSource>();
		// Indices 0 to 3 use the matching clip; 4, 5 and every other index use clip[0], so the
		// four-entry array is read only at indices 0 to 3.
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
			source.clip = clip[0];
			break;
		case 5:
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
			// With user volume 1, a ratio of 0.2 gives volume 0.6 and pitch 1.066; pitch reaches
			// the 1.1 cap at about 30% of max speed and stays there.
			source.volume = 3f * speedRatio * UserSettings.SoundVolume;
			source.pitch = 1f + speedRatio * 0.33f;
			if (source.pitch > 1.1f)
			{
				source.pitch = 1.1f;
			}
			source.mute = false;
		}
	}
}
