/*
 * Moves a test train toward a route target on each physics step, with its turn rate and follower
 * damping scaled from its speed. Awake copies acceleration, angular speed and last speed from
 * SpeedController, so that instance must already exist. Start then takes the target from the
 * follower and caches the Rigidbody.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using Syroza;

public class TestTrain : MonoBehaviour
{
    public static TestTrain Instance;
    public TestRouteFollower follower;
    public Transform target;
    private float fixedY;
    private Rigidbody rbTrain;
    private Vector3 t;
    private Vector3 pos;
    private Quaternion toRot;
    private Quaternion rot;
    private float lastSpeed;
    private Slider SpeedSlider;

    public float acceleration;
    public float angularSpeed;
    public float speed;

    void OnEnable()
    {
        EventAgregator.AddListener("ChangeDirection", OnChangeMovement);
    }

    // Use this for initialization
    void Start()
    {
        Instance = this;
        if (follower)
        {
            target = follower.target;
        }
        fixedY = transform.position.y;
        rbTrain = GetComponent<Rigidbody>();
    }

    void Awake()
    {
        acceleration = SpeedController.Instance.acceleration;
        angularSpeed = SpeedController.Instance.angularSpeed;
        speed = SpeedController.Instance.lastSpeed;

    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("ChangeDirection", OnChangeMovement);
    }

    public void FixedUpdate()
    {
        // Damper and turn rate grow with speed but never drop below 1: speed 20 gives damper 4 and
        // angularSpeed 2, and speed 3 gives 1 and 1.
        follower.damper = (speed / 5);
        if (follower.damper < 1) follower.damper = 1;

        angularSpeed = speed / 10;
        if (angularSpeed < 1) angularSpeed = 1;

        t = target.position - transform.position;
        toRot = Quaternion.LookRotation(t);
        rot = Quaternion.Lerp(transform.rotation,
            toRot, Time.deltaTime * angularSpeed);

        transform.rotation = rot;
        // The rotation is eased toward the target first, so the move goes along the new forward by
        // speed times the frame time.
        pos = transform.position + transform.forward * speed * Time.deltaTime;
        rbTrain.MovePosition(pos);
    }

    public void OnChangeMovement(object forward)
    {

    }

}
