/*
 * Offers the remove-ads window at most once a minute and handles the answer. OpenWindow pauses the
 * game menu and shows WindowAsk when all of these hold: the microphone flag is off, more than 60 s
 * have passed since the timer last reset, an interstitial is ready, nonconsumables[0] is unbought
 * and InAppSubway is not blocking. RemoveAds starts the no-ads purchase once, until NoThanks
 * resets the flag. NoThanks shows an interstitial instead. The window is hidden at Start, on the
 * static End event and whenever an interstitial closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetRemove : MonoBehaviour {
    public static GetRemove Instance;
    public GameObject WindowAsk;
    public GameObject SadWindow;
    public GameObject HappyWindow;
    public bool MicrophoneActive = false;
    public float TimeForAd;
    public delegate void TestVideoFinished();
    /// <summary>
    /// Initialised with a logging handler, so End is never null when raised.
    /// </summary>
    public static event TestVideoFinished End = () => { CDebug.Log("Test Key"); };

    public bool active = true;

    void Start()
    {
        Instance = this;
        // The clock starts here, so the first window can appear only a minute after Start.
        TimeForAd = Time.time;
        VideoEnd();
        AnalyticsGame.StartApp();
    }

    void Update()
    {
    }

    void OnEnable()
    {
        End += VideoEnd;
        AMEvents.Ad.Interstitial.Closed += VideoEnd;
    }

    void OnDisable()
    {
        End -= VideoEnd;
        AMEvents.Ad.Interstitial.Closed -= VideoEnd;
    }

    void VideoEnd()
    {
        WindowAsk.SetActive(false);
    }

    public bool MinuteGone()
    {
        if (SceneManager.GetActiveScene().name != "menu")
        {
            // The clock resets whenever the minute has passed, even if no interstitial is ready,
            // so a miss waits another full minute.
            if (Time.time - TimeForAd > 60f)
            {
                TimeForAd = Time.time;
                return AMEvents.Ad.Interstitial.IsReady();
            }
            else
            {
                return false;
            }
        }
        else
        {
            return false;
        }
    }

    public void OpenWindow()
    {
        if (MicrophoneActive == false)
        {
            // Outside Bonus mode, the menu is paused and analytics sent before showing. In Bonus
            // mode the same checks apply, but only when no NGameMenu exists.
            if (Stats.GetModeGame() != (int)Stats.gameMode.Bonus)
            {
                if (MinuteGone() == true && 
                    DDDStoreManager.Instance.nonconsumables[0].bought == false && 
                    InAppSubway.Instance.BlockWindow == false)
                {
                    if (NGameMenu.Instance != null && NGameMenu.Instance.State != NGameMenu.NGameMenuState.Pause)
                    {
                        NGameMenu.Instance.OnPauseButton_Click();
                    }
                    AnalyticsGame.PausePlease();
                    WindowAsk.SetActive(true);
                }
            }
            else
            {
                if (NGameMenu.Instance == null)
                {
                    if (MinuteGone() == true && 
                        DDDStoreManager.Instance.nonconsumables[0].bought == false &&
                        InAppSubway.Instance.BlockWindow == false)
                    {
                        if (NGameMenu.Instance != null && NGameMenu.Instance.State != NGameMenu.NGameMenuState.Pause)
                        {
                            NGameMenu.Instance.OnPauseButton_Click();
                        }
                        WindowAsk.SetActive(true);
                        AnalyticsGame.PausePlease();
                    }
                }
            }
        }
    }

    public void RemoveAds()
    {
        // The active flag blocks repeat taps until NoThanks, or a failed purchase in InAppSubway,
        // sets it back.
        if (active)
        {
            active = false;
            InAppSubway.Instance.BuyNoADS();
        }
    }

    public void NoThanks()
    {
        if (AMEvents.Ad.Banner.IsAdDisabled() == false)
        {
            AMEvents.Ad.Interstitial.Show();
            AnalyticsGame.ShowADS();
        }
        active = true;
        WindowAsk.SetActive(false);
        AnalyticsGame.CancelPlease();
    }

    /// <summary>
    /// Swaps the sad panel for the happy one; InAppSubway calls this after a successful no-ads
    /// purchase.
    /// </summary>
    public void ChangeWindow()
    {
        SadWindow.SetActive(false);
        HappyWindow.SetActive(true);
    }
}
