/*
 * Eases a single speed value toward a slider-chosen target on each physics step and announces stop
 * and start transitions through EventAgregator. The speed setter compares each new value with 0.01
 * and uses isStoped so that TrainStoped or TrainStarted fires only when the state changes.
 * FixedUpdate eases toward MaxSpeed times the slider value, blends faster at low throttle, and
 * applies any drop a second time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpeedController : MonoBehaviour
{
    public static SpeedController Instance;

    [Header("Слайдер скорости:")]
    public Slider SliderSpeed;
    [Header("Max Speed, назначается префабам игрока:")]
    public float MaxSpeed;
    [Header("Направление движения:")]
    public bool ForwardDirection;
    public float angularSpeed;
    public float acceleration;
    float maxSpeed;
    bool isStoped;
    public float lastSpeed;

    float _speed;

    void OnEnable()
    {
        Instance = this;
        acceleration = 0.05f;
        angularSpeed = 0.5f;
        lastSpeed = speed;
    }

    void Awake()
    {
    }

    public void ChangeDirection()
    {
        EventAgregator.Invoke("ChangeDirection", ForwardDirection);
        Debug.Log("Change move to = " + ForwardDirection);
    }

    public float speed
    {
        get
        {
            return _speed;
        }
        set
        {
            _speed = value;
            if (!isStoped)
            {
                // A value of exactly 0.01 triggers neither branch, so the current state is kept.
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

    void FixedUpdate()
    {
        lastSpeed = speed;

        // With throttle under 0.1 and speed under 0.2, speed is reset to 0 before easing, which
        // passes through the setter's stop check.
        if (SliderSpeed.value < 0.1f && speed < 0.2f) speed = 0;

        // A low slider raises the blend rate fivefold, from 0.05 to 0.25.
        if (SliderSpeed.value < 0.15f)
        {
            acceleration = 0.25f;
        }
        else
        {
            acceleration = 0.05f;
        }
        // Example: speed 10, MaxSpeed 100, slider 0.5, deltaTime 0.02 and rate 0.05 give t =
        // 0.001, so 10 + (50 - 10) * 0.001 = 10.04.
        speed = Mathf.Lerp(speed, MaxSpeed * SliderSpeed.value, Time.deltaTime * acceleration);
        // Any decrease is subtracted again, so slowing is twice the blend step. Example: from 10
        // toward 0 with t = 0.005, the blend gives 9.95 and this step makes it 9.90.
        if (lastSpeed > speed)
        {
            speed -= (lastSpeed-speed);
        }
    }
}
