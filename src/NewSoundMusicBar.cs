/*
 * Binds a Slider to audio volume. Start loads the saved music volume into it, and every change
 * writes the slider's value to both the music and the sound volume.
 */
using AMUtils;
using UnityEngine;
using UnityEngine.UI;

public class NewSoundMusicBar : MonoBehaviour
{
    private Slider bar;

    private float prevValue = 0.5f;

    private void Awake()
    {
        bar = GetComponent<Slider>();
    }

    // Use this for initialization
    private void Start()
    {
        bar.value = UserSettings.MusicVolume;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OnValueChange()
    {
        Debug.Log(bar.value);


        UserSettings.SetMusicVolume(bar.value);
        UserSettings.SetSoundVolume(bar.value);
            
    }
}
