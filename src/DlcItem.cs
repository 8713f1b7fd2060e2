/*
 * Holds a train DLC reference and two buttons; OpenSteamStore opens a fixed URL through
 * Application.OpenURL.
 */
using UnityEngine;

public class DlcItem : MonoBehaviour
{
    public TrainSO trainDlc;
    public GameObject openStoreButton;
    public GameObject buyedDlcButton;

    public void CheckBuyed()
    {
    }

    public void OpenSteamStore()
    {
        Application.OpenURL("url");
    }
}
