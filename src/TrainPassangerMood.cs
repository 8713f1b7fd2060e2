using UnityEngine;

/// <summary>
/// Passengers of the player's train: while CheckBrake is on (BrakeTrain sets it), a speed drop
/// sharper than nervousDrop per second makes them nervous: a NervousSpeed warning and less mood.
/// </summary>
public class TrainPassangerMood : MonoBehaviour
{
    public static TrainPassangerMood Instance;

    public bool CheckBrake;
    public float nervousDrop = 20f;

    Train train;
    float lastSpeed;

    void Awake()
    {
        train = GetComponentInParent<Train>();
        if (train.isPlayer)
            Instance = this;
    }

    void FixedUpdate()
    {
        float speed = train.trainController.speed;
        if (CheckBrake && (lastSpeed - speed) / Time.deltaTime > nervousDrop)
        {
            CheckBrake = false;
            if (WarningWindow.Instance != null)
                WarningWindow.Instance.SetWarning(3);
            if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated)
                MoodManager.Instance.ChangeMood(-10);
        }
        lastSpeed = speed;
    }
}
