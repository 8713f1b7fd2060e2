/*
 * Builds a shareable copy of the trips graph and drives the screenshot share flow. SetData copies
 * each date, bar value and label from the input graph to the repost graph. It then adds the trips
 * total and the chosen character image, and takes a screenshot one second later. When SetBtn(true)
 * has subscribed the handler, the finished screenshot opens the share button.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RepostManager : MonoBehaviour {
    public Text[] InputDates, RepostDates;
    public Slider[] InputTrips, RepostTrips;
    public Text InputMax, RepostMax;
    public Text[] InputHandleData, RepostHandleData;

    public GameObject[] Pers_Images;
    public Text TotalTrips;
    
    public GameObject RepostBtn;

    public static RepostManager Instance;

    void Start()
    {
        Instance = this;
    }

    public void SetData() {
        // The loop runs over InputDates, so each repost array and input array needs at least as
        // many entries.
        for (int i = 0; i < InputDates.Length; i++)
        {            
            RepostDates[i].text = InputDates[i].text;
            RepostTrips[i].value = InputTrips[i].value;
            RepostHandleData[i].text = InputHandleData[i].text;
        }
        RepostMax.text = InputMax.text;
        string v = Localizator.GetString("ShareTrips");
        // A missing localized string is left null and then shows as an empty prefix.
        if (v != null)
            v = v.ToUpper();
        TotalTrips.text = "" + v + " : <color=#ffa500ff>" + Stats.Trips + "</color>";

        foreach (var item in Pers_Images)
        {
            item.SetActive(false);
        }
        // The saved persImage index, default 0, picks the single image left active.
        Pers_Images[PlayerPrefsHelper.GetInt("persImage", 0)].SetActive(true);
        Invoke("Open", 1);
    }

    void OnScreenShotTakenDelegate(Texture2D screen) {                
        AppAdvisory.SharingSystem.VSSHARE.DOOpenScreenshotButton();

    }

    void Open() {
        AppAdvisory.SharingSystem.VSSHARE.DOTakeScreenShot();
    }

    /// <summary>
    /// Subscribes or unsubscribes the screenshot callback along with showing the button; the
    /// handler is held at most once however often it is called with true.
    /// </summary>
    public void SetBtn(bool res) {
        AppAdvisory.SharingSystem.VSSHARE.OnScreenshotTaken -= OnScreenShotTakenDelegate;
        if (res)
            AppAdvisory.SharingSystem.VSSHARE.OnScreenshotTaken += OnScreenShotTakenDelegate;
        RepostBtn.SetActive(res);
    }

    public void SetButton()
    {
        RepostBtn.SetActive(true);
        Debug.Log("SetButton");
    }
}
