using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hub of a ride: the spawned train and its cars, the direction of travel, the ride's tickets,
/// trips and passengers, whether the player may drive, and the route points the main follower
/// reacts to.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;

    public static event Action damageEvent = delegate { };
    /// <summary>
    /// Raised when a respawn turns the train onto the next spawner's route.
    /// </summary>
    public static event Action reverseEvent = delegate { };

    /// <summary>
    /// Index 0 is the head car, then the cars in order (TrainSpawner fills it).
    /// </summary>
    public Train[] trains = new Train[0];
    /// <summary>
    /// Cars behind the head car; 3 gives the four entries RespawnTrain expects.
    /// </summary>
    public int vagonCount = 3;
    public bool forwardDirection;

    public int tickets;
    public int maxTickets;
    public int tripsNow;
    public int passangersInTrain;
    public int passangersTransfered;
    public int currentpassangersTransferedToWin;

    public bool FinishStatus;
    public bool endLevel;
    public bool EndSection;
    public bool isCircleLevel;
    /// <summary>
    /// While the VR gaze drives the throttle (UISpeedLeveler.VRSpeedMode), a notch train follows
    /// it in every notch, as in X1 and X2.
    /// </summary>
    public bool lerpWork { get { return UISpeedLeveler.VRSpeedMode; } }
    public bool LerpTrains = true;
    /// <summary>
    /// While false, UISpeedLeveler holds the throttle at zero and stops the player's train.
    /// </summary>
    public bool moveTrain;
    public bool activateHelp = true;
    public bool speedHelp = true;

    public GameObject Handle;

    [Header("Route points for the main RouteFollower:")]
    public List<Transform> stationsPoint = new List<Transform>();
    public List<Transform> openDoor = new List<Transform>();
    public List<Transform> depoPoint = new List<Transform>();

    /// <summary>
    /// Same threshold as TrainController's TrainStoped event.
    /// </summary>
    public bool IsTrainStopped
    {
        get { return Train.player.trainController.speed < 0.01f; }
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Lets every car move; after a respawn (TrainSpawner.reverse) the followers restart their
    /// point count first.
    /// </summary>
    public void StartTrain()
    {
        if (TrainSpawner.reverse)
            reverseEvent();
        foreach (Train t in trains)
            t.canMove = true;
    }

    public void EnableSpeed()
    {
        moveTrain = true;
        Train.player.canMove = true;
    }

    public void EnableHandle()
    {
        Handle.SetActive(true);
    }

    public void BlocTrainMove()
    {
        moveTrain = false;
    }

    /// <summary>
    /// End of the line: the train is held and the continue-or-finish window opens.
    /// </summary>
    public void StopTrainChoose()
    {
        BlocTrainMove();
        UICoinCounter.Instance.OpenChoose();
    }

    public void ResumeGame()
    {
        NGameMenu.Instance.OnPlayBackButton_Click();
    }

    /// <summary>
    /// A finished ride counts one trip and adds its transferred passengers and tickets to the
    /// player's totals; the only place these totals grow.
    /// </summary>
    public void FinishGame()
    {
        tripsNow++;
        Stats.Trips++;
        Stats.Passangers += passangersTransfered;
        Stats.Tickets += tickets;
        EventAgregator.Invoke("MoreTrips");
        if (DataGraphManager.Instance != null)
            DataGraphManager.Instance.SaveGameData();
    }
}
