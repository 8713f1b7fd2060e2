// Stand-in for the Unity engine (UnityEngine audio): nothing is heard. An AudioSource "plays" by
// setting isPlaying; its time runs on in real time (times pitch) each frame and it stops at the end
// of its clip unless it loops. Clips are blank placeholders with a length. The microphone is a
// recording-device stand-in: Start gives a blank clip of the asked length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data = new float[0];
        public float length => frequency > 0 ? (float)samples / frequency : 0f;
        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

        /// <summary>Copies the clip's samples from the offset on (a blank clip gives silence).</summary>
        public bool GetData(float[] buffer, int offsetSamples)
        {
            for (int i = 0; i < buffer.Length; i++)
            {
                int j = offsetSamples * channels + i;
                buffer[i] = j < data.Length ? data[j] : 0f;
            }
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        float volumeValue = 1f;
        AudioClip clipValue;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float time;
        public bool isPlaying { get; private set; }
        public float volume { get => volumeValue; set => volumeValue = Mathf.Clamp01(value); }
        /// <summary>Another clip stops the one playing.</summary>
        public AudioClip clip { get => clipValue; set { if (value != clipValue) Stop(); clipValue = value; } }

        public void Play() => isPlaying = clip != null;
        public void Pause() => isPlaying = false;
        public void Stop() { isPlaying = false; time = 0f; }

        internal override void EngineEnabledChanged(bool nowEnabled)
        {
            if (!nowEnabled) Stop();
            else if (playOnAwake) Play();
        }

        // Called each frame by the engine, like a script's Update.
        void Update()
        {
            if (!isPlaying) return;
            time += Time.unscaledDeltaTime * pitch;
            if (time < clip.length) return;
            if (loop && clip.length > 0f) time %= clip.length;
            else Stop();
        }
    }

    public class AudioListener : Behaviour { }

    public static class Microphone
    {
        public static string[] devices => new[] { "Microphone" };
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
            => AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
        public static void End(string deviceName) { }
    }
}
