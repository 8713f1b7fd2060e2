/*
 * Picks at random which promo icon to show: an unbought in-app train, a special offer or a random
 * case sprite. When a store manager exists, Start rolls once and sends about a fifth of rolls to
 * ShowInAppTrain. ShowInAppTrain falls back to a case when too few trains are left. Without a
 * store manager, a case sprite is set and the other icons are hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomImage : MonoBehaviour
{
    public Sprite[] CaseSprite; //Cases
    public GameObject CaseRandom;
    public GameObject TraiIcn;
    public GameObject SpecialIcn;
    public Sprite[] Trains; //Sprites InAppTrains
    public string[] NameTrains; 

	// Use this for initialization
	void Start () {

        if (DDDStoreManager.Instance != null)
        {
            // The int overload returns 0 to 999, so the branches split as 801 to 999 for a train
            // (199 in 1000), 751 to 800 for the special icon (50 in 1000) and 1 to 750 for a case.
            // A roll of 0 matches no branch and leaves the icons as placed in the scene.
            float rnd = Random.Range(0, 1000);
            // isLock makes the three ifs behave like an else-if chain: once a higher threshold
            // fires, the lower checks are skipped.
            bool isLock = false;
            if (rnd > 800 && !isLock)
            {
                isLock = true;
                SpecialIcn.SetActive(false);
                CaseRandom.SetActive(false);
                ShowInAppTrain();
            }
            if (rnd > 750 && !isLock)
            {
                isLock = true;
                TraiIcn.SetActive(false);
                SpecialIcn.SetActive(true);
                CaseRandom.SetActive(false);
            }
            if (rnd > 0 && !isLock)
            {
                isLock = true;
                TraiIcn.SetActive(false);
                SpecialIcn.SetActive(false);
                CaseRandom.SetActive(true);
                CaseRandom.GetComponent<Image>().sprite = CaseSprite[Random.Range(0, CaseSprite.Length)];
            }
        }
        else
        {
            CaseRandom.GetComponent<Image>().sprite = CaseSprite[Random.Range(0, CaseSprite.Length)];
            SpecialIcn.SetActive(false);
            TraiIcn.SetActive(false);
        }        
	}

    public void ShowInAppTrain()
    {
        if (DDDStoreManager.Instance != null)
        {
            var list = new System.Collections.Generic.List<int>();
            // Index 0 and the last nonconsumable are never candidates, and if the last one is
            // bought the list stays empty. Example: with six nonconsumables, indices 1 to 4 are
            // tested.
            for (int i = 1; i < DDDStoreManager.Instance.nonconsumables.Length - 1; i++)
            {
                if (!DDDStoreManager.Instance.nonconsumables[DDDStoreManager.Instance.nonconsumables.Length - 1].bought &&
                    !DDDStoreManager.Instance.nonconsumables[i].bought)
                {
                    list.Add(i);
                    Debug.Log("Inapp " + DDDStoreManager.Instance.nonconsumables[i].id);
                }
            }
           
            // Needs at least two candidates, otherwise a case is shown. Nonconsumable i uses sprite
            // Trains[i - 1].
            if (list.Count > 1)
            {
                int n = list[Random.Range(0, list.Count)];
                Debug.Log("S = " + n);
                TraiIcn.GetComponent<Image>().sprite = Trains[n - 1];
                TraiIcn.SetActive(true);
                TraiIcn.GetComponent<Image>().enabled = true;
                SpecialIcn.SetActive(false);
                CaseRandom.SetActive(false);
            }
            else
            {
                TraiIcn.SetActive(false);
                SpecialIcn.SetActive(false);
                CaseRandom.SetActive(true);
                CaseRandom.GetComponent<Image>().sprite = CaseSprite[Random.Range(0, CaseSprite.Length)];
                Debug.Log("X=" + gameObject.name);
            }
        }
    }
}
