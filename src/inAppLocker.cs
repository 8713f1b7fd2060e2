/*
 * Decides how a paid or free train is shown in the garage and passes that state to
 * TrainsManagerInterface and RepairManager. On enable it subscribes to "UpdatePrices" and copies
 * the train name from the ColorParams on the same object. It runs CheckTrain when the interface
 * exists and the name is non-empty. A train counts as owned if it is free, if its own store item
 * is bought, or if "AllTrainsPack" is bought. Owned trains go on to repair and damage checks.
 * Unowned trains show a price only when the store is initialised and the network is connected.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class inAppLocker : MonoBehaviour
{
    public string idInApp;    
    public string NameTrain;
    public int targetRewards;
    public bool EventMusic;
    public bool isFree;

    public int rentHours = 24;

    private void OnEnable()
    {
        EventAgregator.AddListener("UpdatePrices", CheckTrain);
        // A ColorParams on the same GameObject is required, and it is read again on every enable.
        NameTrain = GetComponent<ColorParams>().NameTrain;

        if (ShopSubway.Instance != null)
        {
            // The last locker to be enabled sets the shop's current in-app id.
            ShopSubway.Instance.CurInAppTrainId = idInApp;
        }

        if (TrainsManagerInterface.Instance != null)
        {
            if (NameTrain != string.Empty)
            {
                CheckTrain();
            }
        }
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("UpdatePrices", CheckTrain);

        if (EventMusic)
        {
            EventAgregator.Invoke("SpecialMusicOff");
        }
    }

    /// <summary>
    /// Uses the same ownership test as CheckTrain but changes no state. A missing store counts as
    /// locked.
    /// </summary>
    public bool IsOpen()
    {
        if (!isFree)
        {
            if (DDDStoreManager.Instance != null)
            {
                if (DDDStoreManager.Instance.FindItemByID(idInApp).bought || DDDStoreManager.Instance.FindItemByID("AllTrainsPack").bought)
                {
                    return true;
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
        else
        {
            return true;
        }
    }

    void CheckTrain()
    {            
        // Both managers must exist, or nothing happens, not even the music message.
        if (TrainsManagerInterface.Instance != null)
        {
            if (RepairManager.Instance != null)
            {
                TrainsManagerInterface.Instance.NameTrain = NameTrain;
                RepairManager.Instance.NameTrain = NameTrain;

                if (!isFree)
                {
                    if (DDDStoreManager.Instance != null)
                    {
                        if (DDDStoreManager.Instance.FindItemByID(idInApp).bought || DDDStoreManager.Instance.FindItemByID("AllTrainsPack").bought)
                        {
                            CheckAllParams();
                        }
                        else if (DDDStoreManager.Instance.inited && AMUtils.AMNetwork.IsConnected())
                        {
                            // The price text comes from the store item for idInApp.
                            TrainsManagerInterface.Instance.InAppTrainEvent(false, true, DDDStoreManager.Instance.FindItemByID(idInApp).price);
                        }
                        else
                        {
                            // When the store is not initialised or the device is offline, the
                            // price shown is "0".
                            TrainsManagerInterface.Instance.InAppTrainEvent(false, false, "0");
                        }
                    }
                    else
                    {
                        TrainsManagerInterface.Instance.InAppTrainEvent(false, false, "0");
                    }
                }
                else
                {
                    CheckAllParams();

                    // Free trains also raise "InappBuyReward" with their id on every check.
                    EventAgregator.Invoke("InappBuyReward", idInApp);
                }

                if (EventMusic)
                {
                    // OnDisable sends the matching "SpecialMusicOff".
                    EventAgregator.Invoke("SpecialMusicOn");
                }
            }
        }
    }

    public void CheckAllParams()
    {
        // A repair in progress takes priority over the damage checks.
        if (!Stats.RepairProccess(NameTrain)) // Если поезд не ремонтируется
        {
            CheckDamageTrain();
        }
        else // Если поезд на ремонте
        {
            TrainsManagerInterface.Instance.RepairTrainEvent(false, false, true);
            RepairManager.Instance.OpenTimer();
        }
    }

    void CheckDamageTrain()
    {
        // Если поезд повреждён
        if (Stats.GetDamageTrain(NameTrain) > 0f)
        {
            // If MaxDamageTrain is 100: damage 100 shows the repair button, damage 40 shows the
            // repair icon, and damage 0 falls through to the owned, ready state.
            if (Stats.GetDamageTrain(NameTrain) >= TrainsManagerInterface.Instance.MaxDamageTrain) // Если поезд поврежден на 100%
            {
                TrainsManagerInterface.Instance.RepairTrainEvent(true, false,  false); // Отображается кнопка Ремонт
            }
            else // Если повреждения менее 100%
            {
                TrainsManagerInterface.Instance.RepairTrainEvent(false, true, false); // Отображается значок починки
            }
        }
        else // Если поезд не повреждён
        {
            TrainsManagerInterface.Instance.InAppTrainEvent(true, true, "0");
        }
    }
}
