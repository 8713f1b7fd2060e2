using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The special music, looping on this object's AudioSource at the music volume: "SpecialMusicOn"
/// plays it (a ride playing or resumed, the event train shown in the menu) and "SpecialMusicOff"
/// stops it (the menu opening, a pause, the event train hidden). game is set when the player
/// leaves the menu for a run (MenuController.GoToLevel); from then on each scene loaded plays it,
/// since a ride opens in NGameMenu's Normal state without entering it (no SpecialMusicOn), and
/// the menu's opening stops it again.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class NYMusic : MonoBehaviour
{
    public static NYMusic Instance;

    public bool game;

    private AudioSource music;

    void Awake()
    {
        Instance = this;
        music = GetComponent<AudioSource>();
    }

    void OnEnable()
    {
        EventAgregator.AddListener("SpecialMusicOn", MusicOn);
        EventAgregator.AddListener("SpecialMusicOff", MusicOff);
        SceneManager.sceneLoaded += SceneLoaded;
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("SpecialMusicOn", MusicOn);
        EventAgregator.RemoveListener("SpecialMusicOff", MusicOff);
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (game)
            MusicOn();
    }

    void MusicOn()
    {
        music.volume = UserSettings.MusicVolume;
        if (!music.isPlaying)
            music.Play();
    }

    void MusicOff()
    {
        music.Stop();
    }
}
