/*
 * Drives the sibling AudioSource from game state and user settings. It can start playback by
 * itself after an optional delay, replay a random clip on a fixed interval, pause while the game
 * menu is in a pause, loss or win state, and resume once the menu is back to normal. It also
 * follows sound on/off and volume events from UserSettings. Pause records in needToContinue
 * whether audio was playing, and Resume plays again only in that case.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class CustomAudioSource : MonoBehaviour 
{
	public float DelayedStart;
    public bool MuteOnPause = true;
    public bool MuteOnEnd = true;
	public bool AutoPlay;
	public bool DestroyOnEnd;

	[Header("Loop")]
	public bool CustomLoop;
	public float LoopInterval;
	public AudioClip[] LoopSounds;

    AudioSource source;
    /// <summary>
    /// This is the inspector volume captured in Start, which HandleSoundVolumeChanged scales by
    /// UserSettings.SoundVolume.
    /// </summary>
    float preferredVolume;
    /// <summary>
    /// Set by Pause only when the source was playing; Resume clears it and starts Play_Internal
    /// again.
    /// </summary>
    bool needToContinue;
	
    void Start()
    {
        source = this.GetComponent<AudioSource>();
        if (source)
        {
            preferredVolume = source.volume;
            // Start attaches the handlers on the first enable and OnEnable on each later one;
            // OnDisable detaches them every time.
            Subscribe();

            if (AutoPlay)
            {
				if (DelayedStart > 0)
                {
					// The source stays disabled until the delayed Play_Internal runs.
					source.enabled = false;
					Invoke("Play_Internal", DelayedStart);
				}
				else
					Play_Internal();
            }
            else
                source.enabled = false;
        }
        else
            Destroy(this);
    }

    void OnEnable()
    {
        if (source)
            Subscribe();
    }

    void OnDisable()
    {
        Unsubscribe();
    }

    void Subscribe()
    {
        UserSettings.SoundVolumeChanged += HandleSoundVolumeChanged;
        UserSettings.SoundChanged += HandleSoundChanged;
    }

    void HandleSoundVolumeChanged()
    {
        source.volume = preferredVolume * UserSettings.SoundVolume;
    }

    void Unsubscribe()
    {
        UserSettings.SoundChanged -= HandleSoundChanged;
        UserSettings.SoundVolumeChanged -= HandleSoundVolumeChanged;
    }

    void HandleSoundChanged()
    {
        source.enabled = UserSettings.SoundEnabled;
    }

    void Update()
    {
        if (NGameMenu.Instance)
        {
            if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal)
            {
                // Pauses only for the menu states chosen by the Mute flags; with MuteOnPause
                // false, the Pause state leaves audio running.
                if ((MuteOnPause && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause) ||
                    (MuteOnEnd && (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss || NGameMenu.Instance.State == NGameMenu.NGameMenuState.Win)))
                {
                    Pause();
                }
            }
            else
            {
                if (needToContinue)
                {
                    Resume();
                }
            }

            // On each frame with a menu present, this sets the volume straight to
            // UserSettings.SoundVolume, replacing the preferredVolume-scaled value from
            // HandleSoundVolumeChanged.
            source.volume = UserSettings.SoundVolume;
        }
    }

    public void Play()
    {
		if (DelayedStart > 0)
			Invoke ("Play_Internal", DelayedStart);
		else
			Play_Internal ();
    }

    void Play_Internal()
    {
        // When sound is off the source is disabled, but the loop or destroy scheduling below still
        // runs.
        if (UserSettings.SoundEnabled)
        {
			if(CustomLoop)
			{
				if(LoopSounds.Length > 0)
					source.clip = LoopSounds[Random.Range(0, LoopSounds.Length)];
			}
            source.enabled = true;
            source.Play();
        }
        else
            source.enabled = false;

		// With CustomLoop, Play is scheduled LoopInterval seconds after each start, plus
		// DelayedStart when that is set. Otherwise, DestroyOnEnd removes the object one second
		// after the clip length.
		if(CustomLoop)
			Invoke ("Play", LoopInterval);
		else
			if (DestroyOnEnd)
				Destroy(this.gameObject, source.clip.length + 1f);
    }

    public void Stop()
    {
		// Both names are cancelled so that neither a pending loop nor a delayed start restarts
		// audio after Stop.
		CancelInvoke ("Play");
		CancelInvoke ("Play_Internal");

        // Stop, Pause and Resume can run before Start has cached the source, so each looks it up
        // itself.
        if (!source)
            source = this.GetComponent<AudioSource>();

        source.Stop();

        if (DestroyOnEnd)
            Destroy(this.gameObject);
    }

    public void Pause()
    {
		// Only the loop's next Play is cancelled; a delayed Play_Internal that is already
		// scheduled stays pending.
		CancelInvoke ("Play");

		if (!source)
            source = this.GetComponent<AudioSource>();

        if (source.isPlaying)
        {
            needToContinue = true;
        }
        source.Pause();
    }

    public void Resume()
    {
        if (!source)
            source = this.GetComponent<AudioSource>();

        source.volume = UserSettings.SoundVolume;

        if (needToContinue)
        {
            needToContinue = false;
            Play_Internal();
        }
    }
}
