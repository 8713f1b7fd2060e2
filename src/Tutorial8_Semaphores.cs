/*
 * Semaphore tutorial step. Three seconds after Activate, it shows the tutorial UI and pauses the
 * game. It blinks the semaphore images and waits for the next button. Deactivate stops the
 * blinking, restores full alpha, hides the tutorial UI, unpauses and hands back to the base class.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;

public class Tutorial8_Semaphores : baseTutorial
{
    public GameObject SemaphoresUI;
    public GameObject tutorUI;
    public Button nextButton;
    public override void Activate()
    {
        // Invoke runs on scaled time, so the 3 s pass while the game is still running.
        Invoke("InvokeActivate", 3);
    }
    void InvokeActivate()
    {
        tutorUI.SetActive(true);
        SemaphoresUI.SetActive(true);
        StartCoroutine(AlphaObjects());
        nextButton.onClick.AddListener(Deactivate);
        // The game is paused; the blinking keeps going because its waits use real time.
        Time.timeScale = 0;
        base.Activate();
    }
   
    public override void Deactivate()
    {
        // The blink coroutine is stopped before alpha is reset, or it would keep changing the
        // images after the reset.
        StopAllCoroutines();
        AlphaToDefault();
        tutorUI.SetActive(false);
        nextButton.onClick.RemoveListener(Deactivate);
        Time.timeScale = 1;
        base.Deactivate();
    }
    IEnumerator AlphaObjects()
    {
        yield return new WaitForSecondsRealtime(0.1f);
        var imgs = SemaphoresUI.GetComponentsInChildren<Image>();
        // j runs from 0 to 3, giving four fade-out and fade-in cycles.
        for (int j = 0; j <= 3; j++)
        {
            float i = 1;
            // i is declared outside the loops, so the fade-in starts at the value where the
            // fade-out stopped, near 0, and steps back up by 0.05.
            for (; i > 0; i -= 0.05f)
            {
                foreach (var item in imgs)
                {
                    item.color = new Color(item.color.r, item.color.g, item.color.b, i);
                }
                // A 0.001 s real-time wait comes to about one frame per alpha step.
                yield return new WaitForSecondsRealtime(0.001f);
            }
            for (; i < 1; i += 0.05f)
            {
                foreach (var item in imgs)
                {
                    item.color = new Color(item.color.r, item.color.g, item.color.b, i);
                }
                yield return new WaitForSecondsRealtime(0.001f);
            }
            yield return new WaitForSecondsRealtime(0.001f);
        }
    }
    void AlphaToDefault()
    {
        Image[] imgs = SemaphoresUI.GetComponentsInChildren<Image>();
        foreach (var item in imgs)
        {
            item.color = new Color(item.color.r, item.color.g, item.color.b, 1);
        }
    }
}
