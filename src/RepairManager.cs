/*
 * Runs a timed train repair keyed by NameTrain. SetRepair marks the train as repairing and saves
 * the current date and time as six PlayerPrefs integers. OpenTimer rebuilds that start time and
 * calls checkTime once a second. Each tick shows the remaining time as hh:mm:ss and eases a
 * progress bar. When secondsLeft have passed, or the player pays 15 gold, RepairDone resets the
 * train's speed and damage stats and refreshes the train selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RepairManager : MonoBehaviour
{
    public static RepairManager Instance = null;

    [Header ("Текст таймера:")] public Text textTimer;
   
    [Header("Картинка прогресса:")] public Image progress;

    [Header("Окно магазина:")] public GameObject Shop;

    [Header("Окно ремонта:")] public GameObject RepairWindow;
    private int hour;
    private int minutes;
    private int seconds;

    /// <summary>
    /// Repair length in seconds; the default of 1200 is twenty minutes.
    /// </summary>
    [Header("Сколько времени должно пройти по таймеру:")] public int secondsLeft = 1200;
    private int totalLeftSeconds;
    private DateTime dt;
    private DateTime dt2;

    public static bool enabledTimer;
    private float targetTime = 20.0f;

    public string NameTrain;
    
	void Start()
	{
	    Instance = this;
    }
	
    public void OpenTimer()
    {
        CancelInvoke("checkTime");
		
        // SetRepair must have saved these keys for this NameTrain; missing keys read as 0, and a
        // zero year or month makes the DateTime constructor throw.
        dt = new DateTime(PlayerPrefs.GetInt("yr" + NameTrain), PlayerPrefs.GetInt("mh" + NameTrain), PlayerPrefs.GetInt("dy" + NameTrain), PlayerPrefs.GetInt("hr" + NameTrain), PlayerPrefs.GetInt("me" + NameTrain), PlayerPrefs.GetInt("sd" + NameTrain));
        dt2 = DateTime.Now;
        hour = (int)(dt2 - dt).TotalHours;
        minutes = (int)(dt2 - dt).TotalMinutes - (60 * hour);
        seconds = (int)(dt2 - dt).TotalSeconds - (60 * minutes);
        InvokeRepeating("checkTime", 0.0f, 1f);
    }
	


    void checkTime()
    {
        dt2 = DateTime.Now;
        hour = (int)(dt2 - dt).TotalHours;
        minutes = (int)(dt2 - dt).TotalMinutes - (60 * hour);
        seconds = (int)((dt2 - dt).TotalSeconds - (60 * hour * 60) - (minutes * 60));
        // Example: 300 s after the start with secondsLeft 1200 leaves 900.
        totalLeftSeconds = secondsLeft - (int)(dt2 - dt).TotalSeconds;
        // Restarts the one-second progress easing on each tick so only one runs at a time.
        StopCoroutine("LerpTime");
        StartCoroutine("LerpTime");

        if (totalLeftSeconds > 0)
        {
            // Splits the remainder into fields; 900 gives 00:15:00.
            int hour = totalLeftSeconds / 3600;
            int minutes = (totalLeftSeconds % 3600) / 60;
            int seconds = totalLeftSeconds - (hour * 3600) - (minutes * 60);
            textTimer.text = hour.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        }
        else
        {
			// Cancels every pending Invoke on this component, including the repeating tick, before
			// finishing the repair.
			CancelInvoke();
			Stats.SetRepair(NameTrain, false);
            RepairDone();
        }
    }

    public void SetRepair()
    {
        Stats.SetRepair(NameTrain, true);
        Stats.SetDamaged(NameTrain, false);
        PlayerPrefs.SetInt("yr" + NameTrain, System.DateTime.Now.Year);
        PlayerPrefs.SetInt("mh" + NameTrain, System.DateTime.Now.Month);
        PlayerPrefs.SetInt("dy" + NameTrain, System.DateTime.Now.Day);
        PlayerPrefs.SetInt("hr" + NameTrain, System.DateTime.Now.Hour);
        PlayerPrefs.SetInt("me" + NameTrain, System.DateTime.Now.Minute);
        PlayerPrefs.SetInt("sd" + NameTrain, System.DateTime.Now.Second);
        PlayerPrefs.Save();
    }

    public void RepairDone()
    {
        CancelInvoke("checkTime");
        Stats.ResetMaxSpeed(NameTrain);
        Stats.ResetDamageTrain(NameTrain);
        Stats.SetRepair(NameTrain, false);
        TrainUISpawner.Instance.SelectTrain();

        ShopSubway.Instance.AnimationCoins();
        TrainUISpawner.Instance.SelectTrain();
    }


	
	public void TryPayRepair()
    {
		// Paying 15 gold finishes the repair at once; with less gold the shop window opens
		// instead.
		if (Stats.Gold >= 15)
		{
            Stats.Gold -= 15;
            SoundPlayer.Instance.Play("coins", 1);
			RepairDone();
            RepairWindow.SetActive(false);
		}
        else
        {
            Shop.SetActive(true);
        }
	}


    IEnumerator LerpTime()
    {
        float duration = 1f;
        float end = Time.unscaledTime + duration;
        while (Time.unscaledTime < end)
        {
            // Uses unscaled time, so t still climbs from 0 to 1 over one second when the time
            // scale changes.
            float t = (end - Time.unscaledTime) / duration;
            t = 1 - t;
            // Use it as a Lerp value:
            float temp = secondsLeft - totalLeftSeconds;
            // Blends from the current fill toward the elapsed fraction; e.g. 300 of 1200 seconds
            // elapsed targets 0.25.
            progress.fillAmount = Mathf.Lerp(progress.fillAmount, temp / secondsLeft, t);
            yield return null;
        }
    }
}
