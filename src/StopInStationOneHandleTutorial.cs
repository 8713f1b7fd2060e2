/*
 * Runs a tutorial for slowing down at a station under one-handle control. It shows the speed hint
 * and waits until the slider drops to 0.3 or below, or until the train stops. On the first run,
 * recorded in a PlayerPrefsHelper key, it also sets Time.timeScale to 0 during the wait and back
 * to 1 at the end. An "ExitStation" event calls Deactivate, which removes the hint and
 * unsubscribes.
 */
using System.Collections;
using UnityEngine;

public class StopInStationOneHandleTutorial : baseTutorialAssist
{
    public GameObject speedTutorialCanvas;
    public Transform speedHudPoint;
    public UnityEngine.UI.Slider speedSlider;

    GameObject curentHud;

    bool usetimeScale;

    void Awake()
    {
        // Reading firstUse stores its key, so the value is read once here and kept; any later read
        // would return false.
        usetimeScale = firstUse;

        speedTutorialCanvas.SetActive(false);
    }

    public override void Activate()
    {

        if (!isActive)
        {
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
        Destroy(curentHud);
        // Restores normal time when the wait is cut short, because the stopped coroutine no longer
        // reaches its own reset.
        if (usetimeScale)
        {
            Time.timeScale = 1;
        }
        isActive = false;

        EventAgregator.RemoveListener("ExitStation", Deactivate);
    }

    IEnumerator WaitUseSpeed()
    {
        if (usetimeScale)
        {
            Time.timeScale = 0;
        }
        // The loop keeps going only while the slider is above 0.3 and speed is positive, so either
        // one failing ends it. yield null still advances each frame at timeScale 0.
        while (speedSlider.value > 0.3 && Train.player.trainController.speed > 0)
        {
            yield return null;
        }
        speedTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        if (usetimeScale)
        {
            Time.timeScale = 1;
        }

        isActive = false;

        
    }

    bool firstUse
    {
        get
        {
            // The first read with no stored key saves the key and returns true; every read after
            // that returns false for as long as the key stays stored.
            if (PlayerPrefsHelper.HasKey("StopInStationOneHandleTutorial"))
            {
                return false;
            }
            else
            {
                PlayerPrefsHelper.SetInt("StopInStationOneHandleTutorial", 1);
                return true;
            }

        }
    }
}                 
