/*
 * Plays the named sound at full volume whenever the object is enabled.
 */
using UnityEngine;

public class SoundOnEnable : MonoBehaviour
{

	public string NameSound;
	
	void OnEnable()
	{
		SoundPlayer.Instance.Play(NameSound,1.0f);
	}
}
