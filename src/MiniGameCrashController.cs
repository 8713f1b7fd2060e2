/*
 * Runs a timed crash mini game. A "MiniGameCrash" event starts a one-second countdown coroutine
 * that reports the seconds left through onChange, and reaching zero ends in a loss. While the game
 * runs, an "EnterDepo" event ends it as a win and "OpenDoors" is passed on as "PassangersPanic".
 * The static isPlaing flag is shared by every instance and blocks a second start. Win and Loose
 * both stop the coroutines, clear the flag and drop the two per-game listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MiniGameCrashController : MonoBehaviour
{
    public MiniGameCrashView view;

    /// <summary>
    /// The callbacks default to empty lambdas, so they can be invoked without null checks even when
    /// nobody has subscribed.
    /// </summary>
    public Action onStart = () => { };
    public Action onWin = () => { };
    public Action onLoose = () => { };
    public Action<List<object>> onChange = (List<object> obj) => { };

    [SerializeField]
    private int duration = 180; //  время через которое прерываться мини игра

    /// <summary>
    /// Static, so one flag covers every instance of this controller.
    /// </summary>
    public static bool isPlaing = false;   //  идет ли мини игра

    void OnEnable()
    {
        // The routine is passed the duration field, so it resumes from the seconds already left
        // rather than from the configured length.
        if (isPlaing)
            StartCoroutine(MiniGameRoutine(duration));

        EventAgregator.AddListener("MiniGameCrash", StartMiniGame);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("MiniGameCrash", StartMiniGame);
        EventAgregator.RemoveListener("OpenDoors", PassangersPanic);
        EventAgregator.RemoveListener("EnterDepo", Win);
        // Clearing the flag here lets a later "MiniGameCrash" event start a fresh game once the
        // object is enabled again.
        isPlaing = false;
    }

    private void StartMiniGame()
    {
        if (isPlaing == false)
        {

            EventAgregator.AddListener("OpenDoors", PassangersPanic);
            EventAgregator.AddListener("EnterDepo", Win);

            view.Activate(this);
            StartCoroutine(MiniGameRoutine(duration));
            onStart();
            isPlaing = true;
        }
    }

    /// <summary>
    /// This overload subscribes to neither "OpenDoors" nor "EnterDepo", so a game started here ends
    /// only by timeout or by a direct call to Win.
    /// </summary>
    public void StartMiniGame(int duration)
    {
        if (isPlaing == false)
        {
            this.duration = duration;

            view.Activate(this);
            StartCoroutine(MiniGameRoutine(duration));
            onStart();
            isPlaing = true;

        }
    }

    /// <summary>
    /// Example: with duration 3 it reports 3, 2 and 1 one second apart, reaches 0 after the third
    /// wait and calls Loose about three seconds after the start.
    /// </summary>
    IEnumerator MiniGameRoutine(int duration)
    {
        this.duration = duration;
        while (this.duration > 0)
        {
            // A new list is built on each tick, and the remaining seconds are its only element.
            List<object> changes = new List<object>();
            changes.Add(this.duration);
            onChange(changes);

            yield return new WaitForSeconds(1);

            this.duration--;
        }
        Loose();
    }

    public void Win()
    {
        // Stopping the countdown first keeps Loose from firing after a win; this stops every
        // coroutine on this behaviour, not only the timer.
        StopAllCoroutines();
        onWin();
        isPlaing = false;
        SteamStatsAndAchievements.SetAchiv(AchivData.savior);
        EventAgregator.RemoveListener("OpenDoors", PassangersPanic);
        EventAgregator.RemoveListener("EnterDepo", Win);
    }

    private void Loose()
    {
        StopAllCoroutines();
        onLoose();
        FailContainer.Instance.ActivateAfterCrash(null);
        isPlaing = false;
        EventAgregator.RemoveListener("OpenDoors", PassangersPanic);
        EventAgregator.RemoveListener("EnterDepo", Win);
    }

    void PassangersPanic()
    {
        Debug.LogError("PassangersPanic");
        EventAgregator.Invoke("PassangersPanic");
    }
}
