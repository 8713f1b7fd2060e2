/*
 * Shows whether an in-app train is unlocked; the check runs on enable and then every second. The
 * train counts as unlocked after a reward event names this item, or when the item or
 * "AllTrainsPack" is bought. Otherwise it shows the price when the store is initialised and the
 * network is up, and the offline lock state when they are not.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainInAppLocker : MonoBehaviour
{

    public GameObject BlockIcn;

    public Image IcnTrain;

    public GameObject Access, Lock, PriceObj;

    public string idInApp;

    public Text Price;

    public GameObject NoInet;

    public Color32 None;

    private bool buyRewards;


    void OnEnable()
    {

        CheckInApp();
        InvokeRepeating("CheckInApp", 1f, 1f);
        EventAgregator.AddListener("InappBuyReward", BuyRewards);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("InappBuyReward", BuyRewards);
    }

    /// <summary>
    /// The event payload is cast to string; once it matches, the flag stays set for the life of
    /// this component.
    /// </summary>
    void BuyRewards(object idInApp)
    {
        if((string)idInApp == this.idInApp)
        {
            buyRewards = true;
        }
    }

    void CheckInApp()
    {
        // A reward unlock takes priority over any store state, so it still works offline.
        if (buyRewards)
        {
            BlockIcn.SetActive(false);
            Access.SetActive(true);
            Lock.SetActive(false);
            IcnTrain.color = Color.white;
        }
        else if (DDDStoreManager.Instance != null)
        {
            if (DDDStoreManager.Instance.FindItemByID(idInApp).bought)
            {
                BlockIcn.SetActive(false);
                Access.SetActive(true);
                Lock.SetActive(false);
                IcnTrain.color = Color.white;
            }
            else if (DDDStoreManager.Instance.FindItemByID("AllTrainsPack").bought)
            {
                BlockIcn.SetActive(false);
                Access.SetActive(true);
                Lock.SetActive(false);
                IcnTrain.color = Color.white;
            }
            else if (DDDStoreManager.Instance.inited && AMUtils.AMNetwork.IsConnected())
            {
                IcnTrain.color = None;
                Access.SetActive(false);
                Lock.SetActive(true);
                Price.text = DDDStoreManager.Instance.FindItemByID(idInApp).price;
                NoInet.SetActive(false);
                PriceObj.SetActive(true);
                BlockIcn.SetActive(true);
            }
            else
            {
                Offline();
            }
        }
        else 
        {
            Offline();
        }
    }

    void Offline()
    {
        BlockIcn.SetActive(true);
        IcnTrain.color = None;
        Access.SetActive(false);
        Lock.SetActive(true);
        PriceObj.SetActive(false);
        NoInet.SetActive(true);
    }
}
