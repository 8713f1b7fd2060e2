/*
 * Shows whichever of the on and off widgets matches UserSettings.SoundEnabled by setting their
 * alpha. SwitchSound flips the setting and updates both widgets.
 */
using UnityEngine;

public class UISoundButton : MonoBehaviour 
{
    public UIWidget on, off;

	void Start()
	{
        on.alpha = UserSettings.SoundEnabled ? 1 : 0;
        off.alpha = UserSettings.SoundEnabled ? 0 : 1;
    }

    public void SwitchSound()
    {
        UserSettings.SetSoundEnabled(!UserSettings.SoundEnabled);
        on.alpha = UserSettings.SoundEnabled ? 1 : 0;
        off.alpha = UserSettings.SoundEnabled ? 0 : 1;
    }
}
