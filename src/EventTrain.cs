/*
 * Runs a scripted train event. Activate shows the minimap and sets the semaphore to stop. It then
 * spawns the prefab at the spawner, puts it on the configured route, direction and point, and arms
 * every trigger. PathCleared destroys that train, disarms the enemy trigger, shows go and stops
 * speed recommendations. It relies on Activate having run, because it uses the stored train.
 * Deactivate only hides the semaphore.
 */
using UnityEngine;

public class EventTrain : MonoBehaviour {
    [System.Serializable]
    public class Settings
    {
        public Route prevRoute;
        public Route route;
        public Transform currentPoint;
        public bool forward;
    }
    public Settings settings;
    public GameObject minimap;
    public Transform trainSpawner;
    public float speed;
    public GameObject prefab;
    public TTrigger[] triggers;
    public TTrigger enemyTrainTrigger;
    Train train;

	void Start () {
        minimap.SetActive(false);
    }
	
	void Update () {
	
	}

    public void Activate()
    {
        Debug.Log(name + " event: Acitvated");
        minimap.SetActive(true);
        SetStopLights(false);
        GameObject trainObj = Instantiate(prefab, trainSpawner.position, trainSpawner.rotation);
        train = trainObj.GetComponent<Train>();
        train.trainController.speed = speed;
        train.trainController.follower.currentRoute = settings.route;
        train.trainController.follower.forward = settings.forward;
        train.trainController.follower.currentPoint = settings.currentPoint;
        // prevRoute is assigned only when set, so an empty setting leaves the prefab's own value.
        if (settings.prevRoute)
        {
            train.trainController.follower.prevRoute = settings.prevRoute;
        }
        TrainSpeedControlManager.Instance.StartRecomendation();
        // The enemy trigger is pointed at the spawned train's transform, so it reacts to this
        // train.
        enemyTrainTrigger.criteria = train.transform;
        foreach(TTrigger t in triggers)
        {
            t.activated = true;
        }
    }

    public void PathCleared()
    {
        Debug.Log(name + " event: Path is clear");
        Destroy(train.gameObject);
        // Only the enemy trigger is disarmed; the other triggers stay activated.
        enemyTrainTrigger.activated = false;
        SetStopLights(true);
        minimap.SetActive(false);
        TrainSpeedControlManager.Instance.StopRecomendation();
    }

    public void Deactivate()
    {
        Debug.Log(name + " event: Deacitvated");
        Semaphore.Instance.HideAll();
    }

    void SetStopLights(bool s)
    {
        if (s)
        {
            Semaphore.Instance.ShowGo();
        }
        else
        {
            Semaphore.Instance.ShowStop();
        }
    }
}
