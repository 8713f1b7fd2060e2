/*
 * Runs the one-handle speed tutorial. Activate spawns the shared hint prefab at speedHudPoint,
 * shows the canvas and waits until the speed slider reaches 0.7, then hides both and clears
 * isActive. Deactivate ends the wait early and removes the same objects.
 */
using System.Collections;
using UnityEngine;

public class SpeedOneHandleTutorial : baseTutorialAssist
{

   public GameObject SpeedTutorialCanvas;
    public Transform speedHudPoint;
    public UnityEngine.UI.Slider speedSlider;

    GameObject curentHud;

    void Awake()
    {
        // The canvas starts hidden, so it appears only through Activate.
        SpeedTutorialCanvas.SetActive(false);

    }

    public override void Activate()
    {
        if (!isActive)
        {
            curentHud = Instantiate(TutorialUserAssist.Instance.hudPrefab, speedHudPoint);
            SpeedTutorialCanvas.SetActive(true);
            isActive = true;

            StartCoroutine(WaitUseSpeed());
        }
    }

    public override void Deactivate()
    {
        StopAllCoroutines();
        SpeedTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }

    IEnumerator WaitUseSpeed()
    {
        while(speedSlider.value <0.7)
        {
            yield return null;
        }
        SpeedTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }
}                 
