/*
 * Takes a share screenshot through VSSHARE. Share hides the disabledObj objects, shows the
 * enabledObj ones, asks for a screenshot and waits for OnScreenshotTaken. The handler opens the
 * share screen, unsubscribes itself and restores both lists. Show and Hide switch the whole panel
 * on or off, and null list entries are skipped.
 */
using AppAdvisory.SharingSystem;
using System.Collections.Generic;
using UnityEngine;

public class TrainColorShare : MonoBehaviour
{
    public List<GameObject> disabledObj = new List<GameObject>();
    public List<GameObject> enabledObj = new List<GameObject>();
    private void OnEnable()
    {

    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Share()
    {
        // Subscribing before the request means a screenshot reported during DOTakeScreenShot is
        // still handled.
        VSSHARE.OnScreenshotTaken += OnScreenShotTakenDelegate;
        foreach (var obj in disabledObj)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }
        foreach (var obj in enabledObj)
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
        }
        VSSHARE.DOTakeScreenShot();
    }
    private void OnScreenShotTakenDelegate(Texture2D screen)
    {
        VSSHARE.DOOpenScreenshotButton();
        // Removing itself keeps the next Share's subscription from running this handler twice.
        VSSHARE.OnScreenshotTaken -= OnScreenShotTakenDelegate;
        foreach (var obj in disabledObj)
        {
            if (obj != null)
            {
                obj.SetActive(true);
            }
        }
        foreach (var obj in enabledObj)
        {
            if (obj != null)
            {
                obj.SetActive(false);
            }
        }
    }
}
