/*
 * Keeps one shop entry for a non-consumable item in step with the store by polling CheckConnection
 * once per second while the object is enabled. An item already bought at nonconsumables[id] always
 * shows the Buyed objects, even offline. An unbought item shows its price and ActiveElements only
 * when the store reports inited and the network is connected. Otherwise every purchase element is
 * hidden, and NonActiveElements are shown instead.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
using AMUtils;

public class ItemShop : MonoBehaviour {
    public Text PriceItem;

    public GameObject[] ActiveElements;
    public GameObject[] NonActiveElements;
    public GameObject[] Buyed;

    /// <summary>
    /// Index into DDDStoreManager.Instance.nonconsumables; it must be in range there, or the
    /// polling call throws each second.
    /// </summary>
    public int id; // Set here index of item

    void OnEnable()
    {
        // Cancelling first keeps at most one repeating schedule if OnEnable runs again; the first
        // check runs at once (delay 0).
        CancelInvoke("CheckConnection");
        InvokeRepeating("CheckConnection", 0f, 1f);
    }

    void OnDisable()
    {
        // Stops polling while hidden, so the invoke does not keep touching UI that is turned off.
        CancelInvoke("CheckConnection");
    }

    void CheckConnection()
    {
        if(DDDStoreManager.Instance != null)
        {
            // The bought flag is checked before inited or connectivity, so a bought item keeps its
            // bought look when the store is down or the device is offline.
            if (DDDStoreManager.Instance.nonconsumables[id].bought)
            {
                StatusInterface(true);
            }
            else
            {
                if (DDDStoreManager.Instance.inited)
                {
                    if (AMNetwork.IsConnected())
                    {
                        CheckId();
                        StatusInterface(true);
                    }
                    else
                    {
                        StatusInterface(false);
                    }
                }
                else
                {
                    StatusInterface(false);
                }
            }
        }
        else
        {
            StatusInterface(false);
        }
    }

    /// <summary>
    /// true means the store is usable: it picks Buyed or ActiveElements from the bought flag. false
    /// hides both sets. NonActiveElements always take the opposite of input. The index read is
    /// reached only from branches where Instance is non-null.
    /// </summary>
    void StatusInterface(bool input)
    {
        if (input)
        {
            if(DDDStoreManager.Instance.nonconsumables[id].bought)
            {
                foreach (GameObject i in Buyed)
                {
                    i.SetActive(true);
                }

                foreach (GameObject i in ActiveElements)
                {
                    i.SetActive(false);
                }
            }
            else
            {
                foreach (GameObject i in ActiveElements)
                {
                    i.SetActive(true);
                }

                foreach (GameObject i in Buyed)
                {
                    i.SetActive(false);
                }
            }
        }
        else
        {
            foreach (GameObject i in ActiveElements)
            {
                i.SetActive(false);
            }

            foreach (GameObject i in Buyed)
            {
                i.SetActive(false);
            }
        }

        foreach (GameObject i in NonActiveElements)
        {
            i.SetActive(!input);
        }
    }

    void CheckId()
    {
        // Concatenating with string.Empty turns the price value into text for the label.
        PriceItem.text = string.Empty + DDDStoreManager.Instance.nonconsumables[id].price;
    }
}
