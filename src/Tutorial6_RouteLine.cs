/*
 * Route-line step: ten seconds after activation it shows the route line and tutorial panel, pauses
 * the game, blinks the route line's images and accepts the Next button only after one real second.
 * Deactivate stops the blinking, restores full alpha, hides the panel and resumes the game; the
 * route line stays visible.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial6_RouteLine : baseTutorial
{
    public GameObject RouteLine;

    public GameObject tutorUI;
    public Button nextButton;

    float previosSpeed = 0;

    #region work funcs

    public override void Activate()
    {
        Invoke("InvokeActivate", 10f);
    }

    void InvokeActivate()
    {
        RouteLine.SetActive(true);
        StartCoroutine(AlphaObjects());
       
        tutorUI.SetActive(true);
        // Until this wait ends, nextButton has no Deactivate listener, so taps in the first second
        // do nothing; the wait uses real time because timeScale becomes 0 on the next line.
        StartCoroutine(EnableClick(1f));
        Time.timeScale = 0;

        base.Activate();
    }

    IEnumerator EnableClick(float wait)
    {
        
        yield return new WaitForSecondsRealtime(wait);
        nextButton.onClick.AddListener(Deactivate);
    }

    public override void Deactivate()
    {
        StopAllCoroutines();
        // Restoring alpha means a blink cut short leaves no image faded.
        AlphaToDefault();
        
        tutorUI.SetActive(false);
        nextButton.onClick.RemoveListener(Deactivate);
        Time.timeScale = 1;

        base.Deactivate();
    }

    IEnumerator AlphaObjects()
    {
        yield return new WaitForSecondsRealtime(0.1f);

        // Four blinks (i from 0 to 3), each fading alpha from 1 to 0 and back in steps of 0.05,
        // about 20 steps each way; every step lasts at least a frame.
        int i = 0;
        Image[] imgs = RouteLine.GetComponentsInChildren<Image>();
        while (i <= 3)
        {
            float alpha = 1;
            while (alpha > 0)
            {
                foreach (Image item in imgs)
                {
                    item.color = new Color(item.color.r, item.color.g, item.color.b, alpha);
                }
                alpha -= .05f;
                yield return new WaitForSecondsRealtime(.001f);
            }
            while (alpha < 1)
            {
                foreach (Image item in imgs)
                {
                    item.color = new Color(item.color.r, item.color.g, item.color.b, alpha);
                }
                alpha += .05f;
                yield return new WaitForSecondsRealtime(.001f);
            }
            i++;
            yield return new WaitForSecondsRealtime(.001f);
        }
    }

    void AlphaToDefault()
    {
        Image[] imgs = RouteLine.GetComponentsInChildren<Image>();
        foreach (Image item in imgs)
        {
            item.color = new Color(item.color.r, item.color.g, item.color.b, 1);
        }
    }

    #endregion
}
