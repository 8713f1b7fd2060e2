/*
 * Each time this object is enabled, it stays visible only while SalesManager reports sales as on,
 * and it hides itself when no SalesManager exists yet.
 */
using UnityEngine;

public class SaleItem : MonoBehaviour
{

    void OnEnable()
    {
        if(SalesManager.Instance != null)
        {
            gameObject.SetActive(SalesManager.Instance.showSales);
            Debug.Log("SetActive=" + gameObject.activeSelf);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
