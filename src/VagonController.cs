/*
 * Moves one wagon on each physics step toward the body ahead of it or behind it. Its speed comes
 * from SpeedController's slider or, for a bot, eases toward the maximum. Start copies the maximum
 * speed, direction and slider from SpeedController, and the ChangeDirection event later switches
 * the steering target between ForwardVagon and BackVagon. The speed property raises the same stop
 * and start events as TrainController.
 */
using UnityEngine;
using UnityEngine.UI;
using Syroza;


public class VagonController : MonoBehaviour
{
    public Transform ForwardVagon;
    public Transform BackVagon;
    private float angularSpeed;
    private float acceleration;
    private float maxSpeed;
    private bool isStoped;
    private float _speed;
    private bool forwardDirection;
    private Slider SpeedSlider;

    private float fixedY;
    private Rigidbody rbTrain;
    private Vector3 t;
    private Vector3 pos;
    private Quaternion toRot;
    private Quaternion rot;
    private float lastSpeed;
    public bool bot;

    public float speed
    {
        get
        {
            return _speed;
        }
        set
        {
            _speed = value;
            if (Train.player)
            {
                if (!isStoped)
                {
                    if (speed < 0.01f)
                    {
                        EventAgregator.Invoke("TrainStoped");
                        isStoped = true;
                    }
                }
                else
                {
                    if (speed > 0.01f)
                    {
                        EventAgregator.Invoke("TrainStarted");
                        isStoped = false;
                    }
                }
            }
        }
    }
    void OnEnable()
    {
        EventAgregator.AddListener("ChangeDirection", OnChangeMovement);
    }

    // Use this for initialization
    void Start()
    {
        fixedY = transform.position.y;
        rbTrain = GetComponent<Rigidbody>();
        maxSpeed = SpeedController.Instance.MaxSpeed;
        forwardDirection = SpeedController.Instance.ForwardDirection;
        acceleration = 0.05f;
        angularSpeed = 0.5f;
        SpeedSlider = SpeedController.Instance.SliderSpeed;
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener("ChangeDirection", OnChangeMovement);
    }

    public void FixedUpdate()
    {
        lastSpeed = speed;
        if (!bot)
        {
            // Throttle rules: a slider value under 0.1 with speed under 0.2 snaps speed to 0, a
            // value under 0.15 eases at 0.25, and anything higher eases at 0.05.
            if (SpeedSlider.value < 0.1F && speed < 0.2F) { speed = 0; }
            if (SpeedSlider.value < 0.15F)
            {
                acceleration = 0.25F;
            }
            else
            {
                acceleration = 0.05F;
            }
            speed = Mathf.Lerp(speed, maxSpeed * SpeedSlider.value, Time.deltaTime * acceleration);
        }
        else
        {
            // A bot always eases toward maxSpeed; acceleration is reset after the step, and Start
            // has already set it to 0.05.
            speed = Mathf.Lerp(speed, maxSpeed * 1, Time.deltaTime * acceleration);
            acceleration = 0.05f;
        }


        // A decrease is applied twice, so a drop from 5 to 4.9 ends at 4.8.
        if (lastSpeed > speed)
        {
            speed -= (lastSpeed - speed);
        }

        angularSpeed = speed / 10;
        if (angularSpeed < 1) angularSpeed = 1;

        if (forwardDirection)
        {
            t = ForwardVagon.position - transform.position;
        }
        else
        {
            t = BackVagon.position - transform.position;
        }

        // Rotation and position go through the Rigidbody. The turn rate has a floor of 1, so speed
        // 30 eases by deltaTime times 3.
        toRot = Quaternion.LookRotation(t);
        rot = toRot;
        rot = Quaternion.Lerp(transform.rotation,
            toRot, Time.deltaTime * angularSpeed);
        rbTrain.MoveRotation(rot);

        pos = transform.position + transform.forward * speed * Time.deltaTime;
        rbTrain.MovePosition(pos);
    }


    public void OnChangeMovement(object forward)
    {
        // The event payload must be a boxed bool; any other value makes the cast throw.
        forwardDirection = (bool)forward;
    }
}
