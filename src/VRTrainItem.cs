/*
 * When enabled, chooses one of three view setups from Stats.GetModeGame: 0 turns on the VR camera
 * objects, 1 the standard camera with its containers and the touch FPS controller, and 2 the
 * panorama camera with the containers. Any other value falls back to the standard setup. Two
 * seconds after being enabled, the component starts listening to VRDoors end events, which turn VR
 * camera objects 1 to 3 off or back on and record the state in EndSection. Unsubscribing happens
 * at once on disable.
 */
using UnityEngine;

public class VRTrainItem : MonoBehaviour
{
    public GameObject[] VRCam;
    public GameObject StandartCam;
    public GameObject PanoramCam;
    public GameObject[] ContainersStandart;
    public FPSController TouchSystemFPS;
    public bool EndSection;
    
    void OnEnable()
    {
        switch (Stats.GetModeGame())
        {
            case 0:
                SetVR();
                break;
            case 1:
                SetStandart();
                break;
            case 2:
                SetPanoram();
                break;
            default:
                SetStandart();
                CDebug.Log("Default");
                break;
        }
        Invoke("Subscribe", 2);
    }

    void Subscribe()
    {
        VRDoors.EndOnCall += DeactivateTriggers;
        VRDoors.EndOffCall += ActivateTriggers;
    }

    void OnDisable()
    {
        VRDoors.EndOnCall -= DeactivateTriggers;
        VRDoors.EndOffCall -= ActivateTriggers;
    }

    public void SetVR()
    {
        for (int i = 0; i < VRCam.Length; i++)
            VRCam[i].SetActive(true);

        // At a section end the VR object at index 1 stays off, so VRCam needs at least two entries
        // here and four for the door handlers.
        if (EndSection)
            VRCam[1].SetActive(false);

        for (int i = 0; i < ContainersStandart.Length; i++)
            ContainersStandart[i].SetActive(false);

        StandartCam.SetActive(false);
        PanoramCam.SetActive(false);
        // The touch FPS controller is enabled only in the standard setup.
        TouchSystemFPS.enabled = false;
    }

    public void SetStandart()
    {
        StandartCam.SetActive(true);

        for (int i = 0; i < VRCam.Length; i++)
            VRCam[i].SetActive(false);

        PanoramCam.SetActive(false);

        for (int i = 0; i < ContainersStandart.Length; i++)
            ContainersStandart[i].SetActive(true);
        TouchSystemFPS.enabled = true;
    }

    public void SetPanoram()
    {
        PanoramCam.SetActive(true);

        for (int i = 0; i < VRCam.Length; i++)
            VRCam[i].SetActive(false);

        for (int i = 0; i < ContainersStandart.Length; i++)
            ContainersStandart[i].SetActive(true);

        StandartCam.SetActive(false);
        TouchSystemFPS.enabled = false;
    }

    void ActivateTriggers()
    {
        VRCam[1].SetActive(true);
        VRCam[2].SetActive(true);
        VRCam[3].SetActive(true);
        // EndSection tracks the door state, so a later SetVR call respects it.
        EndSection = false;
    }

    void DeactivateTriggers()
    {
        VRCam[1].SetActive(false);
        VRCam[2].SetActive(false);
        VRCam[3].SetActive(false);
        EndSection = true;
    }
}
