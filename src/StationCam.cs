/*
 * Cycles through station cameras one at a time. Enabling registers for "StationCam", broadcasts
 * "ActivateCam" so StationCamBtn shows its control, and shows only the first camera. Each
 * "StationCam" event advances to the next camera. Disabling unregisters and broadcasts
 * "DeactivateCam".
 */
using UnityEngine;

public class StationCam : MonoBehaviour {
    int numCam;
    public GameObject[] Cams;

    void OnEnable()
    {
        EventAgregator.AddListener("StationCam", ChangeCam);
        EventAgregator.Invoke("ActivateCam");
        numCam = 0;
        foreach (GameObject d in Cams)
        {
            d.SetActive(false);
        }
        Cams[0].SetActive(true);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("StationCam", ChangeCam);
        EventAgregator.Invoke("DeactivateCam");
    }

    void ChangeCam()
    {
        numCam++;
        // With 3 cameras the index goes 1, then 2, then 3 wraps to 0.
        if (numCam > (Cams.Length - 1))
        {
            numCam = 0;
        }
        foreach (GameObject d in Cams)
        {
            d.SetActive(false);
        }
        Cams[numCam].SetActive(true);
    }

}
