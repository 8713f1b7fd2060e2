/*
 * Camera-switch step: five seconds after activation it shows the panel and button highlight,
 * reveals the camera button, blinks its images and pauses the game. The first press hides the
 * panel, but the game stays paused. The listener stays attached, so the seventh press ends the
 * step, which stops the blinking, restores alpha, hides the highlight and sets timeScale back to
 * 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial7_SwitchCamera : baseTutorial
{
    public GameObject tutorUI;
    public Button cameraButton;
    public GameObject cameraLightUI;

    int _clicks;

    /// <summary>
    /// The setter calls Deactivate once the count reaches 7, and all presses of the one button
    /// count: after the fourth press the count is 4 and the step keeps running.
    /// </summary>
    int clicks
    {
        get { return _clicks; }
        set
        {
            _clicks = value;
            if (_clicks >= 7)
                Deactivate();
        }
    }

    #region work funcs

    public override void Activate()
    {
        Invoke("InvokeActivate", 5f);
    }

    void InvokeActivate()
    {
        tutorUI.SetActive(true);
        cameraLightUI.SetActive(true);
        StartCoroutine(AlphaObjects());

        cameraButton.gameObject.SetActive(true);
        cameraButton.onClick.AddListener(CameraClick);
        Time.timeScale = 0;

        base.Activate();
    }

    void CameraClick()
    {
        clicks++;
        tutorUI.SetActive(false);
    }

    public override void Deactivate()
    {
        StopAllCoroutines();
        AlphaToDefault();

        tutorUI.SetActive(false);
        cameraLightUI.SetActive(false);
        cameraButton.onClick.RemoveListener(CameraClick);
        Time.timeScale = 1;

        base.Deactivate();
    }

    IEnumerator AlphaObjects()
    {
        yield return new WaitForSecondsRealtime(0.1f);

        int i = 0;
        // Blinks as the route-line step does: four fades out and back in at 0.05 alpha per step,
        // with real-time waits because the game is paused.
        Image[] imgs = cameraButton.GetComponentsInChildren<Image>();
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
        Image[] imgs = cameraButton.GetComponentsInChildren<Image>();
        foreach (Image item in imgs)
        {
            item.color = new Color(item.color.r, item.color.g, item.color.b, 1);
        }
    }

    #endregion
}
