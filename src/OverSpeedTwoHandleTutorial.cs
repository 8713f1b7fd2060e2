/*
 * Two-stage over-speed hint for a cabin with separate speed and brake sliders. The first stage
 * points at the speed slider until the player sets it to 0 or the speed drops below the
 * recommendation. If the train is then still faster than recommended, a second stage points at the
 * brake until the speed falls to the recommendation. Deactivate clears both stages at any point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using tutor = TutorialUserAssist;
public class OverSpeedTwoHandleTutorial : baseTutorialAssist {
    public GameObject speedTutorialCanvas;
    public GameObject breakTutorialCanvas;
    public Slider speedSlider;
    public Slider breakSlider;
    public Transform speedHudPoint;
    public Transform breakHudPoint;

    GameObject curentHud;

    void Awake () {
        speedTutorialCanvas.SetActive(false);
    }
    public override void Activate()
    {
        if (!isActive)
        {
            curentHud = Instantiate(tutor.Instance.hudPrefab, speedHudPoint);
            speedTutorialCanvas.SetActive(true);
            isActive = true;
            StartCoroutine(WaitUseSpeed());
        }
    }

    public override void Deactivate()
    {
        StopAllCoroutines();
        speedTutorialCanvas.SetActive(false);
        breakTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }

    IEnumerator WaitUseSpeed()
    {
        // Ends when the slider reaches exactly 0 or the speed is strictly below the
        // recommendation.
        while (speedSlider.value != 0f && Train.player.trainController.speed >= TrainSpeedControlManager.Instance.recomendationSpeed)
        {
            yield return null;
        }

        speedTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        // With a recommendation of 60: setting the slider to 0 at speed 80 leads to the brake
        // stage, while slowing to 59 first ends the hint here.
        if (Train.player.trainController.speed > TrainSpeedControlManager.Instance.recomendationSpeed)
        {
            breakTutorialCanvas.SetActive(true);
            curentHud = Instantiate(tutor.Instance.hudPrefab, breakHudPoint);
            // isActive is left true, so Activate does nothing while the brake stage runs.
            StartCoroutine(WaitUseBreak());
        }

        else
        {
        isActive = false;
        }
    }

    IEnumerator WaitUseBreak()
    {
        while (Train.player.trainController.speed > TrainSpeedControlManager.Instance.recomendationSpeed)
        {
            yield return null;
        }
        breakTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }
}
