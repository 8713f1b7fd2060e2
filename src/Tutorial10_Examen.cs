/*
 * Runs the exam step: it waits for the train to enter a station, then pauses the game behind an
 * intro panel and listens for the stop mini-game's result. A good or normal stop shows the win
 * panel, whose button ends the step and enables EndGameObject. A bad or very bad stop, or leaving
 * the station, fades in a black screen, shows the loss panel and half a second later respawns the
 * train and rearms the station listener, so each new station entry starts a fresh attempt.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial10_Examen : baseTutorial
{

    public GameObject tutorUI;
    public GameObject winUI;
    public GameObject looseUI;

    public TrainSpawner respawnFail;
    public GameObject EndGameObject;
    public Station station;

    public Image restartBlackScreen;
    #region work funcs
    /// <summary>
    /// Unsubscribes here because these listeners are added only in Podpiski; the restart calls it
    /// too, so each attempt has them once.
    /// </summary>
    private void OnDisable()
    {
        EventAgregator.RemoveListener("MiniGameStop_Good", Win);
        EventAgregator.RemoveListener("MiniGameStop_Normal", Win);
        EventAgregator.RemoveListener("MiniGameStop_Bad", Restart);
        EventAgregator.RemoveListener("MiniGameStop_VeryBad", Restart);
        EventAgregator.RemoveListener("ExitStation", Restart);
    }

    public override void Activate()
    {
        // Only the next station entry is awaited; Podpiski removes this listener itself, so its
        // setup runs once per attempt.
        EventAgregator.AddListener("EnterStation", Podpiski);
    }

    private void Podpiski()
    {
        EventAgregator.RemoveListener("EnterStation", Podpiski);
        EventAgregator.AddListener("MiniGameStop_Good", Win);
        EventAgregator.AddListener("MiniGameStop_Normal", Win);
        EventAgregator.AddListener("MiniGameStop_Bad", Restart);
        EventAgregator.AddListener("MiniGameStop_VeryBad", Restart);
        EventAgregator.AddListener("ExitStation", Restart);

        tutorUI.SetActive(true);
        tutorUI.GetComponent<Button>().onClick.AddListener(AfterTutor);
        
        // The game stays paused until the intro button calls AfterTutor; StopMiniGame still runs
        // because it yields per frame and does not wait on scaled time.
        Time.timeScale = 0;
        // Started by name so that Restart can stop it by the same name.
        StartCoroutine("StopMiniGame");
    }

    private void AfterTutor()
    {
        tutorUI.SetActive(false);
        Time.timeScale = 1;
        tutorUI.GetComponent<Button>().onClick.RemoveListener(AfterTutor);
    }

    private void Win()
    {
        winUI.SetActive(true);
        winUI.GetComponent<Button>().onClick.AddListener(Deactivate);
    }

    public override void Deactivate()
    {
        winUI.SetActive(false);
        EndGameObject.SetActive(true);
        base.Deactivate();
    }

    public void Restart()
    {
        restartBlackScreen.GetComponent<TweenAlphaCanvas>().ResetToBeginning();
        restartBlackScreen.GetComponent<TweenAlphaCanvas>().PlayForward();
        looseUI.SetActive(true);
        looseUI.GetComponent<Button>().onClick.AddListener(AfterLoose);
        StartCoroutine(RestartCostil());

        // Stopping the wait means the failed attempt no longer calls StopMiniGame when the train
        // later halts.
        StopCoroutine("StopMiniGame");
    }

    private void AfterLoose()
    {
        restartBlackScreen.GetComponent<TweenAlphaCanvas>().PlayReverse();
        looseUI.SetActive(false);
        looseUI.GetComponent<Button>().onClick.RemoveListener(AfterLoose);
    }

    IEnumerator RestartCostil()
    {
        // A real-time wait, so it passes even while the game is paused.
        yield return new WaitForSecondsRealtime(0.5f);
        Train.player.trainController.speed = 0;
        Train.player.GetComponent<RouteFollower>().enabled = false;
        respawnFail.RespawnTrain();
        Train.player.GetComponent<RouteFollower>().enabled = true;
        // Leaves the station as the train leaving it would (doors shut off, no missed-station
        // ticket), drops this attempt's listeners and subscribes again so the next station entry
        // starts a new attempt as the first one did.
        OnDisable();
        TrainSpeedControlManager.Instance.ticketForOut = false;
        station.OnStationExit(Train.player);
        UIDoorsButton.enableDoors = false;
        EventAgregator.AddListener("EnterStation", Podpiski);
    }

    /// <summary>
    /// Checks every frame until the player train's speed is no longer positive, then ends the
    /// mini-game.
    /// </summary>
    IEnumerator StopMiniGame()
    {
        while (Train.player.trainController.speed > 0)
        {
            yield return null;
        }
        StationStopTrain_MiniGame.Instance.StopMiniGame();
    }

    /// <summary>
    /// Steps the black screen's alpha by 0.01 every 0.01 s of real time until it reaches 1 or 0, so
    /// a full fade takes about 100 steps, a second or more.
    /// </summary>
    IEnumerator RestartBlackScreenActivate(bool activate)
    {
        if (activate)
        {
            while (restartBlackScreen.color.a < 1)
            {
                
                restartBlackScreen.color = new Color(restartBlackScreen.color.r, restartBlackScreen.color.g, restartBlackScreen.color.b, restartBlackScreen.color.a + .01f);
                yield return new WaitForSecondsRealtime(0.01f);
            }
            StopCoroutine(RestartBlackScreenActivate(true));
        }
        else
        {
            while (restartBlackScreen.color.a > 0)
            {
                restartBlackScreen.color = new Color(restartBlackScreen.color.r, restartBlackScreen.color.g, restartBlackScreen.color.b, restartBlackScreen.color.a - .01f);
                yield return new WaitForSecondsRealtime(0.01f);
            }
            StopCoroutine(RestartBlackScreenActivate(false));
        }
        
        
    }

#endregion
}
