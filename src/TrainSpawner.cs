/*
 * Places the player's train and its carriages on a route. SpawnTrain creates the main train and
 * GameController.vagonCount carriages chained by vagonLink and stores them in
 * GameController.trains. It then switches the listed scene objects on or off and calls
 * SetFirstSettings, which points every RouteFollower at the first route and point and enables this
 * spawner's triggers. RespawnTrain reuses the cars: it moves them back to spawnPoint behind a
 * temporary camera cover and pauses train lerping for one second, then repeats the setup and
 * raises RespawnTrain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrainSpawner : MonoBehaviour
{
	// reverse flag
    public static bool reverse = false;

    public bool active;
    public bool forward;
    public Transform spawnPoint;
    public Route firstRoute;
    public Transform firstPoint;
    public Train trainPrefab;
    public Train vagonPrefab;

    public Station initOnStation;

    public List<TTrigger> triggers;
    public TrainSpawner nextSpawner;

    public List<GameObject> gObjectsToActivate;
    public List<GameObject> gObjectsToDeactivate;

    public bool lerp;

    public bool StopStation;

    public GameObject ReverseCam;

	// Use this for initialization
	void Start ()
    {
        reverse = false;
        lerp = true;
    }

    void SetFirstSettings(RouteFollower[] followers)
    {
        // Every follower gets the same first point, route and direction, and each pass copies the
        // direction to GameController.
        for (var i = 0; i < followers.Length; ++i)
        {
            var follower = followers[i];
            follower.currentPoint = firstPoint;
            follower.currentRoute = firstRoute;
            follower.forward = forward;
            
            GameController.Instance.forwardDirection = forward;
            
            // pos target
            follower.target.position = follower.transform.position + follower.transform.forward;
        }
	    
	    // A station set here is entered at once, so the train begins standing at it.
	    if (initOnStation)
	    {
	        initOnStation.OnStationEnter(Train.player);
        }
	    
	    // Needs Train.player to exist, so this runs only after the cars are spawned.
	    Train.player.nextSpawner = nextSpawner; 
        Train.player.trainUserController.vertical = 0;
        // Enables only this spawner's triggers and marks each one activated.
        TTriggerManager.Instance.EnableTriggersOnly(triggers);
	    foreach (var t in triggers)
	    {
		    t.activated = true;
	    }
    }

    public void SpawnTrain()
    {
	    // This model always gets two carriages, overriding the configured count.
	    if(trainPrefab.NameTrain == "81-740")
		    GameController.Instance.vagonCount = 2;

        var mainTrain = Instantiate(trainPrefab, spawnPoint.position, spawnPoint.rotation);
        Train[] vagons = new Train[GameController.Instance.vagonCount];
	    // Carriage 0 hangs from the main train's vagonLink and each later one from the previous
	    // carriage; e.g. 3 carriages chain main, 0, 1, 2.
	    for (int i = 0; i < GameController.Instance.vagonCount; i++)
	    {
		    if (i == 0)
			    vagons[i] = Instantiate(vagonPrefab, mainTrain.vagonLink.position, mainTrain.vagonLink.rotation);
		    else
			    vagons[i] = Instantiate(vagonPrefab, vagons[i - 1].vagonLink.position, vagons[i - 1].vagonLink.rotation);

		    // версия для одного ревера
		    if (i == 1)
				if(mainTrain.UnlockReverse)
					vagons[i].ReverseModelVagon(); 
	    }
	    
		// Slot 0 holds the main train and slot i holds carriage i-1, so 3 carriages give four
		// slots.
		GameController.Instance.trains = new Train[1 + vagons.Length];
		for (int i = 0; i < GameController.Instance.trains.Length; i++)
		{
			if (i == 0)
			{
				GameController.Instance.trains[i] = mainTrain;
			}
			else
			{
				GameController.Instance.trains[i] = vagons[i - 1];
			}
		}

        if (gObjectsToActivate.Count > 0)
        {
            foreach (var gObject in gObjectsToActivate)
            {
                gObject.SetActive(true);
            }
        }
        if (gObjectsToDeactivate.Count > 0)
        {
            foreach (var gObject in gObjectsToDeactivate)
            {
                gObject.SetActive(false);
            }
        }
        // Doors are refreshed only once all cars exist.
        DoorsController.Instance.UpdateDoors();

        SetFirstSettings(GameObject.FindObjectsOfType<RouteFollower>());
        GameController.Instance.StartTrain();
    }

    void lerpEnable()
    {
        GameController.Instance.LerpTrains = true;
    }

    public void RespawnTrain()
    {
        StartCoroutine(BlackScreen());

        // Train lerping stays off while the cars jump back, and lerpEnable turns it on again after
        // one second.
        GameController.Instance.LerpTrains = false;
        Invoke("lerpEnable", 1f);

        reverse = true;
        GameController.Instance.StartTrain();

	    // Needs at least three entries in trains, and a fourth unless the main train has the name
	    // SpawnTrain limits to two carriages.
	    GameController.Instance.trains[0].transform.position = spawnPoint.position;
	    GameController.Instance.trains[0].transform.rotation = spawnPoint.rotation;
        
	    GameController.Instance.trains[1].transform.position = GameController.Instance.trains[0].vagonLink.position;
	    GameController.Instance.trains[1].transform.rotation = GameController.Instance.trains[0].vagonLink.rotation;
		
	    GameController.Instance.trains[2].transform.position = GameController.Instance.trains[1].vagonLink.position;
	    GameController.Instance.trains[2].transform.rotation = GameController.Instance.trains[1].vagonLink.rotation;

		if(GameController.Instance.trains[0].NameTrain != "81-740")
		{
	    GameController.Instance.trains[3].transform.position = GameController.Instance.trains[2].vagonLink.position;
	    GameController.Instance.trains[3].transform.rotation = GameController.Instance.trains[2].vagonLink.rotation;
		}

        var followers = GameObject.FindObjectsOfType<RouteFollower>();
        foreach (var follower in followers)
        {
            Debug.Log(follower.gameObject.name);
        }

        SetFirstSettings(GameObject.FindObjectsOfType<RouteFollower>());
        GameController.Instance.StartTrain();

        if (gObjectsToActivate.Count > 0)
        {
            foreach (var gObject in gObjectsToActivate)
            {
                gObject.SetActive(true);
            }
        }
        if (gObjectsToDeactivate.Count > 0)
        {
            foreach (var gObject in gObjectsToDeactivate)
            {
                gObject.SetActive(false);
            }
        }
        GameController.Instance.StartTrain();

        // Raised after the cars are placed; CrashTrain listens for it to hide its particles and
        // fade its sounds.
        EventAgregator.Invoke("RespawnTrain");
        GameController.Instance.EnableSpeed();
    }

    IEnumerator BlackScreen()
    {
        // With ReverseCam set, shows it and locks the cursor for two seconds; without it nothing
        // is shown.
        if (ReverseCam)
        {
            ReverseCam.SetActive(true);
            Cursor.lockState = CursorLockMode.Locked;
            yield return new WaitForSeconds(2f);
            ReverseCam.SetActive(false);
            Cursor.lockState = CursorLockMode.None;
        }
        else
            yield return new WaitForSeconds(0f);
    }
}
