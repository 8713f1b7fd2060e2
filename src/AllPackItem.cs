/*
 * Every physics step, shows Buyed and hides NonBuyed once store items 1 through 7 are all bought.
 * With no store manager, or with no network, it shows NonBuyed instead.
 */
using UnityEngine;

public class AllPackItem : MonoBehaviour {
    public GameObject Buyed;
    public GameObject NonBuyed;

    void FixedUpdate()
    {
        if (DDDStoreManager.Instance != null)
        {
            if (AMUtils.AMNetwork.IsConnected() == true)
            {
                // Index 0 and any index past 7 are not checked. If the device is online but any of
                // the seven is unbought, neither object is touched, so the state set last stays.
                if (DDDStoreManager.Instance.nonconsumables[1].bought && 
                    DDDStoreManager.Instance.nonconsumables[2].bought &&
                    DDDStoreManager.Instance.nonconsumables[3].bought &&
                    DDDStoreManager.Instance.nonconsumables[4].bought &&
                    DDDStoreManager.Instance.nonconsumables[5].bought &&
                    DDDStoreManager.Instance.nonconsumables[6].bought &&
                    DDDStoreManager.Instance.nonconsumables[7].bought)
                {
                    Buyed.SetActive(true);
                    NonBuyed.SetActive(false);
                }
            }
            else
            {
                Buyed.SetActive(false);
                NonBuyed.SetActive(true);
            }
        }
        else
        {
            Buyed.SetActive(false);
            NonBuyed.SetActive(true);
        }
    }
}
