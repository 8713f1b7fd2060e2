/*
 * Switches the train selection window's buttons and panels. Callers such as TrainLocker pick
 * LevelTrainEvent, RepairTrainEvent or InAppTrainEvent; each first hides most unrelated controls
 * and then shows its own set, so the latest call decides most of what is visible. Instance is
 * reassigned on every enable, so the most recently enabled copy is the one used.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainsManagerInterface : MonoBehaviour
{
    public static TrainsManagerInterface Instance;

    [Header("После какого значения поезд нужно ремонтировать без возможности ездить:")]
    public float MaxDamageTrain; //  До какой поврежденности можно еще ездить

    [Header("Кнопка абсолютного доступа к поезду:")]
    public GameObject NextButton;
    [Header("Кнопка блокировки поезда без возможности покупки:")]
    public GameObject LockButton;
    [Header("Кнопка возможности покупки поезда за игровую валюту:")]
    public GameObject BuyLevelTrain;
    public GameObject SelectTypePaid;
    [Header("Кнопка инапной покупки:")]
    public GameObject InAppBuy;

    [Header("Контент работающего инапа:")]
    public GameObject[] InAppOnline;
    [Header("Контент неработающего инапа:")]
    public GameObject[] InAppOffline;

    [Header("Контент частичного ремонта:")]
    public GameObject[] RepairQuarter;

    [Header("Контент полного ремонта:")]
    public GameObject RepairFull;

    public GameObject WindowRepair;

    [Header("Окно с описанием блокировки игрового поезда:")]
    public GameObject WindowLock;
    public GameObject InAppLock;

    public Text WindowTextLockLevel;

    public Text PriceSilver, PriceGold;

    public string NameTrain;

    public Text PriceInApp;


    void OnEnable()
    {
        Instance = this;
    }

    /// <summary>
    /// needBuy false with Access true shows Next; needBuy true with Access false shows
    /// BuyLevelTrain; both false show the lock button and lock window; both true show none of the
    /// three.
    /// </summary>
    public void LevelTrainEvent(bool needBuy, bool Access, int TargetLevel) //  Окно поездов:
    {
        NextButton.SetActive(!needBuy && Access);
        BuyLevelTrain.SetActive(needBuy && !Access);
        SelectTypePaid.SetActive(false);
        LockButton.SetActive(!needBuy && !Access);
        InAppLock.SetActive(false);
        InAppContent(false, false);

        foreach (GameObject q in RepairQuarter)
        {
            q.SetActive(false);
        }
        RepairFull.SetActive(false);
        WindowRepair.SetActive(false);
        // 999 is treated as "no level gate", so the lock window stays hidden.
        if (TargetLevel != 999)
        {
            WindowLock.SetActive(!needBuy && !Access);
        }
        else
        {
            WindowLock.SetActive(false);
        }
        
        // The level shown is one above TargetLevel, matching the curLevel + 1 comparison in
        // TrainLocker. Example: 4 shows as 5.
        WindowTextLockLevel.text = string.Format(Localizator.GetString("block"), TargetLevel + 1);

    }

    public void RepairTrainEvent(bool FullDamage, bool MinDamage, bool Repairing)
    {
        InAppBuy.SetActive(false);
        BuyLevelTrain.SetActive(false);
        NextButton.SetActive(false);
        LockButton.SetActive(false);
        InAppLock.SetActive(false);
        NextButton.SetActive(false);
        LockButton.SetActive(false);
        WindowLock.SetActive(false);
        InAppBuy.SetActive(false);
        InAppContent(false, false);
        WindowLock.SetActive(false);

        // Repairing overrides both damage flags.
        if (Repairing) //  Поезд уже ремонтируется:
        {
            WindowRepair.SetActive(true);
            foreach (GameObject q in RepairQuarter)
            {
                q.SetActive(false);
            }
            RepairFull.SetActive(false);
        }
        else //  Поезд не ремонтируется:
        {
            WindowRepair.SetActive(false);
            // In this branch Repairing is false, so full and partial repair content depend only on
            // their own flags.
            RepairFull.SetActive(FullDamage && !Repairing);
            foreach (GameObject q in RepairQuarter)
            {
                q.SetActive(MinDamage);
            }
        }
    }

    /// <summary>
    /// The in-app buy button follows the online state.
    /// </summary>
    public void InAppContent(bool OnLine, bool Offline)
    {
        InAppBuy.SetActive(OnLine);
        foreach (GameObject q in InAppOnline)
        {
            q.SetActive(OnLine);
        }

        foreach (GameObject q in InAppOffline)
        {
            q.SetActive(Offline);
        }
    }

    public void SetPricesLevelTrain(int Gold, int Silver)
    {
        PriceGold.text = string.Empty + Gold;
        PriceSilver.text = string.Empty + Silver;
    }

    /// <summary>
    /// With Access, only Next is shown. Otherwise Inet chooses between the buy button with online
    /// content and the lock with offline content, and the price text is set in both cases.
    /// </summary>
    public void InAppTrainEvent(bool Access, bool Inet, string Price)
    {
        WindowRepair.SetActive(false);
        NextButton.SetActive(false);
        LockButton.SetActive(false);
        BuyLevelTrain.SetActive(false);
        SelectTypePaid.SetActive(false);
        WindowLock.SetActive(false);
        RepairFull.SetActive(false);
        foreach(GameObject repair in RepairQuarter)
        {
            repair.SetActive(false);
        }

        if (Access)
        {
            NextButton.SetActive(true);
            InAppBuy.SetActive(false);
            InAppLock.SetActive(false);
            InAppContent(false, false);
        }
        else
        {
            InAppBuy.SetActive(Inet);
            InAppLock.SetActive(!Inet);
            InAppContent(Inet, !Inet);
            PriceInApp.text = Price;
        }
    }
}
