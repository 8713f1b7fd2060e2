/*
 * Once the train is in a station, re-enables the door button one second later and hides the
 * optional arrow. Outside a station, SetDoors does nothing.
 */
using UnityEngine;

public class OpenDoorStations : MonoBehaviour {
    public GameObject Arrow;

    public void SetDoors()
    {

        if (TrainSpeedControlManager.Instance.inStation == true)
        {
            Invoke("Retry", 1f);
        }
    }

    void Retry()
    {
        UIDoorsButton.enableDoors = true;
        if (Arrow != null)
        {
            Arrow.SetActive(false);
        }
    }
}
