/*
 * Singleton that drives the shop screen: animated Silver and Gold counters backed by Stats, train
 * purchases with soft currency, and in-app buys through DDDStoreManager.BuyItem with success and
 * fail callbacks. Before a store purchase, CheckRestore(false) swaps the restore button for a
 * loading object, and the callbacks call CheckRestore(true) to swap it back. numPack carries the
 * chosen pack from BuyPack to OnSuccessPack. kostyl, set by Restore and cleared by
 * OnRestorePurchase, stops OnSuccessPack from crediting Gold meanwhile.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine.UI;
using AMUtils;

public class ShopSubway : MonoBehaviour {

    public static ShopSubway Instance;

    [Header("Контент который отключается в платной версии:")]
    public GameObject ShopBtn;
    public Image PlusShop;

    [Header("Обозначения в интерфейсе:")]
    public Text[] SilverUI;
    public Text[] GoldUI;

    [Header("Ценники:")]
    public Text PriceSilver;
    public Text PriceGold;

    /// <summary>
    /// Seconds, in unscaled time, for the counter count-up in LerpCoins.
    /// </summary>
    private float duration = 2f;
    /// <summary>
    /// Seconds for the red-to-white flash of SilverBtn in LerpBlock.
    /// </summary>
    private float durationColor = 0.5f;

    private int current;
    /// <summary>
    /// Values shown when the last LerpCoins run finished; they are the start points of the next
    /// run. Both begin at 0, so the first animation counts up from 0.
    /// </summary>
    private int lastSilver; 
    private int lastGold;

    [Header("Здесь указываем цены на платный контент:")]
    public int Pack1;
    public int Pack2;
    public int Pack3;

    /// <summary>
    /// Written by BuyPack and read later by OnSuccessPack; a second BuyPack before the callback
    /// replaces it.
    /// </summary>
    private int numPack;

    public Text CurSilverTrain;
    public Text CurGoldTrain;
    public Image SilverBtn;
    public string CurInAppTrainId;

    public bool pushedNoAds;
    public bool bought;
    /// <summary>
    /// While true, OnSuccessPack adds no Gold, so a success callback that arrives during a restore
    /// grants nothing.
    /// </summary>
    public bool kostyl;

    [Header("Окно Магазина:")]
    public GameObject ShopWindow;

    [Header("Контент который реагирует на интернет соединение:")]
    public GameObject[] NoInternet;
    public GameObject restoreWait;

    public GameObject TryPaid; // Окно типо вы уверены что хотите купить. Откл./вкл. по ситуации.
    public GameObject NextButton; // Кнопка типо дальше. Откл./вкл. по ситуации.

    public GameObject RestoreBtn;
    public GameObject LoadRestore;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Only labels carrying a UITweener animate; the rest are skipped. Resetting first replays the
    /// effect from the start on each call.
    /// </summary>
    public void SilverNoMoneyAnim()
    {
        foreach (Text i in SilverUI)
        {
            UITweener tween = i.GetComponent<UITweener>();
            if (tween)
            {
                tween.ResetToBeginning();
                tween.Play();
            }
        }
    }

    public void GoldNoMoneyAnim()
    {
        foreach (Text i in GoldUI)
        {
            UITweener tween = i.GetComponent<UITweener>();
            if (tween)
            {
                tween.ResetToBeginning();
                tween.Play();
            }
        }
    }

    // Use this for initialization
    void Start () {

        // ДЛЯ ПЛАТНОЙ ВЕРСИИ / СКРИНШОТНОЙ ВЕРСИИ:
        if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
        {
            // Fixed balances for the screenshot build type; they overwrite whatever Stats held.
            Stats.Silver = 500;
            Stats.Gold = 5000;
            CDebug.Log("Платная или скриншотная версия.");
        }
        // Защита от долбоебов:
        if (Stats.Silver < 0)
        { 
            Stats.Silver = 0;
        }
        if (Stats.Gold < 0)
        {
            Stats.Gold = 0;
        }
        // The delayed second call stops the first run before it ends. lastSilver and lastGold are
        // updated only at the end of a run, so the second run counts again from 0 to the values
        // Stats hold half a second later.
        AnimationCoins();
        Invoke("AnimationCoins", 0.5f);
    }

    void OnDisable()
    {
    }

    //////////////////////////////////////////////////////////////////
    //  open shop
    //////////////////////////////////////////////////////////////////

    public void OpenShop()
    {
        ShopWindow.SetActive(true);
        SoundPlayer.Instance.PlayClick();
    }

    //////////////////////////////////////////////////////////////////
    //  buy packs
    //////////////////////////////////////////////////////////////////

    public void NoAds()
    {
        // Offline taps show HelperAlarm's alarm instead of starting a purchase.
        if (AMUtils.AMNetwork.IsConnected())
        {
            InAppSubway.Instance.BuyNoADS();
        }
        else
        {
            HelperAlarm.Instance.CrossAlarm();
        }
    }

    public void BuyPack(int i)
    {
        SoundPlayer.Instance.PlayClick();
        Debug.Log("Начали покупку пака!");
        // The store item ID is built from this number; BuyPack(2) looks up "pack2".
        numPack = i;

        if (DDDStoreManager.Instance.inited)
        {
            CheckRestore(false);
            DDDStoreManager.Instance.BuyItem
                (
                    DDDStoreManager.Instance.FindItemByID("pack" + numPack),
                    OnSuccessPack,
                    OnFailPack
                );
        }
        else
        {
            // An uninited store only raises the alarm; the restore button is left unchanged.
            HelperAlarm.Instance.CrossAlarm();
        }
    }

    void OnSuccessPack(DDDItemBase item)
    {
        Debug.Log("kostil " + kostyl);
        if (!kostyl)
        {
            Debug.Log("Начинаем покупать пак = " + numPack);
            AccessPack(numPack);

            AnalyticsGame.ShopPack(numPack);
            AnalyticsGame.SuccessInAppBuy();
        }
    }

    void OnFailPack(DDDItemBase item)
    {
        Debug.Log("Отказ транзакции или откат пользователя в окне");
        AnalyticsGame.FailInAppBuy();
        // Brings back the restore button hidden by BuyPack.
        CheckRestore(true);
    }

    void OnRestorePurchase(bool result)
    {
        if (result)
        {
            EventAgregator.Invoke("UpdatePrices");
            CheckAds();
        }

        // restoreWait is optional; the null check lets the scene leave it unassigned.
        if (restoreWait)
        {
            restoreWait.SetActive(false);
        }
        // Cleared whatever the result, so later pack purchases credit Gold again.
        kostyl = false;
    }

    /// <summary>
    /// Shows the NoInternet objects unless the store exists and is inited, in which case it hides
    /// them and reapplies the ad state.
    /// </summary>
    private void UpdatePrices()
    {
        if (DDDStoreManager.Instance != null)
        {
            if (DDDStoreManager.Instance.inited)
            {
                ConnectInAppUI();
                CheckAds();
            }
            else
            {
                NoneAccessInApp();
            }
        }
        else
        {
            NoneAccessInApp();
        }
    }

    /// <summary>
    /// Для покупки за серебро
    /// </summary>
    public void tryPaySilver()
    {
        // int.Parse throws FormatException if the price label is not a plain integer.
        int cur = int.Parse(CurSilverTrain.text);

        if (Stats.Silver >= cur)
        {
            Stats.BuyTrain(TrainsManagerInterface.Instance.NameTrain);
            // The train is recorded before Silver is deducted. With label "300" and Silver 500,
            // Silver becomes 200 and the counters animate toward it.
            Stats.Silver -= cur;
            AnimationCoins();
            SoundPlayer.Instance.Play("coins");

            TryPaid.SetActive(false);
            NextButton.SetActive(true);
            EventAgregator.Invoke("UpdatePrices");
            EventAgregator.Invoke("SetTrain", TrainModelSpawner.Instance.MenuTrains[TrainUISpawner.Instance.CurTrain]);
        }
        else
        {
            // Stopping first restarts the red flash on repeated taps instead of running two
            // flashes at once.
            StopCoroutine("LerpBlock");
            StartCoroutine("LerpBlock");
            SoundPlayer.Instance.Play("speed_ticket");
        }
    }

    /// <summary>
    /// Для покупки за золото
    /// </summary>
    public void tryPayGold()
    {
        int cur = int.Parse(CurGoldTrain.text);

        if (Stats.Gold >= cur)
        {
            Stats.BuyTrain(TrainsManagerInterface.Instance.NameTrain);
            Stats.Gold -= cur;
            AnimationCoins();
            SoundPlayer.Instance.Play("coins");

            TryPaid.SetActive(false);
            NextButton.SetActive(true);
            EventAgregator.Invoke("UpdatePrices");
            EventAgregator.Invoke("SetTrain", TrainModelSpawner.Instance.MenuTrains[TrainUISpawner.Instance.CurTrain]);
        }
        else
        {
            // Not enough Gold opens the shop window through MenuController rather than flashing.
            MenuController.Instance.OpenShop();
        }
    }

    //////////////////////////////////////////////////////////////////
    //  анимация денег
    //////////////////////////////////////////////////////////////////

    public void AnimationCoins()
    {
        StopCoroutine("LerpCoins");
        StartCoroutine("LerpCoins");
    }

    IEnumerator LerpCoins()
    {
        // Targets are captured once; if Stats change mid-run, the final loop below still writes
        // the current Stats values.
        float targetS = Stats.Silver;
        float targetG = Stats.Gold;

        float end = Time.unscaledTime + duration;
        while (Time.unscaledTime < end)
        {
            // t rises from 0 to 1 over duration. At 0.5 s of 2 s, t = 0.25, so going from 100 to
            // 500 shows 200.
            float t = (end - Time.unscaledTime) / duration;
            t = 1f - t;
            foreach (Text i in SilverUI)
            {
                i.text = string.Empty + (int)(Mathf.Lerp(lastSilver, targetS, t));
            }
            foreach (Text i in GoldUI)
            {
                i.text = string.Empty + (int)(Mathf.Lerp(lastGold, targetG, t));
            }

            yield return null;
        }

        foreach (Text i in SilverUI)
        {
            i.text = string.Empty + Stats.Silver;
        }
        foreach (Text i in GoldUI)
        {
            i.text = string.Empty + Stats.Gold;
        }

        // These values become the start of the next animation; a run stopped early never reaches
        // this point.
        lastSilver = Stats.Silver;
        lastGold = Stats.Gold;
    }

    IEnumerator LerpBlock()
    {

        float end = Time.unscaledTime + durationColor;
        while (Time.unscaledTime < end)
        {
            float t = (end - Time.unscaledTime) / durationColor;
            t = 1f - t;
            SilverBtn.color = Color.Lerp(Color.red, Color.white, t);
            yield return null;
        }
        // Sets pure white after the loop, since the last frame's t can stop short of 1.
        SilverBtn.color = Color.white;
    }

    //////////////////////////////////////////////////////////////////
    //  наполнение видом
    //////////////////////////////////////////////////////////////////

    public void AccessPack(int num)
    {
        // Packs 1 to 3 map to Pack1 to Pack3; every other value falls to the default branch and
        // credits Pack1.
        switch (num)
        {
            case 1:
                Stats.Gold += Pack1;
                break;
            case 2:
                Stats.Gold += Pack2;
                break;
            case 3:
                Stats.Gold += Pack3;
                break;
            default:
                Stats.Gold += Pack1;
                break;
        }
        SoundPlayer.Instance.Play("cashier");

        AnimationCoins();
        Debug.Log("Вызвался метод который прибавляет голду");
        // Restores the restore button hidden when the purchase began.
        CheckRestore(true);
    }

    public void Restore()
    {
        // When Instance is null, nothing happens at all, not even the alarm.
        if (DDDStoreManager.Instance != null)
        {
            if (DDDStoreManager.Instance.inited)
            {
                DDDStoreManager.Instance.Restore();
                // Set after Restore() returns; a pack success callback fired synchronously inside
                // Restore would still credit Gold.
                kostyl = true;
                EventAgregator.Invoke("UpdatePrices");

                // The block flag is set on InAppSubway before the click sound.
                InAppSubway.Instance.BlockWindow = true;
                SoundPlayer.Instance.PlayClick();
            }
            else
            {
                HelperAlarm.Instance.CrossAlarm();
                CDebug.Log("Не получилось вызвать Restore.");
            }
        }
    }

    public void BuyTrainInShop(int i)
    {

        SoundPlayer.Instance.PlayClick();
        // Buys only when the store is inited and neither index 8 nor index i is bought; otherwise
        // only the click sound plays, with no alarm.
        if (DDDStoreManager.Instance.inited && !DDDStoreManager.Instance.nonconsumables[8].bought && !DDDStoreManager.Instance.nonconsumables[i].bought)
        {
            CheckRestore(false);
            DDDItemBase currentItem = DDDStoreManager.Instance.FindItemByID(DDDStoreManager.Instance.nonconsumables[i].id);
            DDDStoreManager.Instance.BuyItem
                (
                    currentItem,
                    (success) => SuccessSpecial(success),
                    OnFailTrain
                );
        }
    }

    public void BuySpecialTrain()
    {
        SoundPlayer.Instance.PlayClick();

        if (DDDStoreManager.Instance.inited)
        {
            // For an item already bought, the restore button is left showing, but BuyItem is still
            // called.
            if (!DDDStoreManager.Instance.FindItemByID(CurInAppTrainId).bought)
            {
                CheckRestore(false);
            }
            DDDItemBase currentItem = DDDStoreManager.Instance.FindItemByID(CurInAppTrainId);
            DDDStoreManager.Instance.BuyItem
                (
                    currentItem,
                    (success) => SuccessSpecial(success),
                    OnFailTrain
                );
        }
        else
        {
            HelperAlarm.Instance.CrossAlarm();
        }
    }

    public void BuyAdsInShop()
    {
        SoundPlayer.Instance.PlayClick();
        if (DDDStoreManager.Instance.inited)
        {
            // Index 0 is the item that CheckAds also checks; when it is bought, the tap does
            // nothing beyond the click.
            if (!DDDStoreManager.Instance.nonconsumables[0].bought)
            {
                CheckRestore(false);
                DDDItemBase currentItem = DDDStoreManager.Instance.FindItemByID(DDDStoreManager.Instance.nonconsumables[0].id);
                DDDStoreManager.Instance.BuyItem
                    (
                        currentItem,
                        OnSuccessAds,
                        OnFailAds
                    );
            }
        }
        else
        {
            HelperAlarm.Instance.CrossAlarm();
        }
    }

    void OnSuccessAds(DDDItemBase item)
    {
        AnalyticsGame.ShopAds();
        AnalyticsGame.SuccessInAppBuy();
        // Turns the banner off at once after a successful purchase.
        AMEvents.Ad.Banner.DisableAd();

        Debug.Log("Реклама отключена");
        CheckRestore(true);
    }

    void OnFailAds(DDDItemBase item)
    {
        AnalyticsGame.FailInAppBuy();
        Debug.Log("Отказ транзакции по рекламе");
        CheckRestore(true);
    }

    void OnFailTrain(DDDItemBase item)
    {
        AnalyticsGame.FailInAppBuy();
        Debug.Log("Отказ транзакции по поезду");
        CheckRestore(true);
    }

    /// <summary>
    /// Refreshes prices and reselects the current menu train, so the bought train shows at once.
    /// </summary>
    public void SuccessSpecial(DDDItemBase item)
    {
        AnalyticsGame.SuccessInAppBuy();
        EventAgregator.Invoke("UpdatePrices");
        CheckRestore(true);
        EventAgregator.Invoke("SetTrain", TrainModelSpawner.Instance.MenuTrains[TrainUISpawner.Instance.CurTrain]);
    }

    public void NoneAccessInApp()
    {
        foreach (GameObject i in NoInternet)
        {
            i.SetActive(true);
        }
    }

    public void ConnectInAppUI()
    {
        foreach (GameObject i in NoInternet)
        {
            i.SetActive(false);
        }
    }

    /// <summary>
    /// Бонус за ежедневный вход в игру.
    /// </summary>
    public void SetDailyBonus(int Gold, int Silver)
    {
        Stats.Gold += Gold;
        Stats.Silver += Silver;
        AnimationCoins();
        SoundPlayer.Instance.Play("cashier");
    }

    /// <summary>
    /// Called after a successful restore and from UpdatePrices; it disables the banner when index 0
    /// is bought.
    /// </summary>
    void CheckAds()
    {
        if(DDDStoreManager.Instance.inited)
        {
            if (DDDStoreManager.Instance.nonconsumables[0].bought)
            {
                AMEvents.Ad.Banner.DisableAd();
            }
        }
    }

    public void CheckRestore(bool decision)
    {
        // On Android this does nothing, so both objects keep their state. false shows LoadRestore
        // in place of RestoreBtn, and true swaps them back.
        if (Application.platform != RuntimePlatform.Android)
        {
            if (!decision)
            {
                RestoreBtn.SetActive(false);
                LoadRestore.SetActive(true);
                Debug.Log("Отключили кнопку Restore");
            }
            else
            {
                RestoreBtn.SetActive(true);
                LoadRestore.SetActive(false);
                Debug.Log("Включили кнопку Restore");
            }
        }
    }

    /// <summary>
    /// Same result as CheckRestore(true), but without the platform check.
    /// </summary>
    void ResetRestore()
    {
        RestoreBtn.SetActive(true);
        LoadRestore.SetActive(false);
    }

}
