/*
 * Shows a camera-switch control only between the "ActivateCam" and "DeactivateCam" broadcasts. Its
 * button handler plays a click and raises "StationCam" to advance the camera.
 */
using UnityEngine;

public class StationCamBtn : MonoBehaviour {

    public GameObject Cam;

    private void OnEnable()
    {
        // Hidden on enable. A StationCam enabled earlier has already broadcast, so the control
        // waits for the next "ActivateCam".
        Cam.SetActive(false);
        EventAgregator.AddListener("ActivateCam", ActivateCam);
        EventAgregator.AddListener("DeactivateCam", DeactivateCam);
    }

    private void OnDisable()
    {
        EventAgregator.RemoveListener("ActivateCam", ActivateCam);
        EventAgregator.RemoveListener("DeactivateCam", DeactivateCam);
    }

    void ActivateCam()
    {
        Cam.SetActive(true);
    }

    void DeactivateCam()
    {
        Cam.SetActive(false);
    }

    public void ChangeCamBtn()
    {
        SoundPlayer.Instance.PlayClick();
        EventAgregator.Invoke("StationCam");
    }
}
