/*
 * Plays sound idSound through SoundPlayer when Play is called.
 */
using UnityEngine;

public class SoundItem : MonoBehaviour {
    public string idSound;

    public SoundItem() { }

    public void Play () {
        SoundPlayer.Instance.Play(idSound, 1f);
    }
}
