using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's short sounds by clip name, each on its own AudioSource, at the given volume
/// times the sound volume setting; nothing plays while sound is off.
/// </summary>
public class SoundPlayer : MonoBehaviour
{
    public static SoundPlayer Instance;

    public AudioClip[] Sounds = new AudioClip[0];

    private Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

    void Awake()
    {
        Instance = this;
    }

    public void Play(string name, float volume = 1f)
    {
        if (!UserSettings.SoundEnabled)
            return;

        AudioSource source;
        if (!sources.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = System.Array.Find(Sounds, clip => clip.name == name);
            sources[name] = source;
        }
        source.volume = volume * UserSettings.SoundVolume;
        source.Play();
    }

    public void PlayClick()
    {
        Play("click");
    }
}
