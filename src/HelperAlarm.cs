/*
 * Subscribes to ad events 0.3 seconds after being enabled and unsubscribes when disabled. On a
 * cross click it plays the tween only while offline and ads are not disabled.
 */
using UnityEngine;

public class HelperAlarm : MonoBehaviour {

    public static HelperAlarm Instance;
    public TweenTransform ts;
    /// <summary>
    /// Static, so it is shared across instances. The first interstitial close clears it and
    /// LoadProgressBar.startWindow, and later closes do nothing.
    /// </summary>
    public static bool look = true;

    void OnEnable()
    {
        Invoke("ActivCross", 0.3f);
    }

    void OnDisable()
    {
        AMEvents.Ad.CrossClicked -= CrossAlarm;
        AMEvents.Ad.Interstitial.Closed -= OnFinishedFS;
    }

    void Awake()
    {
        Instance = this;
    }


    void Update()
    {

    }

    void ActivCross()
    {
        AMEvents.Ad.CrossClicked += CrossAlarm;
        AMEvents.Ad.Interstitial.Closed += OnFinishedFS;
    }

    void OnFinishedFS()
    {
        if (look)
        {
            look = false;
            LoadProgressBar.startWindow = false;
        }
    }
    public void CrossAlarm()
    {
        // Returns while connected, so the tween plays only without a network.
        if (AMUtils.AMNetwork.IsConnected())
        {
            return;
        }

        if (AMEvents.Ad.Banner.IsAdDisabled())
            return;
        ts.ResetToBeginning();
        ts.PlayForward();
    }
    
}
