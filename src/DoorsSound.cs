/*
 * Plays the door open and close sounds through one static instance, reapplying the user sound
 * volume on each play; any later copy destroys only its component.
 */
using UnityEngine;

public class DoorsSound : MonoBehaviour
{
	public static DoorsSound Instance;

	public AudioSource open;

	public AudioSource close;

	private void Awake()
	{
		if (Instance)
		{
			Object.Destroy(this);
		}
		else
		{
			Instance = this;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void PlayOpen()
	{
		open.volume = UserSettings.SoundVolume;
		open.Play();
	}

	public void PlayClose()
	{
		close.volume = UserSettings.SoundVolume;
		close.Play();
	}
}
