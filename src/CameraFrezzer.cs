/*
 * Broadcasts the CamFreezer event with false when the object is enabled and with true when it is
 * disabled.
 */
using UnityEngine;
using Syroza;

//Для потушения камеры
public class CameraFrezzer : MonoBehaviour
{
    private void OnEnable()
    {
        EventAgregator.Invoke("CamFreezer", false);
    }

    private void OnDisable()
    {
        EventAgregator.Invoke("CamFreezer", true);
    }
}
