/*
 * Shows a no-internet tween when the ad cross-click event fires offline and the banner ad is not
 * disabled. Awake registers the component as the static Instance. Enable and disable pair the
 * subscription to AMEvents.Ad.CrossClicked, so only an enabled loader reacts.
 */
using UnityEngine;
using SimpleJSON;
using AMUtils;

public class LoaderNoInternet : MonoBehaviour {

    public static LoaderNoInternet Instance;
    public TweenTransform logoInternet;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        AMEvents.Ad.CrossClicked += ShowAttention;
        CDebug.Log("Подписались в загрузке");
    }

    void Update()
    {
        
    }

    void OnDisable()
    {
        // Unsubscribing here matches the += in OnEnable; without it, a disabled or destroyed
        // loader would stay on the static event.
        AMEvents.Ad.CrossClicked -= ShowAttention;
        CDebug.Log("Отписались в загрузке");
    }

    public void ShowAttention()
    {
        if (!AMUtils.AMNetwork.IsConnected() && !AMEvents.Ad.Banner.IsAdDisabled())
        {
            // Resetting before PlayForward restarts the tween from its first frame on each click,
            // even if it is mid-play.
            logoInternet.ResetToBeginning();
            logoInternet.PlayForward();
        }
        CDebug.Log("NO INTERNET CHECK");
    }

    void ShowInEditor()
    {
        logoInternet.ResetToBeginning();
        logoInternet.PlayForward();
    }

}
