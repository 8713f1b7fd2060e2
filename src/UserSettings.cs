/*
 * Keeps the sound and music settings in static fields that other code reads directly, and stores
 * each one through PlayerPrefsHelper under a key matching its field name. ReadPrefs replaces the
 * defaults with the stored values and raises no event. Each setter updates its field, saves it,
 * then raises its own event, so listeners read the new value.
 */
using System;

/// <summary>
/// Sound and music settings, saved when set. ReadPrefs loads all four (volume 1 and on by default).
/// Each setter raises its event.
/// </summary>
public static class UserSettings
{
    public static float SoundVolume = 1f;
    public static float MusicVolume = 1f;
    public static bool SoundEnabled = true;
    public static bool MusicEnabled = true;

    public static event Action SoundChanged;
    public static event Action MusicChanged;
    public static event Action SoundVolumeChanged;
    public static event Action MusicVolumeChanged;

    /// <summary>
    /// Raises no event, so listeners subscribed before this call must re-read the fields
    /// themselves.
    /// </summary>
    public static void ReadPrefs()
    {
        SoundVolume = PlayerPrefsHelper.GetFloat("SoundVolume", 1f);
        MusicVolume = PlayerPrefsHelper.GetFloat("MusicVolume", 1f);
        SoundEnabled = PlayerPrefsHelper.GetBool("SoundEnabled", true);
        MusicEnabled = PlayerPrefsHelper.GetBool("MusicEnabled", true);
    }

    public static void SetSoundEnabled(bool enabled)
    {
        SoundEnabled = enabled;
        PlayerPrefsHelper.SetBool("SoundEnabled", enabled);
        // With no subscriber the event is null, and invoking it would throw.
        if (SoundChanged != null) SoundChanged();
    }

    public static void SetMusicEnabled(bool enabled)
    {
        MusicEnabled = enabled;
        PlayerPrefsHelper.SetBool("MusicEnabled", enabled);
        if (MusicChanged != null) MusicChanged();
    }

    public static void SetSoundVolume(float volume)
    {
        SoundVolume = volume;
        SaveSoundVolume();
        if (SoundVolumeChanged != null) SoundVolumeChanged();
    }

    public static void SetMusicVolume(float volume)
    {
        MusicVolume = volume;
        SaveMusicVolume();
        if (MusicVolumeChanged != null) MusicVolumeChanged();
    }

    /// <summary>
    /// Saves whatever SoundVolume holds, so code that sets the field directly can store it without
    /// raising SoundVolumeChanged.
    /// </summary>
    public static void SaveSoundVolume()
    {
        PlayerPrefsHelper.SetFloat("SoundVolume", SoundVolume);
    }

    public static void SaveMusicVolume()
    {
        PlayerPrefsHelper.SetFloat("MusicVolume", MusicVolume);
    }
}
