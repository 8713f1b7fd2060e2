/*
 * Binds the sound and music sliders to UserSettings. Start loads saved volumes into the sliders
 * and applies them, then attaches the setters. Each setter stores the new value and keeps the
 * enabled flag in step with it. OnDisable saves both volumes again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundSettings : MonoBehaviour {
	
	public Slider soundSlider;
	public Slider musicSlider;

	void Start () {

		// Both channels are enabled before ReadPrefs; the setters below turn a channel off again
		// when its volume is 0.
		UserSettings.SetSoundEnabled(true);
		UserSettings.SetMusicEnabled(true);
		UserSettings.ReadPrefs();

		soundSlider.value = UserSettings.SoundVolume;
		SetSoundVolume(UserSettings.SoundVolume);

		SetMusicVolume(UserSettings.MusicVolume);
		musicSlider.value = UserSettings.MusicVolume;

		soundSlider.onValueChanged.RemoveAllListeners();
		musicSlider.onValueChanged.RemoveAllListeners();
		soundSlider.onValueChanged.AddListener(SetSoundVolume);
		musicSlider.onValueChanged.AddListener(SetMusicVolume);
	}
	void OnDisable()
	{
		UserSettings.SaveMusicVolume();
		UserSettings.SaveSoundVolume();
	}

	public void SetSoundVolume(float value)
	{
		UserSettings.SetSoundVolume(value);
		
		// Volume 0 disables sound and any other value enables it; the flag is set only when it
		// would change.
		if(value == 0f)
		{
			if (UserSettings.SoundEnabled)
			{
				UserSettings.SetSoundEnabled(false);
			}
		}
		else
		{
			if(!UserSettings.SoundEnabled)
			{
				UserSettings.SetSoundEnabled(true);
			}
		}

		UserSettings.SaveSoundVolume();
	}

	public void SetMusicVolume(float value)
	{
		UserSettings.SetMusicVolume(value);
		
		if(value == 0f)
		{
			if (UserSettings.MusicEnabled)
			{
				UserSettings.SetMusicEnabled(false);	
			}
		}
		else
		{
			if(!UserSettings.MusicEnabled)
			{
				UserSettings.SetMusicEnabled(true);
			}
		}

		UserSettings.SaveMusicVolume();
	}
}
