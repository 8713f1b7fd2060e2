/*
 * Shows a sale banner with a discount percentage and a countdown to midnight of the configured
 * date, refreshed every second while enabled. OnEnable and CheckTime both rebuild the target from
 * year, month and day, so changed values take effect on the next tick. OnDisable cancels the
 * repeating refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SaleWindow : MonoBehaviour
{
    public int Percent;
    public Text SalePercent, TimerText;

    public int year, month, day;

    private DateTime Current;
    private DateTime iMonth;

    /// <summary>
    /// Rebuilds the local time without its fractional part, so the countdown fields come out in
    /// whole seconds.
    /// </summary>
    DateTime Now()
    {
        return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
    }

    void OnEnable()
    {
        iMonth = new DateTime(year, month, day, 0, 0, 0);

        TimeSpan time = iMonth - Now();
        // Once the target date has passed, the window hides itself.
        if (time.TotalSeconds < 0)
        {
            gameObject.SetActive(false);
        }

        SalePercent.text = string.Format(Localizator.GetString("ss_discount"), Percent);

        // Example: 1 day, 2 hours, 3 minutes and 4 seconds left shows as "01d. 02 : 03 : 04".
        TimerText.text = string.Empty + time.Days.ToString("00") + "d. " + time.Hours.ToString("00") + " : " + time.Minutes.ToString("00") + " : " + time.Seconds.ToString("00");

        InvokeRepeating("CheckTime", 1f, 1f);
    }

    void Start()
    {
        SalePercent.text = string.Format(Localizator.GetString("ss_discount"), Percent);
    }

    void CheckTime()
    {
        iMonth = new DateTime(year, month, day, 0, 0, 0);

        TimeSpan time = iMonth - Now();

        SalePercent.text = string.Format(Localizator.GetString("ss_discount"), Percent);

        TimerText.text = string.Empty + time.Days.ToString("00") + "d. " + time.Hours.ToString("00") + " : " + time.Minutes.ToString("00") + " : " + time.Seconds.ToString("00");
    }

    void OnDisable()
    {
        CancelInvoke("CheckTime");
    }
}
