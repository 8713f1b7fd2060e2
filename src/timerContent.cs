/*
 * Runs a persisted cooldown of secondsLeft seconds. Set writes the current local time into six
 * PlayerPrefs keys and raises the timerReward flag. timerActivate, or Start when the flag is
 * already raised, reads that time back, swaps the button for the timer and polls checkTime once a
 * second. When the time runs out, the button returns, polling stops and the flag is cleared.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class timerContent : MonoBehaviour
{
	public static timerContent Instance = null;

	public GameObject ActiveButton;

	public GameObject TimerObj;

	public Text textTimer;

	public int secondsLeft = 3600;

	private int hour;

	private int minutes;

	private int seconds;

	private DateTime dt;

	private DateTime dt2;

	public static bool enabledTimer;

	private void Start()
	{
		Instance = this;
		if (PlayerPrefs.GetInt("timerReward", 0) == 1)
		{
			ActiveButton.SetActive(false);
			TimerObj.SetActive(true);
			dt = new DateTime(PlayerPrefs.GetInt("yrR"), PlayerPrefs.GetInt("mhR"), PlayerPrefs.GetInt("dyR"), PlayerPrefs.GetInt("hrR"), PlayerPrefs.GetInt("meR"), PlayerPrefs.GetInt("sdR"));
			dt2 = DateTime.Now;
			hour = (int)(dt2 - dt).TotalHours;
			minutes = (int)((dt2 - dt).TotalMinutes - (60 * hour));
			seconds = (int)((dt2 - dt).TotalSeconds - (60 * minutes));
			InvokeRepeating("checkTime", 0f, 1f);
		}
	}

	private void checkTime()
	{
		dt2 = DateTime.Now;
		hour = (int)(dt2 - dt).TotalHours;
		minutes = (int)((dt2 - dt).TotalMinutes - (60 * hour));
		seconds = (int)((dt2 - dt).TotalSeconds - (60 * hour * 60) - (minutes * 60));
		// The remaining time counts from the stored start, so it carries over across restarts. For
		// example, 1000 s elapsed out of 3600 leaves 2600, shown as 00:43:20.
		int remaining = secondsLeft - (int)(dt2 - dt).TotalSeconds;
		if (remaining > 0)
		{
			int remainingHours = remaining / 3600;
			int remainingMinutes = remaining % 3600 / 60;
			int remainingSeconds = remaining - remainingHours * 3600 - remainingMinutes * 60;
			textTimer.enabled = true;
			textTimer.text = remainingHours.ToString("00") + ":" + remainingMinutes.ToString("00") + ":" + remainingSeconds.ToString("00");
		}
		else
		{
			textTimer.enabled = false;
			ActiveButton.SetActive(true);
			TimerObj.SetActive(false);
			// CancelInvoke stops every pending Invoke on this component, not only checkTime.
			CancelInvoke();
			PlayerPrefs.SetInt("timerReward", 0);
			PlayerPrefs.Save();
		}
	}

	public void Set()
	{
		PlayerPrefs.SetInt("yrR", DateTime.Now.Year);
		PlayerPrefs.SetInt("mhR", DateTime.Now.Month);
		PlayerPrefs.SetInt("dyR", DateTime.Now.Day);
		PlayerPrefs.SetInt("hrR", DateTime.Now.Hour);
		PlayerPrefs.SetInt("meR", DateTime.Now.Minute);
		PlayerPrefs.SetInt("sdR", DateTime.Now.Second);
		PlayerPrefs.SetInt("timerReward", 1);
		PlayerPrefs.Save();
	}

	public void timerActivate()
	{
		ActiveButton.SetActive(false);
		TimerObj.SetActive(true);
		// Reads the keys that Set wrote, so Set must run first. A missing key reads as 0, which
		// DateTime rejects as a year, month or day.
		dt = new DateTime(PlayerPrefs.GetInt("yrR"), PlayerPrefs.GetInt("mhR"), PlayerPrefs.GetInt("dyR"), PlayerPrefs.GetInt("hrR"), PlayerPrefs.GetInt("meR"), PlayerPrefs.GetInt("sdR"));
		dt2 = DateTime.Now;
		hour = (int)(dt2 - dt).TotalHours;
		minutes = (int)((dt2 - dt).TotalMinutes - (60 * hour));
		seconds = (int)((dt2 - dt).TotalSeconds - (60 * minutes));
		InvokeRepeating("checkTime", 0f, 1f);
	}
}
