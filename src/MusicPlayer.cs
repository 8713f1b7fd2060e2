using UnityEngine;

/// <summary>
/// Plays Tracks one after another, each as a CustomMusicSource child that follows the music
/// settings; Volume scales them all.
/// </summary>
public class MusicPlayer : MonoBehaviour
{
    public static MusicPlayer Instance;

    public AudioClip[] Tracks = new AudioClip[0];
    public float Volume = 1f;
    /// <summary>
    /// Tracks wait through the ad plug-in's pause and resume events.
    /// </summary>
    public bool OnPauseWait;
    /// <summary>
    /// Tracks stop at the analytics plug-in's end event.
    /// </summary>
    public bool OnEndStop;
    public CustomMusicSource current_track;

    private int trackIndex = -1;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PlayNext();
    }

    public void OnTrackEnd(CustomMusicSource track)
    {
        if (track == current_track)
            PlayNext();
    }

    void PlayNext()
    {
        if (Tracks.Length == 0)
            return;

        trackIndex = (trackIndex + 1) % Tracks.Length;
        GameObject track = new GameObject("Music " + Tracks[trackIndex].name);
        track.transform.SetParent(transform, false);
        track.AddComponent<AudioSource>();
        current_track = track.AddComponent<CustomMusicSource>();
        current_track.Clip = Tracks[trackIndex];
        current_track.MaxVolume = UserSettings.MusicVolume * Volume;
    }
}
