/*
 * Handles a train arriving at and leaving a platform. The trainEnter flag lets each enter and exit
 * run once per visit. On entry it subscribes to the door events, raises station events, and after
 * a short delay marks GameController's first two trains as being here and shows the stop marker
 * for the player's direction. When the doors open, it rebuilds the navmesh, collects the wagons
 * inside the scan box, sends some riders out and some platform passengers in, and counts both on
 * the player's counter. On exit it unsubscribes, then clears the current station and returns
 * platform passengers to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Station : MonoBehaviour
{
	private const float STATION_CORUTINE_DELAY = 0.05f;

	[Header("Для автоинформатора:")]
    public int IndexStation;
    public string NameStation;

    public bool stopForward;
    public bool stopBackward;

    private bool stopped = false; //зашел ли поезд на станцию (ТОЛЬКО ДЛЯ ДВЕРЕЙ)

	public AudioSource arrived;
    public AudioSource ambience;

	public Transform stopPositionForward; // stop trigger
	public Transform stopPositionBackward;
	public Collider passangerSpawnCollder;
    public bool leftDoors;
    public bool rightDoors;
    public List<PassangerController> passangers;

    public List<Transform> exitPoint = new List<Transform>();

    public GameObject LookAtCamera;
    public GameObject stationCamera;
    public Transform TargetFor;
    public Transform TargetBack;

    private List<Train> trainVagons = new List<Train>();
    public TrainScanCollider trainScanCollider;
    public LocalNavMeshBuilder navMeshBuilder;
    public bool LastStation;
    public bool OneShotStation;

    public bool trainEnter;

    private void Start()
    {
        // Both stop markers stay hidden until EnterStation shows the one for the direction of
        // travel.
        stopPositionForward.gameObject.SetActive(false);
        stopPositionBackward.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Door listeners are added per visit in OnStationEnter. OnDisable removes them too, in
        // case the object is disabled mid-visit.
        EventAgregator.AddListener("TrainStoped", DeactivateStopPoint);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("OpenDoors", InvokeTrainOpenDoors);
        EventAgregator.RemoveListener("CloseDoors", TrainCloseDoors);
        EventAgregator.RemoveListener("TrainStoped", DeactivateStopPoint);
    }

    private void DeactivateStopPoint()
    {
        stopPositionForward.gameObject.SetActive(false);
        stopPositionBackward.gameObject.SetActive(false);
    }


    public void SpawnPassangers()
    {
        // A count of zero or less leaves the previous passangers list untouched.
        int newPassCount = PassangersManager.Instance.GetPassangerDencity();

        if (newPassCount > 0)
        {
            passangers = new List<PassangerController>();
            for (int i = 0; i < newPassCount; i++)
            {
                Vector3 pos = Utils.GetRandomPositionInsideCollider(passangerSpawnCollder);
                PassangerController p = PassangersManager.Instance.GetNewPassanger(pos, Quaternion.identity);
                p.station = this;
                passangers.Add(p);
            }

            foreach (PassangerController p in passangers)
            {
                // Passengers are parented to the station once all have been created.
                p.transform.parent = transform;
            }
        }
    }

    private void KillAllPassangers()
    {
        for (int i = 0; i < passangers.Count; i++)
        {
            // canGoToTrain is set back to true on each passenger before it is returned to the
            // manager.
            passangers[i].canGoToTrain = true;
            if (passangers[i].state == PassangerController.PState.goExit)
            {
            }
            PassangersManager.Instance.ReturnPassanger(passangers[i]);
        }

        // Clearing the list makes HasAnyPassangersToGoToTrain return false until the next spawn.
        passangers.Clear();
    }

    private void CheckTryEndRoute()
    {
        // tryEndRoute is only ever set here, never cleared, when this station is a stop for the
        // current direction.
        if (stopForward && GameController.Instance.forwardDirection)
            TrainUserControls.tryEndRoute = true;

        if (stopBackward && !GameController.Instance.forwardDirection)
            TrainUserControls.tryEndRoute = true;
    }

    public void OnStationEnter(Train t)
	{
        // The guard ignores repeated entry calls until OnStationExit clears it.
        if (!trainEnter)
        {
            trainEnter = true;
            CheckTryEndRoute();
            ambience.gameObject.SetActive(true);

            if(!LastStation)
            {
                // A one-shot station sets LastStation on its first entry, so DoubleCam fires only
                // once.
                if (OneShotStation)
                    LastStation = true;
                EventAgregator.Invoke("DoubleCam");
            }

            // These are removed again in OnStationExit, so the door events reach only the station
            // the train is in.
            EventAgregator.AddListener("OpenDoors", InvokeTrainOpenDoors);
            EventAgregator.AddListener("CloseDoors", TrainCloseDoors);

            EventAgregator.Invoke("EnterStation");

            TrainSpeedControlManager.Instance.ticketForOut = true;

            // The arrival sound and coroutine are skipped when the train already has this station
            // as its current one.
            if (t.currentStation != this)
            {
                if(UserSettings.SoundVolume > 0.1f)
                {
                    arrived.enabled = true;
                    arrived.volume = UserSettings.SoundVolume;
                    arrived.Play();
                }
                UIDoorsButton.lockedDoors = false;

                // String-based StopCoroutine stops only coroutines started by name, as both are
                // here. Stopping LeaveStation keeps a pending exit from clearing currentStation
                // after this entry.
                StopCoroutine("LeaveStation");
                StopCoroutine("EnterStation");

                StartCoroutine("EnterStation", t);

                HelpSpeedUI.Instance.visibleHelp = false;
                TrainUserControls.evtCam.Invoke(false);

                if (VRTrainHelper.Instance != null)
                {
                    VRTrainHelper.Instance.ComingInStation();
                }
            }
        }
    }
    #region doorsopen
    private void InvokeTrainOpenDoors()
    {
        // The navmesh update at 1 s runs before the passenger logic at 2 s.
        Invoke("TrainOpenDoors", 2f);
        Invoke("NavMeshInvokeKostil", 1f);
    }

    private void NavMeshInvokeKostil()
    {
        navMeshBuilder.UpdateNavMesh(true);
    }

    private void TrainOpenDoors()
    {
        //Ачивки
        if (!PlayerPrefsHelper.GetBool("young_explorerAchivStation" +
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex +
            IndexStation, false))
        {
            // The key joins the scene build index and IndexStation as text, so scene 2, station 5
            // gives "…25". Each station then unlocks the achievements once.
            PlayerPrefsHelper.SetBool("young_explorerAchivStation" +
            UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex +
            IndexStation, true);

            SteamStatsAndAchievements.SetAchiv(AchivData.young_explorer);
            SteamStatsAndAchievements.SetAchiv(AchivData.explorer);
        }

        navMeshBuilder.UpdateNavMesh(false);


        // ScanTrain returns each Train once for the colliders inside the station's scan box.
        foreach (Train t  in trainScanCollider.ScanTrain())
        {
            trainVagons.Add(t);
        }

        // меняем камеру у каждого вагона
        foreach (Train t in trainVagons)
        {
            ChangeCameraManager cm = t.GetComponent<ChangeCameraManager>();

            if (cm)
            {
                Debug.Log("ChangeCam");
                cm.SetStationCamera(stationCamera);
            }              
        }

        // пассажиры выходят
        CalculatePassangersController calculatePassangersController = Train.player.GetComponent<CalculatePassangersController>();


        foreach (Train t in trainVagons)
        {
            // Riders are iterated from a copy, because removing from passangersInTrain while
            // enumerating it would throw.
            List<PassangerController> passangers = new List<PassangerController>();

            foreach (PassangerController p in t.passangersInTrain)
            {
                passangers.Add(p);
            }


            foreach(PassangerController p in passangers)
            {
                // Random.Range with ints returns 0 to 99, so a chance of 30 sends about 30% of
                // riders out.
                int randomValue = PassangersManager.Instance.GetExitTrainChance();

                if (Random.Range(0, 100) < randomValue)
                {
                    if (calculatePassangersController)
                    {
                        calculatePassangersController.needExitPassCount++;
                    }

                    p.GoAway(this);
                    t.passangersInTrain.Remove(p);
                }
            }
        }

        // входит пассажиров
        int randomTrainValue = PassangersManager.Instance.GetGoingTrainChance();

        // Only passengers still walking on the platform are sent to board, each by the boarding
        // chance, and each one sent is counted for the player's passenger tally.
        foreach (PassangerController p in passangers)
        {
            if (p.state == PassangerController.PState.outside && Random.Range(0, 100) < randomTrainValue)
            {
                if (calculatePassangersController)
                {
                    calculatePassangersController.needEnterPassCount++;
                }

                p.GoInside(trainVagons);
            }
        }


    }

    private void TrainCloseDoors()
    {
        // The navmesh update waits 2 s after the close request.
        Invoke("InvokeCloseDoors", 2f);
    }

    private void InvokeCloseDoors()
    {
        navMeshBuilder.UpdateNavMesh(false);
    }
    #endregion

    public void OnStationExit(Train t)
	{
        // An exit with no matching entry does nothing.
        if(trainEnter)
        {
            ambience.gameObject.SetActive(false);
            trainEnter = false;

            EventAgregator.Invoke("StandartCam");
            TrainSpeedControlManager.Instance.TicketForOutStation();
            TrainSpeedControlManager.Instance.ticketForOut = false;

            EventAgregator.Invoke("ExitStation");
            EventAgregator.RemoveListener("OpenDoors", InvokeTrainOpenDoors);
            EventAgregator.RemoveListener("CloseDoors", TrainCloseDoors);

            // The leave work runs only for the train whose current station is this one.
            if (t.currentStation == this)
            {
                    arrived.enabled = false;

                HelpSpeedUI.Instance.visibleHelp = true;
                TrainUserControls.evtCam.Invoke(true);
                StopCoroutine("EnterStation");
                StopCoroutine("LeaveStation");
                StartCoroutine("LeaveStation", t);
                if (VRTrainHelper.Instance != null)
                {
                    VRTrainHelper.Instance.OnTunnel();
                }
            }
        }        
	}

    IEnumerator LeaveStation(Train t)
    {
        yield return new WaitForSeconds(STATION_CORUTINE_DELAY);
        t.currentStation = null;

        if(Train.player == t)
		{
            TrainSpeedControlManager.Instance.StopRecomendation();
            stopPositionForward.gameObject.SetActive(false);
            stopPositionBackward.gameObject.SetActive(false);
        }

        // Every passenger in the platform list is returned, whatever its state.
        KillAllPassangers();
    }

	IEnumerator EnterStation(Train t)
	{
        yield return new WaitForSeconds(STATION_CORUTINE_DELAY);

        // GameController.trains must hold at least two entries; both get this station, not just t.
        GameController.Instance.trains[0].currentStation = this;
        GameController.Instance.trains[1].currentStation = this;

        if (Train.player == t)
		{
			// The follower's direction picks which stop marker guides the speed recommendation.
			if (t.trainController.follower.forward)
			{
                stopPositionForward.gameObject.SetActive(true);
                TrainSpeedControlManager.Instance.StartRecomendation(stopPositionForward.position);
			}
			else
			{
                stopPositionBackward.gameObject.SetActive(true);
                TrainSpeedControlManager.Instance.StartRecomendation(stopPositionBackward.position);
			}
		}
	}

    public bool HasAnyPassangersToGoToTrain()
    {
        foreach (PassangerController passanger in passangers)
        {
            // Unity's bool conversion skips destroyed passengers, so only live ones count.
            if (passanger)
            {
                return true;
            }
        }
        return false;
    }
}
