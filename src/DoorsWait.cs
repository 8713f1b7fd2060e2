/*
 * Listens for the door events and takes mood away for three driver mistakes. Doors closed too soon
 * after opening cost mood. A timer every 3 s penalises standing still outside a station and starts
 * a 10-second stop achievement. A second timer, started when the doors open and cancelled when
 * they close, penalises idling at a station every delayStation seconds. Penalties apply only while
 * MoodManager is Activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorsWait : MonoBehaviour
{
    /// <summary>
    /// Seconds used two ways: the shortest time the doors must stay open, and the shortest gap
    /// between wrong-stop penalties.
    /// </summary>
    [Header("Сколько секунд надо ждать:")]
    public float delay;
    
    public static DoorsWait Instance;

    private float timeOpened;
    private float lastSpeechTime;
    private float lastCheckTime;


    bool EnableCheck;


	/// <summary>
	/// Gap in seconds between idle penalties while the train stands at a station.
	/// </summary>
	float delayStation=15;
    void OnEnable()
    {
        // Each door event gets two handlers here, and OnDisable removes the same four pairs so the
        // handlers do not stay registered.
        EventAgregator.AddListener("OpenDoors", OnOpenDoors);
        EventAgregator.AddListener("CloseDoors", OnCloseDoors);
        EventAgregator.AddListener("OpenDoors", StartCheckStation);
        EventAgregator.AddListener("CloseDoors", EndCheckStation);
    }

    void Start()
    {
        Instance = this;

        // The first check runs 3 s after Start and then every 3 s, until StopCheckTooSlow cancels
        // it.
        InvokeRepeating("CheckTooSlow", 3, 3f);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("OpenDoors", OnOpenDoors);
        EventAgregator.RemoveListener("CloseDoors", OnCloseDoors);
        EventAgregator.RemoveListener("OpenDoors", StartCheckStation);
        EventAgregator.RemoveListener("CloseDoors", EndCheckStation);
    }

    void OnOpenDoors()
    {
        timeOpened = Time.timeSinceLevelLoad;
    }

    void OnCloseDoors()
    {
        // Closing the doors within delay seconds of opening them costs 40 mood, but only while the
        // mood gauge is Activated.
        if (Time.timeSinceLevelLoad - timeOpened > delay)
        {
        }
        else
        {
            CDebug.Log("Слишком быстро закрыли двери");
            if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated)
            {
                UITickets.Instance.AlarmTicket();
                MoodManager.Instance.ChangeMood(-40);
            }
        }

    }

    public void StopCheckTooSlow()
    {
        CancelInvoke("CheckTooSlow");
    }

    void CheckTooSlow()
    {
		

	    // lastSpeechTime starts at 0, so the first penalty can come once delay seconds of level
	    // time have passed. Example: delay 10 and a penalty at 20 s means the next is possible at
	    // the first check after 30 s, if the train is still below speed 1 outside a station.
	    if (Time.timeSinceLevelLoad > (lastSpeechTime + delay) && Train.player.currentStation == null
            && Train.player.trainController.speed < 1)
        {
            // The timestamp is updated even when mood is not Activated, so the gap restarts either
            // way.
            lastSpeechTime = Time.timeSinceLevelLoad;
            if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated)
            {

                GameController.Instance.tickets++;
				FailContainer.Instance.WrongStop++;
                AnalyticsGame.TicketWrongStop();

                if (WarningWindow.Instance != null)
				{
                    WarningWindow.Instance.SetWarning(WarningType.WarningStopWrong);
                }

                UITickets.Instance.AlarmTicket();
                MoodManager.Instance.ChangeMood(-10);
            }

        }
        // This does not depend on delay; a coroutine is started on every 3-second tick while the
        // train is stopped outside a station.
        if (Train.player.currentStation == null && Train.player.trainController.speed < 1) //! достижение
        {
            StartCoroutine(AchivStopTunnel());
        }
    }

    IEnumerator AchivStopTunnel()
    {
        float timeToAchiv = 0;
        // Time is summed frame by frame. Once the train reaches speed 1 or more, the loop ends
        // with no achievement. Ten seconds of summed time sets it.
        while (Train.player.trainController.speed < 1) 
        {
            timeToAchiv += Time.deltaTime;
            if (timeToAchiv >= 10.0f)
            {
                SteamStatsAndAchievements.SetAchiv(AchivData.blackout);
                timeToAchiv = 0;
                yield break;
            }
            yield return null;
        }
        timeToAchiv = 0;

    }

    void StartCheckStation()
    {
        lastCheckTime = Time.timeSinceLevelLoad;
        // The station idle check is only started while the mood gauge is Activated, unlike
        // StartCheckFirst.
        if (MoodManager.Instance.MoodState == MoodManager.State.Activated)
            InvokeRepeating("CheckStation", 10, 1f);
    }

    public void StartCheckFirst()
    {
        lastCheckTime = Time.timeSinceLevelLoad;
        // Unlike StartCheckStation, this does not check mood first. CheckStation first runs after
        // 10 s and then every second.
        InvokeRepeating("CheckStation", 10, 1f);
    }

    void CheckStation()
    {
        // Example: doors opened at 100 s with delayStation 15. The first penalty comes on the
        // first one-second tick after 115 s while the train is at a station and below speed 1, and
        // then every 15 s after that.
        if (Time.timeSinceLevelLoad > (lastCheckTime + delayStation) && Train.player.currentStation != null
            && Train.player.trainController.speed < 1)
        {
            lastCheckTime = Time.timeSinceLevelLoad;
            if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated)
            {
       		
                MoodManager.Instance.ChangeMood(-10);
            }
        }
    }

    void EndCheckStation()
    {
        // This stops the repeating check no matter which of the two start methods began it.
        CancelInvoke("CheckStation");
    }

}
