/*
 * Mutes game audio while an interstitial or rewarded video ad is shown, and restores it when the
 * ad closes or a reward succeeds. Subscribing happens half a second after enabling, and only when
 * banner ads are not disabled. OnDisable removes all five handlers and cancels a pending
 * Subscribe. Muting first pauses the game menu. After a real-time half second it zeroes the music
 * player volume and the current track's AudioSource and disables the AudioListeners found, outside
 * the "menu" scene. Both restore handlers set these back to 1 and re-enable the listeners.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BannerOptimization : MonoBehaviour {
    Camera[] cams;
    AudioListener[] audios;

    void OnEnable()
    {
        if (AMEvents.Ad.Banner.IsAdDisabled() == false)
        {
            // Invoked by name. If the component is disabled within 0.5 s, OnDisable cancels the
            // call, so no handlers are added after removal.
            Invoke("Subscribe", 0.5f);
        }
    }

    void FixedUpdate()
    {
	}

    void OnDisable()
    {
        // Removing handlers that were never added has no effect, so this works whether or not
        // Subscribe ran.
        CancelInvoke("Subscribe");
        AMEvents.Ad.Interstitial.Impression -= DisableMusic;
        AMEvents.Ad.Interstitial.Closed -= EnableMusic;

        AMEvents.Ad.RewardedVideo.Impression -= DisableMusic;
        AMEvents.Ad.RewardedVideo.Closed -= EnableMusic;

        AMEvents.Ad.RewardedVideo.Success -= EnableMusicSpecialForSuccessReward;
    }

    void Subscribe()
    {
        AMEvents.Ad.Interstitial.Impression += DisableMusic;
        AMEvents.Ad.Interstitial.Closed += EnableMusic;

        AMEvents.Ad.RewardedVideo.Impression += DisableMusic;
        AMEvents.Ad.RewardedVideo.Closed += EnableMusic;

        AMEvents.Ad.RewardedVideo.Success += EnableMusicSpecialForSuccessReward;
    }

    void DisableMusic()
    {
        StartCoroutine(DisableMusicInvoke());
    }

    IEnumerator DisableMusicInvoke()
    {
        Debug.Log("Disable_Music");
        NGameMenu.Instance.OnPauseButton_Click();
        // A real-time wait still elapses when Time.timeScale is zero, which it may be after the
        // pause call above.
        yield return new WaitForSecondsRealtime(0.5f);
        if (SceneManager.GetActiveScene().name != "menu")
        {
            cams = FindObjectsOfType<Camera>();
            audios = FindObjectsOfType<AudioListener>();
            MusicPlayer.Instance.Volume = 0;
            if (MusicPlayer.Instance.current_track != null)
            {
                MusicPlayer.Instance.current_track.gameObject.GetComponent<AudioSource>().volume = 0;
            }
            // With the listeners disabled, no scene audio is heard through them, not only the
            // music track.
            for (int k = 0; k < audios.Length; k++)
            {
                audios[k].enabled = false;
            }
        }
    }

    void EnableMusic()
    {
        
        Debug.Log("Enable_Music");
        if (SceneManager.GetActiveScene().name != "menu")
        {
            cams = FindObjectsOfType<Camera>();
            audios = FindObjectsOfType<AudioListener>();
        MusicPlayer.Instance.Volume = 1;
            if (MusicPlayer.Instance.current_track != null)
            {
                MusicPlayer.Instance.current_track.gameObject.GetComponent<AudioSource>().volume = 1;
            }
            for (int k = 0; k < audios.Length; k++)
        {
            audios[k].enabled = true;
        }
        }
    }

    /// <summary>
    /// The int parameter only matches the Success event's signature and is ignored. The body does
    /// what EnableMusic does, without the log line.
    /// </summary>
    void EnableMusicSpecialForSuccessReward(int costil = 0)
    {
        if (SceneManager.GetActiveScene().name != "menu")
        {
            cams = FindObjectsOfType<Camera>();
            audios = FindObjectsOfType<AudioListener>();
            MusicPlayer.Instance.Volume = 1;
            if (MusicPlayer.Instance.current_track != null)
            {
                MusicPlayer.Instance.current_track.gameObject.GetComponent<AudioSource>().volume = 1;
            }
            for (int k = 0; k < audios.Length; k++)
            {
                audios[k].enabled = true;
            }
        }
    }
}
