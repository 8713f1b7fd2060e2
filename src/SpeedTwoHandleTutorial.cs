/*
 * Runs a two-step start tutorial for two-handle control. It first points at the brake slider until
 * the brake is released or the train moves. Then, if the speed slider is still at 0, it points at
 * the speed slider until that slider is raised. Each step spawns the shared hint prefab at its own
 * anchor and destroys it when the step ends. isActive stays true through both steps, and
 * Deactivate can end either one.
 */
using System.Collections;
using UnityEngine;

public class SpeedTwoHandleTutorial : baseTutorialAssist
{

    public GameObject BreakTutorialCanvas;
    public GameObject SpeedTutorialCanvas;
    public Transform speedHudPoint;
    public Transform breakHudPoint;
    public UnityEngine.UI.Slider speedSlider;
    public UnityEngine.UI.Slider breakSlider;

    GameObject curentHud;

    void Awake()
    {
        BreakTutorialCanvas.SetActive(false);
        SpeedTutorialCanvas.SetActive(false);
    }

    public override void Activate()
    {
        if (!isActive)
        {
            curentHud = Instantiate(TutorialUserAssist.Instance.hudPrefab, breakHudPoint);
            BreakTutorialCanvas.SetActive(true);
            isActive = true;

            StartCoroutine(WaitUseBreak());
        }
    }

    public override void Deactivate()
    {
        StopAllCoroutines();
        SpeedTutorialCanvas.SetActive(false);
        BreakTutorialCanvas.SetActive(false);
        isActive = false;
        Destroy(curentHud);
    }

    IEnumerator WaitUseBreak()
    {


        // Waits while the brake is on and the train stands still; releasing the brake to 0 or any
        // forward speed ends the step.
        while (breakSlider.value > 0 && Train.player.trainController.speed <= 0)
        {
            yield return null;
        }

        BreakTutorialCanvas.SetActive(false);
        Destroy(curentHud);

        // If the player has already moved the speed slider, the speed step is skipped and the
        // tutorial ends here.
        if (speedSlider.value == 0)
        {
            SpeedTutorialCanvas.SetActive(true);

            curentHud = Instantiate(TutorialUserAssist.Instance.hudPrefab, speedHudPoint);

            StartCoroutine(WaitUseSpeed());
        }
        else
        {
            isActive = false;
        }
    }

    IEnumerator WaitUseSpeed()
    {
        while (speedSlider.value == 0)
        {
            yield return null;
        }
        SpeedTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }
}                 
