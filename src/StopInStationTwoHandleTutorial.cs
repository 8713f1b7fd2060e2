/*
 * Runs a two-step tutorial for stopping at a station under two-handle control. It first points at
 * the speed slider until that slider reaches 0 or the train stops. Then, if the train is still
 * moving and the brake is below 0.8, it points at the brake slider until the brake reaches 0.5 or
 * the train stops. Time is frozen during each waiting step only on the first run. An "ExitStation"
 * event ends the tutorial through Deactivate, which also unsubscribes.
 */
using System.Collections;
using UnityEngine;

public class StopInStationTwoHandleTutorial : baseTutorialAssist
{

    public GameObject breakTutorialCanvas;
    public GameObject speedTutorialCanvas;
    public Transform speedHudPoint;
    public Transform breakHudPoint;
    public UnityEngine.UI.Slider speedSlider;
    public UnityEngine.UI.Slider breakSlider;

    GameObject curentHud;

    bool useTimeScale;

    void Awake()
    {
        // firstUse saves its key when it is read, so its result is cached once here.
        useTimeScale = firstUse;

        breakTutorialCanvas.SetActive(false);
        speedTutorialCanvas.SetActive(false);
    }

    public override void Activate()
    {
        if (!isActive)
        {
            Debug.Log("WTF");
            curentHud = Instantiate(TutorialUserAssist.Instance.hudPrefab, speedHudPoint);
            speedTutorialCanvas.SetActive(true);
            isActive = true;

            StartCoroutine(WaitUseSpeed());
        }

        EventAgregator.AddListener("ExitStation", Deactivate);
    }

    public override void Deactivate()
    {
        StopAllCoroutines();
        speedTutorialCanvas.SetActive(false);
        breakTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;

        EventAgregator.RemoveListener("ExitStation", Deactivate);
    }

    IEnumerator WaitUseSpeed()
    {
        if (useTimeScale)
        {
            Time.timeScale = 0;
        }
        // Ends when the speed slider reaches 0 or the train stands still.
        while (speedSlider.value > 0 && Train.player.trainController.speed>0)
        {
            yield return null;
        }
        speedTutorialCanvas.SetActive(false);
        Destroy(curentHud);

        if (useTimeScale)
        {
            // Time is set back to 1 before the brake check, so the brake step's half-second delay
            // runs in scaled time.
            Time.timeScale = 1;
        }


        // The brake step runs only when it is needed. For example, a brake already at 0.9 or a
        // speed of 0 ends the tutorial here.
        if (breakSlider.value < 0.8f && Train.player.trainController.speed > 0)
        {
            breakTutorialCanvas.SetActive(true);

            curentHud = Instantiate(TutorialUserAssist.Instance.hudPrefab, breakHudPoint);

            StartCoroutine(WaitUseBreak());
        }
        else
        {
            isActive = false;
        }
    }

    IEnumerator WaitUseBreak()
    {
        // The brake hint is visible with the game running for half a second before time is frozen
        // again.
        yield return new WaitForSeconds(.5f);

        if (useTimeScale)
        {
            Time.timeScale = 0;
        }

        // Waits until the brake reaches 0.5 or the train stops.
        while (breakSlider.value < 0.5f && Train.player.trainController.speed > 0)
        {
            yield return null;
        }

        if (useTimeScale)
        {
            // Time is set back to 1 before cleanup, so the game resumes as the brake hint
            // disappears.
            Time.timeScale = 1;
        }

        breakTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }

    bool firstUse
    {
        get
        {
            // The first read with no stored key saves the key and returns true; every later read
            // returns false.
            if (PlayerPrefsHelper.HasKey("StopInStationTwoHandleTutorial"))
            {
                return false;
            }
            else
            {
                PlayerPrefsHelper.SetInt("StopInStationTwoHandleTutorial", 1);
                return true;
            }

        }
    }
}                 
