using System.IO;
using UnityEngine;

/// <summary>
/// Keeps a recorded announcement as a 16-bit PCM WAV file in the save folder.
/// </summary>
public class VoiceRecFile : MonoBehaviour
{
    public static VoiceRecFile Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Writes the clip to persistentDataPath/name.wav, replacing an earlier one.
    /// </summary>
    public void Save(string name, AudioClip clip)
    {
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        int dataSize = samples.Length * 2;

        using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(Application.persistentDataPath, name + ".wav"))))
        {
            w.Write("RIFF".ToCharArray());
            w.Write(36 + dataSize);
            w.Write("WAVEfmt ".ToCharArray());
            w.Write(16);
            w.Write((short)1);
            w.Write((short)clip.channels);
            w.Write(clip.frequency);
            w.Write(clip.frequency * clip.channels * 2);
            w.Write((short)(clip.channels * 2));
            w.Write((short)16);
            w.Write("data".ToCharArray());
            w.Write(dataSize);
            foreach (float s in samples)
                w.Write((short)(Mathf.Clamp(s, -1f, 1f) * short.MaxValue));
        }
    }
}
