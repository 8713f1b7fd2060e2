/*
 * Records from the first listed microphone into a non-looping 10-second, 10000 Hz clip, stops
 * after five seconds and saves the clip as "temp". Stop cancels the pending timed call.
 */
using UnityEngine;

public class PlayBackVoice : MonoBehaviour
{
    public AudioSource voice;

    string selectedDevice;

    // Use this for initialization
    void Start()
    {
        this.selectedDevice = Microphone.devices[0].ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Record() {
        this.voice.clip = Microphone.Start(selectedDevice, false, 10, 10000);
        Invoke("Stop", 5f);
    }

    public void Stop()
    {
        CancelInvoke("Stop");
        Microphone.End(selectedDevice);
        VoiceRecFile.Instance.Save("temp", voice.clip);
    }
}
