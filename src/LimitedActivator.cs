/*
 * Shows a countdown on a limited-sale item while SalesManager reports a sale, and otherwise locks
 * it. Enabling subscribes to StopLimited and starts a one-second Tick that reads the remaining
 * time. A StopLimited event, a missing manager or an ended sale each lead to OffItem, which stops
 * the ticks and shows the lock.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitedActivator : MonoBehaviour {

    public Text TimerItem;
    public GameObject Lock;
    public GameObject NameTrain;

    void OnEnable()
    {
        EventAgregator.AddListener("StopLimited", OffItem);
        // With no sales manager at enable, no ticking starts and the item keeps its current look.
        if (SalesManager.Instance != null)
        {
            if (SalesManager.Instance.showSales)
            {           
                InvokeRepeating("Tick", 0f, 1f);
            }
            else
            {
                OffItem();
            }
        }        
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("StopLimited", OffItem);
        CancelInvoke("Tick");
    }

    public void Tick()
    {
        if (SalesManager.Instance != null)
        {
            if (SalesManager.Instance.showSales)
            {
                TimerItem.enabled = true;
                TimerItem.text = SalesManager.Instance.GetTime();
                Lock.SetActive(false);
                NameTrain.SetActive(true);
            }
            else
            {
                OffItem();
            }
        }
        else
        {
            OffItem();
        }
    }

    /// <summary>
    /// Also clears showSales globally, when there is a sales manager (Tick calls this when there is
    /// none).
    /// </summary>
    public void OffItem()
    {
        CancelInvoke("Tick");
        if (SalesManager.Instance != null) SalesManager.Instance.showSales = false;
        TimerItem.enabled = false;
        Lock.SetActive(true);
        NameTrain.SetActive(false);
        // The same locked state is applied again 0.2 s later.
        Invoke("OffItem2", 0.2f);
    }

    void OffItem2()
    {
        CancelInvoke("Tick");
        if (SalesManager.Instance != null) SalesManager.Instance.showSales = false;
        TimerItem.enabled = false;
        Lock.SetActive(true);
        NameTrain.SetActive(false);
    }
}
