/*
 * Shows the remove-ads button only while the store is initialized, its first non-consumable is
 * unbought and the network is connected; otherwise it shows the no-internet object instead. Check
 * runs at Start and then every second, and it stops polling once the button is inactive.
 */
using UnityEngine;

public class HPRemove : MonoBehaviour {
   
    public GameObject RemoveBtn;
    public GameObject NoInet;
    // Use this for initialization
    void Start () {
        Check();
        InvokeRepeating("Check", 0, 1f);
	}
	
    public void Check()
    {
        if (RemoveBtn.activeSelf)
        {
            // A missing store hides the button and shows the no-internet object, the same as
            // having no connection.
            if (DDDStoreManager.Instance != null)
            {
                if (DDDStoreManager.Instance.inited)
                {
                    // Once the first non-consumable is bought, both objects are hidden.
                    if (DDDStoreManager.Instance.nonconsumables[0].bought)
                    {
                        RemoveBtn.SetActive(false);
                        NoInet.SetActive(false);
                    }
                }
                else
                {
                    RemoveBtn.SetActive(false);
                    NoInet.SetActive(true);
                }
            }
            else
            {
                NoInet.SetActive(true);
                RemoveBtn.SetActive(false);

            }
            // The connection test runs after the store checks, so being offline overrides a store
            // result that left the button visible.
            if (!AMUtils.AMNetwork.IsConnected())
            {

                RemoveBtn.SetActive(false);
                NoInet.SetActive(true);
            }
        }
        else
        {
            // After the button is hidden, polling ends, and only OnRemove shows it again.
            CancelInvoke("Check");
        }
    }

    public void Remove()
    {

        if (!AMUtils.AMNetwork.IsConnected())
        {
            RemoveBtn.SetActive(false);
            NoInet.SetActive(true);
            // When offline, the no-internet message stays up for three seconds, then OnRemove
            // brings the button back.
            Invoke("OnRemove", 3f);
        }
        else
        {
            InAppSubway.Instance.BuyNoADS();
        }
       
    }

    void OnRemove()
    {
        NoInet.SetActive(false);
        RemoveBtn.SetActive(true);
    }
}
