/*
 * Holds a train's shared references and runtime lists. Awake puts the player train in the static
 * player field and caches the child controllers, looking up TrainUserControls only for the player.
 * Start logs any train that is missing from GameController's list. ReverseModelVagon swaps the
 * left and right door sets.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using Syroza;

public class Train : MonoBehaviour
{
    public string NameTrain;
    public static Train player;

    public bool isPlayer;
    public bool canMove;
    public TrainSpawner nextSpawner;

    [HideInInspector]
    public TrainUserControls trainUserController;
    [HideInInspector]
    public TrainController trainController;
    [HideInInspector]
    public TrainPassangerMood mood;

    public Station currentStation;
    public Doors[] leftDoors;
    public Doors[] rightDoors;
    public Collider stayCollider;

    public List<Transform> sitPoints = new List<Transform>();
    public List<Transform> doorsPosition = new List<Transform>();


    public List<PassangerController> passangersInTrain;
    public int vagonCapacity;

    public bool UnlockReverse;

    public Transform vagonLink;
    public bool mainTrain;
    public bool ReverseVagon;

    void Awake()
    {
        if (isPlayer)
        {
            player = this;
        }
        trainController = GetComponentInChildren<TrainController>();
        mood = GetComponentInChildren<TrainPassangerMood>();
        // Only the player train looks up TrainUserControls.
        if (isPlayer) trainUserController = GetComponentInChildren<TrainUserControls>();
    }

    private void Start()
    {
        // This flag is set when the train is found in GameController's list; the log fires for
        // trains that are not in that list.
        bool spawned = false;
        foreach (var item in GameController.Instance.trains)
        {
            if (item == this) spawned = true;
        }
        if (!spawned) Debug.Log("Unspawned train spoted: " + name);
    }

    public void ReverseModelVagon()
    {
        Doors tmpDoors;
        // The loop runs over leftDoors, so rightDoors must be at least as long. A second call
        // swaps the sides back, while ReverseVagon stays true.
        for (int i = 0; i < leftDoors.Length; i++)
        {
            tmpDoors = leftDoors[i];
            leftDoors[i] = rightDoors[i];
            rightDoors[i] = tmpDoors;

        }
        ReverseVagon = true;
        EventAgregator.Invoke("ReverseVagon");
    }
}
