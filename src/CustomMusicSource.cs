/*
 * Plays one clip on the attached AudioSource for the life of its game object: it fades in on
 * Start, fades out near the clip's end, then reports to MusicPlayer and destroys itself once the
 * source stops. Volume is the user music volume times the player volume, refreshed on UserSettings
 * events and, while an NMenu exists, every frame. Pause, resume, music-toggle and end events move
 * the track between playing and waiting. Start subscribes to these events only under MusicPlayer
 * flags, and OnDestroy unsubscribes under the same checks.
 */
using UnityEngine;
using AMEvents;
using UnityEngine.UI;

[RequireComponent(typeof(AudioSource))]
public class CustomMusicSource : MonoBehaviour {
    public AudioClip Clip;
    public bool Fade = true;
    public bool DestroyOnEnd = true;
    public bool DebugMode = false;
    public float MaxVolume = 1;
    public float FadeTime = 1.5f;
    /// <summary>
    /// When true, the track is muted or paused rather than finished, so Update keeps the object
    /// alive even though the source may not be playing.
    /// </summary>
    public bool Wait = false;

    private AudioSource s;
    private AudioFader fader;
    /// <summary>
    /// Playback position saved by Pause; Resume and ForceResume seek back to it.
    /// </summary>
    private float wait_time;
    /// <summary>
    /// Set by Stop; once true, Pause, Resume and ForceResume return without doing anything.
    /// </summary>
    private bool stop = false;

    // Use this for initialization
    void Start () {
        SetSource(); // Не выносить в Awake!
        SetStartFade();

        UserSettings.MusicChanged += HandleMusicChanged;
        UserSettings.MusicVolumeChanged += HandleMusicVolumeChanged;

        if(MusicPlayer.Instance)
        {
            // With music disabled the clip still plays, but at volume 0 and marked waiting, so a
            // later MusicChanged can bring it back through ForceResume. Destroying the fader
            // cancels the fade-in that SetStartFade began.
            if (!UserSettings.MusicEnabled)
            {
                if (fader)
                    Destroy(fader);
                s.volume = 0;
                Wait = true;
            }

            if (MusicPlayer.Instance.OnPauseWait)
            {
                AMEvents.AMEvents.PauseEvent += HandlePauseEvent;
                AMEvents.AMEvents.ResumeEvent += HandleResumeEvent;
            }
            if (MusicPlayer.Instance.OnEndStop)
            {
                SafeAnalytics.EndEvent += HandleEndEvent;
            }

            // Because Wait may already be true here, a muted start only updates MaxVolume and
            // leaves the source at 0.
            HandleMusicVolumeChanged();
        }

        s.Play();
    }

    private void HandleMusicVolumeChanged()
    {
        // E.g. setting 0.5 × player volume 0.8 = 0.4. A track with no player keeps its own
        // volume, as in Start; a waiting (muted or paused) one takes it when it resumes.
        if (!MusicPlayer.Instance)
            return;
        MaxVolume = UserSettings.MusicVolume*MusicPlayer.Instance.Volume;
        if (!Wait)
            s.volume = MaxVolume;
    }

    private void OnDestroy() {
        if(DebugMode)
            CDebug.Log("CMS "+name + ": OnDestroy");

        UserSettings.MusicChanged -= HandleMusicChanged;
        UserSettings.MusicVolumeChanged -= HandleMusicVolumeChanged;
        if (MusicPlayer.Instance) {
            if (MusicPlayer.Instance.OnPauseWait)
            {
                AMEvents.AMEvents.PauseEvent -= HandlePauseEvent;
                AMEvents.AMEvents.ResumeEvent -= HandleResumeEvent;
            }

            if (MusicPlayer.Instance.OnEndStop)
            {
                SafeAnalytics.EndEvent -= HandleEndEvent;
            }
        }
    }

    private void HandlePauseEvent()
    {
        if (DebugMode)
            CDebug.Log("CMS " + name + ": PauseEvent");
        // Fades out only while the menu is in its Pause state and the track is playing; a pause
        // event with no menu instance is ignored.
        if(NGameMenu.Instance != null && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause && !Wait)
        {
            Pause();
        }
    }

    private void HandleResumeEvent()
    {
        if (DebugMode)
            CDebug.Log("CMS " + name + ": ResumeEvent");
        if (NGameMenu.Instance != null)
        {
            if(NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
            {
                // The volume is refreshed even when the track was not waiting. With no menu
                // instance, the branch below resumes without this refresh.
                s.volume = MaxVolume = UserSettings.MusicVolume*MusicPlayer.Instance.Volume;
                if (Wait)
                {
                    Resume();
                }
            }
        }
        else
        {
            Resume();
        }
    }

    private void HandleEndEvent()
    {
        if (DebugMode)
            CDebug.Log("CMS " + name + ": EndEvent");
        // Stops only when a menu instance exists; otherwise the end event is ignored.
        if (NGameMenu.Instance != null)
        {
            Stop();
        }
    }

    private void HandleMusicChanged()
    {
        if (DebugMode)
            CDebug.Log("CMS " + name + ": MusicChangeEvent");
        if (UserSettings.MusicEnabled)
        {
            if (Wait)
            {
                // Unlike Resume, this skips the fade and jumps straight to MaxVolume at the saved
                // position.
                ForceResume();
            }
        }
        else
        {
            if (!Wait)
            {
                Pause();
            }
        }
    }

    private void SetSource()
    {
        s = GetComponent<AudioSource>();
        s.clip = Clip;
    }

    private void SetStartFade()
    {
        if (DebugMode)
            CDebug.Log("CMS " + name + ": Start Fade "+ name);
        if (Fade)
        {
            SetFader(0, MaxVolume);
        }
        else
        {
            s.volume = MaxVolume;
        }
    }

    // Update is called once per frame
    void Update () {
        if (!fader)
        {
            // The check runs only while no fader is active. With Fade on, a 120 s clip and a
            // FadeTime of 1.5 begin fading out at 118.5 s.
            if ((s.time > Clip.length - (Fade ? FadeTime : 0)))
            {
                SetEndFade();
            }
        }

        // Not playing and not waiting means the clip ran out or the end fade stopped the source.
        if (!s.isPlaying && !Wait)
        {
            if (DebugMode)
                CDebug.Log("CMS " + name + ": End play "+ name);
            if(MusicPlayer.Instance)
                MusicPlayer.Instance.OnTrackEnd(this);
            Destroy(gameObject);
        }
        // While an NMenu exists, the volume is polled every frame rather than only on events.
        if (NMenu.Instance)
        {
            HandleMusicVolumeChanged();
        }
    }

    private void SetEndFade()
    {
        if (DebugMode)
            CDebug.Log("CMS " + name + ": End Fade "+name);
        if (Fade)
        {
            // Fades from the current volume rather than from MaxVolume, so a partly faded track
            // continues smoothly. Passing true makes the fader stop the source when it finishes.
            SetFader(s.volume, 0, true);
        }
        else {
            s.volume = 0;
            s.Stop();
        }
    }

    /// <summary>
    /// Replaces any running fader. When from equals to there is nothing to fade: a Pause on an
    /// already silent source just returns, and an end fade from 0 stops the source at once.
    /// </summary>
    private void SetFader(float from, float to, bool stop = false)
    {
        if (fader)
        {
            Destroy(fader);
        }

        if(from == to)
        {
            if(stop)
                s.Stop();
            return;
        }

        if (DebugMode)
            CDebug.Log("CMS " + name + ": Start fade from " +from+" to "+to+" stop = "+stop);

        fader = gameObject.AddComponent<AudioFader>();
        fader.From = from;
        fader.To = to;
        fader.FadeTime = FadeTime;
        fader.StopOnEnd = stop;
    }

    private void Pause()
    {
        if (stop)
            return;
        if (DebugMode)
            CDebug.Log("CMS " + name + ": Pause " + name);
        if (Fade)
        {
            SetFader(s.volume, 0);
            // The clip keeps playing during the fade-out, so the saved position lies past it: at
            // 30 s with a FadeTime of 1.5, it is 31.5 s.
            wait_time = s.time + FadeTime;
        }
        else {
            s.volume = 0;
            wait_time = s.time;
        }
        Wait = true;
    }

    private void Resume()
    {
        if (stop)
            return;
        if (DebugMode)
            CDebug.Log("CMS " + name + ": Resume " + name);
        if (Fade)
        {
            SetFader(0, MaxVolume);
        }
        else {
            s.volume = MaxVolume;
        }
        s.time = wait_time;
        Wait = false;
    }

    private void ForceResume()
    {
        if (stop)
            return;
        if (DebugMode)
            CDebug.Log("CMS " + name + ": ForceResume " + name);
        s.volume = MaxVolume;
        s.time = wait_time;
        Wait = false;
    }

    public void Stop()
    {
        // Clearing Wait lets Update destroy the object once the end fade stops the source. Setting
        // stop keeps later pause or resume events from reviving it.
        Wait = false;
        stop = true;
        if (DebugMode)
            CDebug.Log("CMS " + name + ": Stop");
        SetEndFade();
    }
}
