/*
 * Handles the player train's cab input, doors and camera views. The lever value is stored once and
 * clamped to 0..1, and TrainController reads it through either property. The door methods open or
 * close the doors and then update the handle, voice, sound, help sliders and informator state. The
 * camera methods switch between the cab camera and the station camera or cycle through extra
 * views. The static flags and the static evtCam event are shared by every instance, and Start
 * resets the flags.
 */
using UnityEngine;
using UnityEngine.Events;
using Syroza;

public class TrainUserControls : MonoBehaviour
{
    public static TrainUserControls Instance;

    private Train train;
    private float _vertical;
    public TrainController tc;

    public Camera camInside;
    //This new GameObject is set in the Inspector.
    public GameObject cameraGUIButton;

    public GameObject guiCam;

    public GameObject[] CamObjects;

    public GameObject MainCam;

    public bool canSwitchCamera;

    public GameObject[] Lights;
    public static bool CanMove;

    public static bool enableOtherCams;
    public static bool tryEndRoute;
    public bool OpenChoose;
    private int camIndex = 0;
    private const int camN = 6;

    /// <summary>
    /// vertical and verticalGrad share _vertical, so writing one changes both. Values are clamped,
    /// so 1.4 is stored as 1 and -0.2 as 0.
    /// </summary>
    public float vertical
    {
        get
        {
            return _vertical;
        }
        set
        {
            _vertical = Mathf.Clamp01(value);
        }
    }

    public float verticalGrad
    {
        get
        {
            return _vertical;
        }
        set
        {
            _vertical = Mathf.Clamp01(value);
        }
    }
    void Start()
    {
        Instance = this;
        // Static fields keep their values across scene loads, so Start resets them here.
        tryEndRoute = false;
        enableOtherCams = false;
        train = GetComponent<Train>();
        // The listener on the shared static event is removed in OnDestroy, so a destroyed instance
        // is not called later.
        evtCam.AddListener(EnableOtherCams);
    }

    void OnDestroy()
    {
        evtCam.RemoveListener(EnableOtherCams);
    }

    public delegate void ChooseWindow();
    public static event ChooseWindow openWindow = delegate { };

    public class OtherCamsEvent : UnityEvent<bool> { }
    public static OtherCamsEvent evtCam = new OtherCamsEvent();

    /// <summary>
    /// true shows only the GUI camera object; false hides it and every entry of CamObjects.
    /// </summary>
    public void EnableOtherCams(bool input)
    {
        if (input)
        {
            if (guiCam != null)
            {
                guiCam.SetActive(true);
            }
        }
        else
        {
            if (guiCam != null)
            {
                guiCam.SetActive(false);
            }
            foreach (var item in CamObjects)
            {
                item.SetActive(false);
            }
        }
    }

    public void SwitchCamera()
    {
        // Switching is allowed only at a station and happens after 0.5 seconds; GoInside and
        // GoOutside cancel a switch that is still pending.
        if (train.currentStation)
        {
            Invoke("RealSwitch", 0.5f);
        }
    }

    public void SwitchDoors()
    {
        TrainSpeedControlManager.Instance.ticketForOut = false;
        // The choice follows the doors' current state, so the same button opens closed doors and
        // closes open ones.
        if (!DoorsController.Instance.isOpenDoors())
        {
            OpenDoors();
        }
        else
        {
            CloseDoors();
        }
    }

    void ChangeState()
    {
        // Cancels any pending scheduled call of this method, then enables speed once.
        CancelInvoke("ChangeState");
        GameController.Instance.EnableSpeed();
    }

    public void OpenDoors()
    {
        Debug.Log("OpenDoors");
        // On a circle level with the choice pending, the game is finished and OpenChoose is
        // cleared. If tryEndRoute is also set, the branch below then respawns the train instead of
        // opening the choice.
        if (GameController.Instance.isCircleLevel && OpenChoose)
        {
            UICoinCounter.Instance.FinishGame();
            ChangeState();
            OpenChoose = false;
        }

        // While OpenChoose is still set, the choice window opens (unless the crash minigame is
        // playing), both flags are cleared and the method returns before any door opens.
        if (tryEndRoute)
        {
            if (OpenChoose)
            {
                OpenChoose = false;
                if (!MiniGameCrashController.isPlaing)
                {
                    UICoinCounter.Instance.OpenChoose();
                }
                tryEndRoute = false;
                return;
            }
            train.nextSpawner.RespawnTrain();
            tryEndRoute = false;
        }
        // currentStation must be set here. If the station has doors on both sides, both train
        // sides open. Otherwise the station's side maps to the same train side when the follower
        // runs forward, and to the opposite side when it runs backward.
        if (train.currentStation.leftDoors && train.currentStation.rightDoors)
        {
            DoorsController.Instance.OpenLeftDoors();
            DoorsController.Instance.OpenRightDoors();
        }
        else if (train.trainController.follower.forward)
        {
            if (train.currentStation.leftDoors)
            {
                DoorsController.Instance.OpenLeftDoors();
            }
            if (train.currentStation.rightDoors)
            {
                DoorsController.Instance.OpenRightDoors();
            }
        }
        else
        {
            if (train.currentStation.leftDoors)
            {
                DoorsController.Instance.OpenRightDoors();
            }
            if (train.currentStation.rightDoors)
            {
                DoorsController.Instance.OpenLeftDoors();
            }
        }

        GameController.Instance.Handle.SetActive(false);
        VoiceManager.Instance.isStation = true;
        VoiceManager.Instance.VoiceButtonStatus();
        DoorsSound.Instance.PlayOpen();
        SoundPlayer.Instance.Play("train_pneumo",0.4f);
        // Turns the speed help off while the doors are open; CloseDoors turns activateHelp back
        // on.
        SetSliders(false);
        EventAgregator.Invoke("OpenDoors");
        AnalyticsGame.ControlDoor();
        if (AutoInformator.Instance != null)
        {
            AutoInformator.Instance.State = AutoInformator.StatusInfo.AfterStation;
            AutoInformator.Instance.NextIndex();
        }

        // The mood bonus applies only outside the station-stop minigame and only while the mood
        // gauge is Activated.
        if (!StationStopTrain_MiniGame.Instance.isActiveMiniGame() && MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated)
        {
            MoodManager.Instance.ChangeMood(30);
        }
    }

    public void CloseDoors()
    {
        DoorsController.Instance.CloseDoors();
        // GoInside returns the view to the cab camera if GoOutside had switched to the station
        // camera.
        GoInside();

        GameController.Instance.Handle.SetActive(true);
        VoiceManager.Instance.isStation = false;
        VoiceManager.Instance.VoiceButtonStatus();
        DoorsSound.Instance.PlayClose();
        UIDoorsButton.lockedDoors = true;
        UIDoorsButton.enableDoors = false;
        HelpSpeedUI.Instance.visibleHelp = true;
        TrainSpeedControlManager.Instance.RecomendationMove();
        SetSliders(true);
        if (VRTrainHelper.Instance != null)
        {
            VRTrainHelper.Instance.ReadyToExitStation();
        }
        EventAgregator.Invoke("CloseDoors");
        if (AutoInformator.Instance != null)
        {
            AutoInformator.Instance.State = AutoInformator.StatusInfo.BeforeStation;
        }
        AnalyticsGame.ControlDoor();
        GameController.Instance.EnableHandle();
    }

    private void SetSliders(bool active)
    {
        // Enabling brings back only activateHelp; speedHelp, which is cleared on disable, stays
        // off.
        if (active)
        {
            GameController.Instance.activateHelp = true;
        }
        else
        {
            GameController.Instance.activateHelp = false;
            GameController.Instance.speedHelp = false;
        }
    }

    private void RealSwitch()
    {
        if (camInside.gameObject.activeSelf)
        {
            GoOutside();
        }
        else
        {
            GoInside();
        }
    }

    /// <summary>
    /// Does the same toggle as RealSwitch, but at once and without the station check; GoOutside
    /// still does nothing if there is no station camera.
    /// </summary>
    public void CamButtonClick()
    {
        if (camInside.gameObject.activeSelf)
        {
            GoOutside();
        }
        else
        {
            GoInside();
        }
    }

    public void GoInside()
    {
        CancelInvoke("RealSwitch");
        // Undoes GoOutside while its station camera is showing.
        if (CanMove)
        {
            camInside.gameObject.SetActive(true);
            if (train.currentStation && train.currentStation.stationCamera)
            {
                train.currentStation.stationCamera.SetActive(false);
            }
        }
        // CanMove is cleared even when the cab camera was already active.
        CanMove = false;
    }

    private void GoOutside()
    {
        CancelInvoke("RealSwitch");
        if (train.currentStation && train.currentStation.stationCamera)
        {
            EventAgregator.Invoke("StandartCam");
            camInside.gameObject.SetActive(false);
            train.currentStation.stationCamera.gameObject.SetActive(true);
            if (Train.player.currentStation != null)
            {
                // The look-at camera is hidden everywhere except at the last station when that
                // station is not a one-shot station.
                if (!Train.player.currentStation.LastStation || Train.player.currentStation.OneShotStation)
                {
                    train.currentStation.LookAtCamera.SetActive(false);
                }
            }
            // Here CanMove records that the station camera is showing, which GoInside checks.
            CanMove = true;
        }
    }

    public void ChangeCam()
    {
        SoundPlayer.Instance.Play("tumbler", 1);
        AnalyticsGame.ControlCamera();
        // camIndex cycles from 0 to camN. Index 0 shows MainCam and 1 to 6 show CamObjects at that
        // index, so CamObjects needs at least seven entries. For example, at 6 the increment gives
        // 7, which wraps to 0.
        camIndex++;
        if (camIndex > camN)
        {
            camIndex = 0;
        }

        foreach (GameObject obj in CamObjects)
        {
            obj.SetActive(false);
        }

        if (camIndex != 0) CamObjects[camIndex].SetActive(true);
        else MainCam.SetActive(true);
    }

    private void MotionCam()
    {
        // Shows CamObjects at camIndex and then increments it, wrapping once it passes 3, so the
        // views cycle 0, 1, 2, 3, 0; camIndex is shared with ChangeCam.
        if (camIndex > 3)
        {
            camIndex = 0;
            foreach (GameObject obj in CamObjects)
            {
                obj.SetActive(false);
            }
            CamObjects[camIndex].SetActive(true);
        }
        else
        {
            foreach (GameObject obj in CamObjects)
            {
                obj.SetActive(false);
            }
            CamObjects[camIndex].SetActive(true);
        }
        camIndex++;
    }

    public void LightsChange(bool Depo)
    {
        // Each light flips its own active state; nothing changes when Depo is true.
        if (!Depo) foreach (var item in Lights)
        {
            item.SetActive(!item.activeSelf);
        }
    }

}
