/*
 * Mutes this object's AudioSource unless the game menu is in its Normal state.
 */
using UnityEngine;

public class DontPlayOnPause : MonoBehaviour {
    AudioSource audioSource;
    void Start() {
        audioSource = GetComponent<AudioSource>();
    }
    void Update() {
        if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal) {
            // Reapplied every frame, so sound volume changes take effect immediately.
            audioSource.volume = UserSettings.SoundVolume;
            audioSource.enabled = true;
        } else {
            audioSource.enabled = false;
        }
    }
}
