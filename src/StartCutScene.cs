/*
 * Runs the opening cut scene in which the player brings the train up step by step. Each
 * CheckTumbler call moves operation through four stages of sounds and tweens. The last stage
 * schedules PreGo, which shows the control panels and calls Go. Go switches to the cut cameras and
 * schedules LenseOn, ChangeCam and End, and End restores MainCam and destroys this object.
 * FixedUpdate ends the scene early once the player train moves, and Cancel or SkipCut run the
 * whole scene at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using Syroza;

public class StartCutScene : MonoBehaviour
{
    [Header("Модуль стартовой кат сцены где включается поезд")]
    public static StartCutScene Instance;
    public GameObject StartCamera;
    public GameObject MainCam;
    public GameObject[] CamsCut;
    public GameObject[] Panels;
    public GameObject Lenses;
    public UITweener[] tP;
    public TweenPosition shakeCam;
    public int operation;
    public System.Action onEndCutScene = delegate { };

    [Header("Модуль независимый, по необходимости можно просто отключить объект")]
    private float duration = 1.0F;

    //Первая камерная локация
    private void Awake()
    {
        Instance = this;
        Invoke("Off", 0.1f);
        Lenses.SetActive(false);
        StartCamera.SetActive(true);
        SoundPlayer.Instance.Play("doorclose");
    }

    /// <summary>
    /// Each call plays the tumbler sound and runs the stage for the current operation value, and
    /// stages 0 to 2 increment it. Stage 3 does not, so operation stays 3 until PreGo raises it to
    /// 4 one second later; after that, calls match no case.
    /// </summary>
    public void CheckTumbler()
    {
        SoundPlayer.Instance.Play("tumbler");
        switch (operation)
        {
            case 0:
                Invoke("ShakeCam", 0.3f);
                if (tP[0]) tP[0].PlayForward();
                EndGameNextButton.Instance.StartAudioEngine();
                operation++;
                break;
            case 1:
                if (tP[1]) tP[1].PlayForward();
                // The cab lights start only when a SwitchCabine exists, currentPrefab is not 6 and
                // no tutorial is running.
                if (SwitchCabine.Instance != null && TrainSpawnManager.currentPrefab != 6 && TutorialController.Instance == null)
                {
                    SwitchCabine.Instance.StartLightCab();
                }
                operation++;
                break;
            case 2:
                SoundPlayer.Instance.Play("indicators");
                SoundPlayer.Instance.Play("break1");
                if (tP[2]) tP[2].PlayForward();
                operation++;
                break;
            case 3:
                SoundPlayer.Instance.Play("train_pneumo");
                if (tP[3]) tP[3].PlayForward();
                EndGameNextButton.Instance.tutor = false;
                EndGameNextButton.Instance.OffSkip();
                Tumbler.Instance.Reset();
                Invoke("PreGo", 1f);
                // Listeners of onEndCutScene run at once, before PreGo's delayed panels and camera
                // change.
                onEndCutScene();
                break;
        }
    }

    private void ShakeCam()
    {
        SoundPlayer.Instance.Play("startengine");
        shakeCam.PlayForward();
    }

    //Где тумблер был возращен
    public void Cancel()
    {
        // SkipCut schedules Go's timed steps, and End then runs in the same call, so MainCam comes
        // back and the object is destroyed straight away.
        LenseOn();
        EndGameNextButton.Instance.MaySkip();
        SkipCut();
        End();
    }

    private void PreGo()
    {
        if (Panels != null)
        {
            foreach (var Panel in Panels)
            {
                Panel.SetActive(true);
            }
        }
        Go();
        operation++;
    }
    //Останавливает позицию камеры" (кат сцена) если курки на педали сбросили
    void FixedUpdate()
    {
        // Once the player train goes faster than 0.1, the scene is cut short: any scheduled End is
        // cancelled and End runs now.
        if (Train.player.trainController.speed > 0.1f)
        {
            CancelInvoke("End");
            End();
        }
    }
    
    //Отключает первую камеру, включает главную и вторую, ставит задержку перед выключением кат сцены
    public void Go()
    {
        StartCamera.SetActive(false);
        MainCam.SetActive(false);
        CamsCut[0].SetActive(true);
        if (TutorialController.Instance == null)
        {
            // The lenses come back after 1.5 seconds only outside the tutorial; End turns them on
            // in either case.
            Invoke("LenseOn", 1.5f);
        }
        Invoke("ChangeCam", 3f);
        Invoke("End", 7f);
        EventAgregator.Invoke("EndCutScene");

    }

    private void LenseOn()
    {
        Lenses.SetActive(true);
    }

    //Переключение камер в кат сцене (отключали текущую, включали выбранную)
    private void ChangeCam()
    {
        CamsCut[0].SetActive(false);
        // The second cut camera is shown only while MainCam is still off.
        if (!MainCam.activeSelf)
        {
            CamsCut[1].SetActive(true);
        }
    }

    //Выключение кат сцены, отключение лишних камер и активация главной
    private void End()
    {
        Lenses.SetActive(true);
        foreach (var item in CamsCut)
        {
            item.SetActive(false);
        }
        MainCam.SetActive(true);
        Destroy(gameObject);
    }

    //Функция пропуска всей кат сцены для внешнего вызова (активация всех панелей управления. свисания лампочек и звук включения колонки)
    public void SkipCut()
    {
        SoundPlayer.Instance.Play("startengine");
        SoundPlayer.Instance.Play("indicators");
        SoundPlayer.Instance.Play("train_pneumo");


        if (Panels != null)
        {
            foreach (var Panel in Panels)
            {
                Panel.SetActive(true);
            }
        }
        // Unlike CheckTumbler, this path does not check whether a tutorial is running.
        if (SwitchCabine.Instance != null && TrainSpawnManager.currentPrefab != 6)
        {
            SwitchCabine.Instance.StartLightCab();
        }
        Go();
    }
}
