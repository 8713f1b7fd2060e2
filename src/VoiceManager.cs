/*
 * Records the player's voice from the microphone and plays it back, announcing playback through
 * the static startEvent and endEvent. ClickRecord acts only at a station and steps through a
 * state. In rec, a click starts a 10-second recording and moves to wait. In wait, clicks are
 * ignored until PopUpEnd moves to listen or ListenAuto ends the recording after 10 seconds. In
 * listen, a click ends the recording early. Either ending returns to rec and plays clips longer
 * than two seconds.
 */
using UnityEngine;
using MyBox;

public class VoiceManager : MonoBehaviour
{
    public UITweener[] tweenAlpha;
    public UITweener mainTween;
    /// <summary>
    /// Starts at wait, the enum's zero value, so clicks do nothing until PopUpEnd or Reset changes
    /// it.
    /// </summary>
    StateRec stateStatus;

    public GameObject MicObj;

    public AudioSource voice;

    bool recording;
    float timeRec;
    float soundVol;
    float musicVol;

    public bool isStation;

    public static VoiceManager Instance;

    public delegate void StartPanic();
    /// <summary>
    /// Starting with an empty delegate lets the events be raised when nothing has subscribed.
    /// </summary>
    public static event StartPanic startEvent = delegate { };

    public delegate void OffPanic();
    public static event OffPanic endEvent = delegate { };

    string selectedDevice;

    public enum StateRec { wait = 0, rec = 1, listen = 2 }

    void Awake()
    {
        Instance = this;
        isStation = false;
    }


    void Start()
    {
    }

    void Update()
    {
        // timeRec measures how long the recording runs and also sets how long playback lasts.
        if (recording) timeRec += Time.deltaTime;
    }

    public void ClickRecord(){
        AnalyticsGame.ControlMic();
        if (isStation)
        {
            switch (stateStatus)
            {
                case StateRec.wait:
                    break;
                case StateRec.rec:
                    RecMethod();
                    break;
                case StateRec.listen:
                    ListenMethod();
                    break;
                default:
                    break;
            }
        }

    }

    public void PopUpEnd() {
        if (stateStatus == StateRec.wait)
        {
            stateStatus = StateRec.listen;
        }
    }

    void RecMethod() {
        if (GetRemove.Instance != null)
        {
            GetRemove.Instance.MicrophoneActive = true;
        }
        // Any clip that is playing is stopped, and its timed stop cancelled, before the new
        // recording replaces the clip.
        CancelInvoke("Stop");
        Stop();
        stateStatus = StateRec.wait;
        recording = true;

        foreach (var tween in tweenAlpha)
        {
            tween.PlayForward();
        }

        CheckVolumes(true);

        // Non-looping clip of 10 seconds at 10000 Hz; ListenAuto fires when it is full.
        voice.clip = Microphone.Start(selectedDevice, false, 10, 10000);
        Invoke("ListenAuto", 10f);

    }

    void ListenMethod() {
        if (GetRemove.Instance != null)
        {
            GetRemove.Instance.MicrophoneActive = false;
        }
        // Cancels the automatic ending so it cannot fire after a manual one.
        CancelInvoke("ListenAuto");
        CheckVolumes(false);
        stateStatus = StateRec.rec;
        recording = false;

        foreach (var tween in tweenAlpha)
        {
            tween.PlayReverse();
        }

        Microphone.End(selectedDevice);
        if (timeRec > 2)
        {
            voice.volume = UserSettings.SoundVolume;
            voice.Play();

            AnalyticsGame.ControlMicRec();

            startEvent();
            // The clip is always 10 seconds long, so Stop is timed to the recorded length: 4.3 s
            // recorded stops playback after 4.3 s.
            Invoke("Stop", timeRec);
            timeRec = 0;
            EventAgregator.Invoke("MicMission");
        }
    }

    void ListenAuto()
    {
        if (GetRemove.Instance != null)
        {
            GetRemove.Instance.MicrophoneActive = false;
        }
        stateStatus = StateRec.rec;
        recording = false;

        foreach (var tween in tweenAlpha)
        {
            tween.PlayReverse();
        }

        Microphone.End(selectedDevice);
        if (timeRec > 2)
        {
            voice.volume = UserSettings.SoundVolume;
            voice.Play();
            startEvent();
            Invoke("Stop", timeRec);
            timeRec = 0;
        }
    }

    public void Stop()
    {
        // endEvent is raised only if playback was running, so a second Stop does nothing.
        if (voice.isPlaying)
        {
            voice.Stop();
            endEvent();
            CheckVolumes(false);
            voice.clip = null;
        }
    }

    public void Reset() {
        stateStatus = StateRec.rec;
    }

    void CheckVolumes(bool rec)
    {
    }

    public void VoiceButtonStatus() {
        if (isStation)
        {
            MicObj.SetActive(true);
            mainTween.PlayForward();
        }
        else {
            mainTween.PlayReverse();
            // Hides the mic object one second later, after the reverse tween has had time to run.
            Invoke("Disable",1f);
        }
    }

    void Disable() {
        MicObj.SetActive(false);
        CheckVolumes(false);
    }



}
