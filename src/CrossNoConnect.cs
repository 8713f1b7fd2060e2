/*
 * Replays the no-internet logo tween when the ad cross is clicked while offline and banners are
 * not disabled. The handler is attached only while the component is enabled. Awake exposes the
 * latest instance through the static Instance.
 */
using UnityEngine;

public class CrossNoConnect : MonoBehaviour {
    public TweenTransform logoInternet;
    public static CrossNoConnect Instance;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        // Subscribed on each enable, as OnDisable unsubscribes.
        AMEvents.Ad.CrossClicked += ShowAttention;
        CDebug.Log("Подписались");
    }

    void Update()
    {
    }

    void OnDisable()
    {
        CDebug.Log("Отписались");
        AMEvents.Ad.CrossClicked -= ShowAttention;
    }

    public void ShowAttention()
    {
        // Online, or with banner ads disabled, the click only logs.
        if (AMUtils.AMNetwork.IsConnected() == false && AMEvents.Ad.Banner.IsAdDisabled() == false)
        {
            logoInternet.ResetToBeginning();
            logoInternet.PlayForward();
        }
        CDebug.Log("NO INTERNET CHECK");
    }

    /// <summary>
    /// Restarts the same tween without the checks. Nothing in this class calls it.
    /// </summary>
    void ShowInEditor()
    {
        logoInternet.ResetToBeginning();
        logoInternet.PlayForward();
    }
}
