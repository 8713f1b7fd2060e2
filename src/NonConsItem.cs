/*
 * Polls once per second while enabled and shows ActiveElements with the price from consumables[id]
 * only when DDDStoreManager.Instance exists, reports inited and the network is connected. In every
 * other case it hides them and shows NonActiveElements. Unlike ItemShop, no bought state is kept;
 * the two sets simply swap with the connection result.
 */
using UnityEngine;
using SimpleJSON;
using UnityEngine.UI;
using AMUtils;

public class NonConsItem : MonoBehaviour {
   public Text PriceItem;

    public GameObject[] ActiveElements;
    public GameObject[] NonActiveElements;

    public int id; // Set here index of item
	
	void OnEnable()
    {
        // Cancelling before scheduling keeps a single repeating check; delay 0 gives an immediate
        // first update.
        CancelInvoke("CheckConnection");
        InvokeRepeating("CheckConnection", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("CheckConnection");
    }

    void CheckConnection()
    {
        if(DDDStoreManager.Instance != null)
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
        else
        {
            StatusInterface(false);
        }
    }

    void StatusInterface(bool input)
    {
        foreach (GameObject i in ActiveElements)
        {
            i.SetActive(input);
        }

        foreach (GameObject i in NonActiveElements)
        {
            i.SetActive(!input);
        }
    }

    /// <summary>
    /// Reads consumables, not nonconsumables, at id; the index must be valid in that list.
    /// </summary>
    void CheckId()
    {
        PriceItem.text = string.Empty + DDDStoreManager.Instance.consumables[id].price;
    }

}
