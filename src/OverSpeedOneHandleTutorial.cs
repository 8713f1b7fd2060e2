/*
 * Over-speed hint for the single-lever cabin. It shows a canvas and a HUD marker at speedHudPoint,
 * then checks each frame until the train's speed falls to or below the recommended speed, and
 * removes both.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using tutor = TutorialUserAssist;
public class OverSpeedOneHandleTutorial : baseTutorialAssist {
    public GameObject overSpeedTutorialCanvas;
    public Transform speedHudPoint;

    GameObject curentHud;
	void Awake () {
        overSpeedTutorialCanvas.SetActive(false);
    }

    public override void Activate()
    {
        if (!isActive)
        {
            curentHud = Instantiate(tutor.Instance.hudPrefab, speedHudPoint);
            overSpeedTutorialCanvas.SetActive(true);
            isActive = true;
            StartCoroutine(WaitDownSpeed());
        }
    }

    public override void Deactivate()
    {
        // Stopping the coroutine first keeps it from destroying the marker a second time after
        // Deactivate.
        StopAllCoroutines();
        overSpeedTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;

    }

    IEnumerator WaitDownSpeed()
    {
        // A speed equal to the recommendation ends the hint, since the test is strictly greater
        // than.
        while (Train.player.trainController.speed > TrainSpeedControlManager.Instance.recomendationSpeed)
        {
            yield return null;
        }
        overSpeedTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }
}
