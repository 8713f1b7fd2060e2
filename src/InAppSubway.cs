/*
 * A persistent singleton that handles the no-ads purchase and the ad flow around it. It subscribes
 * BuyNoADS to the banner cross click and logs interstitial closes, guarded by the static subscribe
 * flag so repeated activations do not stack handlers. A cross click, or GetRemove.RemoveAds,
 * blocks the ask window and starts the purchase when the store is initialised and online;
 * otherwise it raises the cross alarm. Success disables banners and switches GetRemove to its
 * happy window. Failure resets GetRemove, and 0.1 s later unblocks the window, refreshes prices
 * and may show an interstitial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class InAppSubway : MonoBehaviour {
    /// <summary>
    /// Static flag shared across instances. It is set after subscribing and cleared in OnDisable,
    /// so Activate adds the handlers once per enable cycle.
    /// </summary>
    public static bool subscribe = false;
    public static bool canShow = true;
    public static InAppSubway Instance;
    /// <summary>
    /// Stays true until 11 seconds after Awake or until BuyNoADS runs.
    /// </summary>
    public static bool startScreen = true;
    public bool BlockWindow = false;
    public bool readyWatch = false;
	int numPack;

    void offStart()
    {
        startScreen = false;
    }

    void OnEnable()
    {
        Invoke("Activate", 0.3f);
    }

    /// <summary>
    /// Runs 0.3 s after both OnEnable and Start, so on the first enable it runs twice. The
    /// subscribe flag keeps the handlers single, but each run starts another 60 s WaitUnlockAds
    /// coroutine.
    /// </summary>
    void Activate()
    {
        // With banners active the cross is turned off. When banners already count as disabled,
        // DisableAd is called again.
        if(!AMEvents.Ad.Banner.IsAdDisabled())
        {
            AMEvents.Ad.EnableCross(false);
        }
        else
        {
            AMEvents.Ad.Banner.DisableAd();
        }
        if (subscribe == false)
        {
            AMEvents.Ad.CrossClicked += BuyNoADS;
            AMEvents.Ad.Interstitial.Closed += OnClosedAds;
        }
        subscribe = true;
        StartCoroutine("WaitUnlockAds");
    }

    void AccessAds()
    {
        readyWatch = true;
    }

    public void RestartAds()
    {
        readyWatch = false;
    }

    IEnumerator WaitUnlockAds()
    {
        yield return new WaitForSeconds(60f);
        readyWatch = true;
    }

    void Awake()
    {
        // A later copy destroys its own GameObject; the first one is kept across scene loads.
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        if (startScreen)
        {
            Invoke("offStart", 11);
        }
    }

    void Start()
    {
        Invoke("Activate", 0.3f);
        // Checked at 1.5 s and again at 5 s, so a store that initialises late still turns banners
        // off for an owner of no-ads.
        Invoke("CheckAds", 1.5f);
        Invoke("CheckAds", 5f);
    }

    void OnDisable()
    {
        AMEvents.Ad.CrossClicked -= BuyNoADS;
        AMEvents.Ad.Interstitial.Closed -= OnClosedAds;
        subscribe = false;
        CDebug.Log("Отписались InAppSub");
    }

    void CheckAds()
    {
        if (DDDStoreManager.Instance.inited == true)
        {
            if (DDDStoreManager.Instance.nonconsumables[0].bought)
            {
                AMEvents.Ad.Banner.DisableAd();
            }
        }
    }

    public void BuyNoADS()
    {
        BlockWindow = true;
        AnalyticsGame.BannerCrossClick();
        // If the store is not initialised or the device is offline, the progress-bar flag is
        // cleared and the cross alarm is shown instead.
        if (DDDStoreManager.Instance.inited == true && AMUtils.AMNetwork.IsConnected() == true)
        {
            LoadProgressBar.startWindow = true;
            canShow = false;
            DDDItemBase item = DDDStoreManager.Instance.FindItemByID("noads");
            // If no-ads is already owned, nothing is bought, but BlockWindow stays true and
            // canShow false.
            if (DDDStoreManager.Instance.nonconsumables[0].bought == false)
            {
                DDDStoreManager.Instance.BuyItem(item, OnSuccessADS, OnFailADS);
            }
        }
        else
        {
            LoadProgressBar.startWindow = false;
            HelperAlarm.Instance.CrossAlarm();
        }
        startScreen = false;
    }

    private void OnSuccessADS(DDDItemBase item)
    {
        LoadProgressBar.startWindow = false;
        SoundPlayer.Instance.Play("cashier", 1f);
        canShow = false;
        AMEvents.Ad.Banner.DisableAd();
        GetRemove.Instance.ChangeWindow();
        CDebug.Log("Реклама отключена!");
        AnalyticsGame.SuccessInAppBuy();
        AnalyticsGame.DisableAd();
    }

    private void OnFailADS(DDDItemBase item)
    {
        GetRemove.Instance.WindowAsk.SetActive(false);
        GetRemove.Instance.active = true;
        LoadProgressBar.startWindow = false;
        canShow = true;
        Debug.Log("ОШИБКА ПОКУПКИ!");
        AnalyticsGame.FailInAppBuy();

        // DelayShow runs after the network check below has set canShow, so a failure while offline
        // skips the interstitial.
        Invoke("DelayShow", 0.1f);

        if (AMUtils.AMNetwork.IsConnected() == false)
        {
            canShow = false;
        }

    }

    void DelayShow()
    {
        BlockWindow = false;
        EventAgregator.Invoke("UpdatePrices");
        // Shows only when canShow survived the failure path and ads are enabled; the menu scene
        // never gets an interstitial here.
        if (canShow == true && AMEvents.Ad.Banner.IsAdDisabled() == false)
        {
            GetRemove.Instance.WindowAsk.SetActive(false);
            CDebug.Log("Вызов баннера");
            if (SceneManager.GetActiveScene().name != "menu" && AMEvents.Ad.Banner.IsAdDisabled() == false)
            {
                AMEvents.Ad.Interstitial.Show();
                AnalyticsGame.ShowADS();
            }
        }
    }

    public void OnFinishedAlarm()
    {
        if (canShow == true && AMUtils.AMNetwork.IsConnected() == false)
        {
            if (SceneManager.GetActiveScene().name != "menu" && AMEvents.Ad.Banner.IsAdDisabled() == false)
            {
                AMEvents.Ad.Interstitial.Show();
                AnalyticsGame.ShowADS();
            }
        }
    }

    private void OnClosedAds()
    {
        AnalyticsGame.ClosedFullScreenADS();
    }
}
