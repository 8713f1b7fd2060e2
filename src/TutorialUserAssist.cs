/*
 * Schedules the in-game hint tutorials. On Start it launches coroutines that poll once a second
 * and count how many seconds in a row a situation has held: standing still, doors ready to open,
 * doors held at a station, or running too fast. When a count reaches its threshold, the coroutine
 * passes the matching tutorial to Activator. Entering a station starts the stop-in-station
 * tutorial through the "EnterStation" event, and a "Tutorialassist" event turns the system on or
 * off. Activator tracks the running tutorial in curentTutor and deactivates it before switching to
 * another.
 */
using System.Collections;
using UnityEngine;

public class TutorialUserAssist : MonoBehaviour
{
    /// <summary>
    /// Set in Start; tutorials read hudPrefab through it when they spawn their hint.
    /// </summary>
    public static TutorialUserAssist Instance;

    public GameObject hudPrefab;

    public SpeedTwoHandleTutorial speedTwoHandleTutorial;
    public SpeedOneHandleTutorial speedOneHandleTutorial;

    public StopInStationTwoHandleTutorial stopInStationTwoHandleTutorial;
    public StopInStationOneHandleTutorial stopInStationOneHandleTutorial;

    public OpenDoorsTutorial openDoorsTutorial;
    public CloseDoorsTutorial closeDoorsTutorial;

    public OverSpeedOneHandleTutorial overSpeedOneHandleTutorial;
    public OverSpeedTwoHandleTutorial overSpeedTwoHandleTutorial;

    public baseTutorialAssist curentTutor;
    /// <summary>
    /// The number of one-second ticks in a row a condition must hold before its tutorial is
    /// requested.
    /// </summary>
    public int timeBeforTutor = 5;

    public bool useTutorial = true;

    private void OnEnable()
    {
        EventAgregator.AddListener("EnterStation", StopInStationTutorialActivator);
        EventAgregator.AddListener("Tutorialassist", SetTutorialEnabled);
    }

     private void OnDisable()
    {
        EventAgregator.RemoveListener("EnterStation", StopInStationTutorialActivator);
        EventAgregator.RemoveListener("Tutorialassist", SetTutorialEnabled);
    }

    void Start ()
    {
        // Stores true for the "Tutorialassist" preference only when no value exists, so a saved
        // choice is kept.
        if(!PlayerPrefsHelper.HasKey("Tutorialassist"))
        {
            PlayerPrefsHelper.SetBool("Tutorialassist", true);
        }

        Instance = this;

        // The control type picks the speed tutorial: "StandartSpeed" gets the two-handle version,
        // and any other type gets the one-handle version.
        if(Stats.GetTypeSpeed() == "StandartSpeed")
        {
            StartCoroutine(SpeedTwoHandleTutorial());
        }
        else
        {
            StartCoroutine(SpeedOneHandleTutorial());
        }


        StartCoroutine(OpenDoorsTutorial());
        StartCoroutine(CloseDoorsTutorial());
        StartCoroutine(OverSpeedTutorial());
    }

    void SetTutorialEnabled(object enable)
    {
        // The event payload must be a bool, or the cast throws. Turning the system off also
        // deactivates the tutorial that is running.
        useTutorial =(bool)enable;

        if (!useTutorial && curentTutor)
        {
            curentTutor.Deactivate();
        }
    }

    IEnumerator OpenDoorsTutorial()
    {
        int t = 0;

        while(true)
        {
            // Adds one per tick while the doors are enabled and not locked, and resets to 0
            // otherwise. With timeBeforTutor 5 the hint fires on the fifth tick in a row. Each
            // later tick calls Activator again, which restarts the tutorial once it has finished.
            if(UIDoorsButton.enableDoors && !UIDoorsButton.lockedDoors)
            {
                t++;
            }
            else
            {
                t = 0;
            }

            if(t>= timeBeforTutor)
            {
                Activator(openDoorsTutorial);
            }

            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator CloseDoorsTutorial()
    {
        int t = 0;

        while(true)
        {
            if(AutopilotV1.Instance.publicState == AutopilotV1.State.onStationStay)
            {
                t++;
            }
            else
            {
                t = 0;
            }

            // The threshold adds the autopilot's stationTime, so the close-doors hint waits past
            // the normal stop. For example, stationTime 10 with timeBeforTutor 5 needs 15 ticks.
            if(t >= AutopilotV1.Instance.stationTime + timeBeforTutor)
            {
                Activator(closeDoorsTutorial);
            }

            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator OverSpeedTutorial()
    {
        int t = 0;

        while(true)
        {
            // Counts seconds above the recommended speed, only while the autopilot is off.
            if(Train.player.trainController.speed > TrainSpeedControlManager.Instance.speedRecomendation
                && !AutopilotV1.Instance.enable)
            {
                t++;                
            }
            else
            {
                t = 0;
            }

            if(t >= timeBeforTutor)
            {
                // Uses the two-handle version when that field is assigned, and the one-handle
                // version otherwise.
                if (overSpeedTwoHandleTutorial)
                {
                    Activator(overSpeedTwoHandleTutorial);
                }
                else
                {
                    Activator(overSpeedOneHandleTutorial);
                }
            }

            yield return new WaitForSeconds(1);
        }
    }

    void SubscribeMissStation()
    {
        EventAgregator.AddListener("EnterStation", StopInStationTutorialActivator);
    }

    void StopInStationTutorialActivator()
    {
        // Runs on each "EnterStation" event and starts a stop tutorial only if the train enters
        // faster than recomendationSpeed.
        if (Train.player.trainController.speed > TrainSpeedControlManager.Instance.recomendationSpeed)
        {
            if (stopInStationTwoHandleTutorial)
            {
                Activator(stopInStationTwoHandleTutorial);
            }
            else
            {
                Activator(stopInStationOneHandleTutorial);
            }
        }
    }

    IEnumerator SpeedTwoHandleTutorial()
    {
        int t = 0;

        while (true)
        {
            // Counts seconds standing still outside station entry and station stay, so normal
            // stops at stations never trigger the start hint.
            if (Train.player.trainController.speed == 0 && AutopilotV1.Instance.publicState!= AutopilotV1.State.onStationEnter && AutopilotV1.Instance.publicState!=AutopilotV1.State.onStationStay)
            {
                t++;
            }
            else
            {
                t = 0;
            }

            if (t >= timeBeforTutor)
            {
                Activator(speedTwoHandleTutorial);
            }

            yield return new WaitForSeconds(1);
        }
    }

    IEnumerator SpeedOneHandleTutorial()
    {
        int t = 0;

        while (true)
        {
            // Same count as the two-handle version, for the one-handle speed tutorial picked in
            // Start.
            if (Train.player.trainController.speed == 0 && AutopilotV1.Instance.publicState != AutopilotV1.State.onStationEnter && AutopilotV1.Instance.publicState != AutopilotV1.State.onStationStay)
            {
                t++;
            }
            else
            {
                t = 0;
            }

            if (t >= timeBeforTutor)
            {
                Activator(speedOneHandleTutorial);
            }

            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Does nothing while useTutorial is off. For the same tutor, it restarts the tutorial only
    /// once it has finished. For a different tutor, it deactivates the running one, switches
    /// curentTutor and activates the new one.
    /// </summary>
    void Activator (baseTutorialAssist tutor)
    {
        if(useTutorial)
        {
            if(tutor == curentTutor && !curentTutor.isActive)
            {
                curentTutor.Activate();
            }
            else if(tutor != curentTutor)
            {
                // The Unity object check skips deactivation when no tutorial has run yet.
                if(curentTutor && curentTutor.isActive)
                {
                    curentTutor.Deactivate();
                }

                curentTutor = tutor;
                curentTutor.Activate();
            }
        }        
    }
}                 
