using UnityEngine;

/// <summary>
/// The train's announcer: follows the station the ride is at or heading for, and on the cab's
/// announcement button ("InformatorClick") plays the clip for that station and the current state
/// in the voice chosen in the settings.
/// </summary>
public class AutoInformator : MonoBehaviour
{
    public enum StatusInfo
    {
        BeforeStation,
        OnStation,
        AfterStation,
        LastStation
    }

    public static AutoInformator Instance;

    public StatusInfo State;
    /// <summary>
    /// Step of NextIndex: 1 down the line, -1 back after the last station.
    /// </summary>
    public int Koef = 1;
    public bool firstStationEnd;
    /// <summary>
    /// Station.IndexStation of the station announced.
    /// </summary>
    public int Index;

    public AudioSource source;
    [Header("Four clips per station, in StatusInfo order:")]
    public AudioClip[] male;
    public AudioClip[] female;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        EventAgregator.AddListener("InformatorClick", Announce);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("InformatorClick", Announce);
    }

    public void NextIndex()
    {
        Index += Koef;
    }

    void Announce()
    {
        AudioClip[] clips = Stats.GetInformatorVoice() == "female" ? female : male;
        int i = Index * 4 + (int)State;
        // Past either end of the line there is nothing to say.
        if (i < 0 || i >= clips.Length)
            return;
        source.clip = clips[i];
        source.volume = UserSettings.SoundVolume;
        source.Play();
    }
}
