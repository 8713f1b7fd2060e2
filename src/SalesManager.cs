/*
 * Holds the end moment of the current limited event and decides whether sales are on. CheckDates
 * is true when that moment lies in the future and less than 51 whole days away. OnEnable publishes
 * this as Instance, and the static showEvent lets CurEvent appear only on the first enable.
 * GetTime formats the time left and, the first time it finds the window closed, raises
 * "StopLimited" and "UpdatePrices" and turns sales off.
 */
using UnityEngine;
using System;

public class SalesManager : MonoBehaviour
{

    [Header("Текущий ивент:")]
    public int year, month, day, hour, min, sec;

    private DateTime iMonth;

    public bool showSales;

    public static SalesManager Instance;

    public GameObject CurEvent;
    public static bool showEvent = true;

    public bool working = true;

    public string GetTime()
    {
        iMonth = new DateTime(year, month, day, hour, min, sec);

        string str;

        TimeSpan time = iMonth - Now();

        // The working flag makes this shutdown happen once; "UpdatePrices" also makes each
        // TrainLocker re-run CheckTrain.
        if (working && !CheckDates())
        {
            working = false;
            EventAgregator.Invoke("StopLimited");
            EventAgregator.Invoke("UpdatePrices");
            showSales = false;
        }

        str = string.Empty + time.Days.ToString("00") + "d. " + time.Hours.ToString("00") + " : " + time.Minutes.ToString("00") + " : " + time.Seconds.ToString("00");

        return str;
    }

    DateTime Now()
    {
        return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
    }

    void OnEnable()
    {
        Instance = this;

        // Only the first enable can show CurEvent, and only during the sale window; every later
        // enable hides it.
        if(showEvent)
        {
            showEvent = false;
           
            if(CheckDates())
            {
                CurEvent.SetActive(true);
            }
        }
        else
        {
            CurEvent.SetActive(false);
        }

        if (CheckDates())
        {
            showSales = true;
        }
        else
        {
            showSales = false;
        }
    }

    public bool CheckDates()
    {
        iMonth = new DateTime(year, month, day, hour, min, sec);

        TimeSpan time = iMonth - Now();

        if (time.TotalSeconds < 0) return false;
        // Negative spans are already rejected above, so only the upper bound matters here.
        // Example: 50 days 23 hours away gives Days 50 and returns true, while exactly 51 days
        // away returns false.
        if (time.Days >= 0 && time.Days < 51) return true;
        return false;
    }
}
