/*
 * Adds a looping AudioSource, using clip[1] for prefab indices 4 and 12 and clip[0] for any other,
 * then each frame mutes it outside the Normal menu state or with sound off, or else scales its
 * volume and pitch with the player train's speed ratio.
 */
using UnityEngine;

public class MaxSpeedTrain : MonoBehaviour
{
	public AudioClip[] clip;

	private AudioSource source;

	private int soundTrain;

	private void Start()
	{
		soundTrain = TrainSpawnManager.currentPrefab;
		source = gameObject.AddComponent<AudioSource>();
		source.loop = true;
		switch (soundTrain)
		{
		case 4:
			source.clip = clip[1];
			break;
		case 12:
			source.clip = clip[1];
			break;
		default:
			source.clip = clip[0];
			break;
		}
		source.Play();
	}

	private void Update()
	{
		if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal)
		{
			source.mute = true;
			return;
		}
		if (!UserSettings.SoundEnabled)
		{
			source.mute = true;
			return;
		}
		source.mute = false;
		float speedRatio = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
		// At half speed with user volume 1, volume is 0.75 and pitch 1.165; no cap is applied in
		// code.
		source.volume = 1.5f * speedRatio * UserSettings.SoundVolume;
		source.pitch = 1f + speedRatio * 0.33f;
	}
}
