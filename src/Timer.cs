/*
 * Counts elapsed play time in whole seconds while the game menu is in the Normal state and shows
 * it as mm:ss. Tick runs once a second while enabled, adds one second to a DateTime and reads its
 * Minute and Second, so the display wraps to 00:00 after 59:59. ResultTimeGame returns the
 * wall-clock time followed by the elapsed time, and CheckTimeFinal copies the elapsed time to the
 * result label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour {
    public static Timer Instance;
    public Text TimerWinLoose;

    public int millisecondLeft = 0;
    public int secondLeft = 0;
    public int minuteLeft = 0;

    private int millisecond = 0;
    private int second = 0;
    private int minute = 0;

    float finalSec;
    DateTime timer = new DateTime(2015, 1, 1, 0, 00, 0);
    public Text text;

    private string textGame;

    void Start()
    {
        Instance = this;
    }

    void OnEnable()
    {
        InvokeRepeating("Tick", 0, 1);
    }

    void OnDisable()
    {
        CancelInvoke("Tick");
    }

    void Tick()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
        {
            text.enabled = true;
            finalSec += Time.unscaledDeltaTime;
            timer = timer.AddSeconds(1);

            // After 75 ticks in the Normal state the timer reads 00:01:15, so minuteLeft is 1 and
            // secondLeft is 15, shown as 01:15.
            secondLeft = second + timer.Second;
            minuteLeft = minute + timer.Minute;

            text.text = "" + minuteLeft.ToString("00") + ":" + secondLeft.ToString("00");
            textGame = "" + DateTime.Now.Hour.ToString("00") + ":" + DateTime.Now.Minute.ToString("00") + ":" + DateTime.Now.Second.ToString("00") + "  " + minuteLeft.ToString("00") + ":" + secondLeft.ToString("00");
        }
    }

    public string ResultTimeGame()
    {
        // Returns null until the first tick in the Normal state.
        return textGame;
    }

    public void CheckTimeFinal()
    {
        TimerWinLoose.text = "" + minuteLeft.ToString("00") + ":" + secondLeft.ToString("00");
    }
}
