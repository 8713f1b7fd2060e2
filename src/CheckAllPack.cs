/*
 * Drives the purchase UI for store item 8. While enabled, it polls once a second and shows the
 * Buyed objects and hides NonBuyed to match that item's bought flag. BuyAllPack starts the
 * purchase. Success plays a sound, records analytics and fires "UpdatePrices"; failure only
 * records and logs.
 */
using UnityEngine;

public class CheckAllPack : MonoBehaviour {
    public GameObject[] NonBuyed;
    public GameObject[] Buyed;
    public Color32 CurColor;
    public UnityEngine.UI.Text[] Pages;

    void OnEnable()
    {
        CancelInvoke("Check");
        // Cancelling first stops a second repeating call from stacking on a pending one.
        InvokeRepeating("Check", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("Check");
    }

    void Check()
    {
        if (DDDStoreManager.Instance != null)
        {
            // Offline, or without a store manager, the objects keep their last state.
            if (AMUtils.AMNetwork.IsConnected() == true)
            {
                foreach (GameObject g in Buyed)
                {
                    g.SetActive(DDDStoreManager.Instance.nonconsumables[8].bought);
                }
                foreach (GameObject g in NonBuyed)
                {
                    g.SetActive(!DDDStoreManager.Instance.nonconsumables[8].bought);
                }
            }
            
        }
    }

    public void BuyAllPack()
    {
        // Before the store is initialised, the cross alarm is shown instead. An already bought
        // pack does nothing.
        if (DDDStoreManager.Instance.inited == true)
        {
            if (DDDStoreManager.Instance.nonconsumables[8].bought == false)
            {
                DDDItemBase item = DDDStoreManager.Instance.FindItemByID(DDDStoreManager.Instance.nonconsumables[8].id);
                // The item is looked up by the id stored on nonconsumables[8], so the purchase and
                // the bought flag refer to the same product.
                DDDStoreManager.Instance.BuyItem(item, SuccessSpecial, OnFailTrainsPack);
            }
        }
        else
        {
            HelperAlarm.Instance.CrossAlarm();
        }
    }

    public void SuccessSpecial(DDDItemBase item)
    {
        Debug.Log("Купили пак поездов");
        AnalyticsGame.ShopPackTrains();
        AnalyticsGame.SuccessInAppBuy();
        SoundPlayer.Instance.Play("cashier", 1f);
        EventAgregator.Invoke("UpdatePrices");
    }

    private void OnFailTrainsPack(DDDItemBase item)
    {
        AnalyticsGame.FailInAppBuy();
        Debug.Log("Купить не удалось");
    }

    public void OpenPage(int input)
    {
        // Only 1 selects the first page. Any other value, including 0, highlights the second.
        if (input == 1)
        {
            Pages[0].color = CurColor;
            Pages[1].color = Color.white;
        }
        else
        {
            Pages[1].color = CurColor;
            Pages[0].color = Color.white;
        }
    }
}
