/*
 * Switches among cameraList objects with four bound keys, keeping one active and raising
 * CameraChanged on each real switch. Slot 2 can be temporarily replaced by a station camera, whose
 * original is stashed in tempCamera and restored on the ExitStation event.
 */
using UnityEngine;

public class ChangeCameraManager : MonoBehaviour
{
    public GameObject[] cameraList;
    public GameObject tempCamera;
    /// <summary>
    /// Index of the active entry; Start activates only this one.
    /// </summary>
    public int curentCamera;

    private KeyCode camera1;
    private KeyCode camera2;
    private KeyCode camera3;
    private KeyCode camera4;

    void Start()
    {
        foreach (GameObject item in cameraList)
        {
            item.SetActive(false);
        }
        cameraList[curentCamera].SetActive(true);

        CashedKeyType();
    }

    private void CashedKeyType()
    {
        camera1 = KeyboardSettings.GetKey(KeyType.Camera1, KeyboardSettingsType.Default);
        camera2 = KeyboardSettings.GetKey(KeyType.Camera2, KeyboardSettingsType.Default);
        camera3 = KeyboardSettings.GetKey(KeyType.Camera3, KeyboardSettingsType.Default);
        camera4 = KeyboardSettings.GetKey(KeyType.Camera4, KeyboardSettingsType.Default);
    }

    void OnEnable()
    {
        EventAgregator.AddListener("ExitStation", DisableStationCamera);
    }
    void OnDisable()
    {
        EventAgregator.RemoveListener("ExitStation", DisableStationCamera);
    }
    void ChangeCamera(int numCamera)
    {

        // Indices at or past the list length log an error and change nothing; reselecting the
        // current camera raises no event.
        if (numCamera >= cameraList.Length)
        {
            Debug.LogError("Запрашиваемая камера не назначена");
            return;
        }
        if(numCamera == curentCamera)
        {
            return;
        }
        cameraList[curentCamera].SetActive(false);
        cameraList[numCamera].SetActive(true);
        curentCamera = numCamera;
        EventAgregator.Invoke(EventSignal.CameraChanged);
    }

    void KeyMapBinding()
    {

        if (Input.GetKeyDown(camera1))
            ChangeCamera(0);

        if (Input.GetKeyDown(camera2))
            ChangeCamera(1);

        if (Input.GetKeyDown(camera3))
            ChangeCamera(2);

        if (Input.GetKeyDown(camera4))
            ChangeCamera(3);

    }
    void Update()
    {
        KeyMapBinding();
    }

    public void SetStationCamera(GameObject stationCamera)
    {
        // The original slot-2 camera is hidden and kept; the station camera is shown only if slot
        // 2 is being viewed, so the view changes without a key press.
        tempCamera = cameraList[2];
        tempCamera.SetActive(false);

        if(curentCamera == 2)
        {
            stationCamera.SetActive(true);
        }

        cameraList[2] = stationCamera;
    }

    public void DisableStationCamera()
    {
        // Acts only after SetStationCamera; it restores slot 2 and moves to camera 0, which raises
        // no event if camera 0 is already active.
        if (tempCamera)
        {
            cameraList[2].SetActive(false);
            cameraList[2] = tempCamera;
            tempCamera = null;
            ChangeCamera(0);
        }
    }
}
