/*
 * Drives a train along its route target on each physics step. The player train works out its speed
 * from the autopilot, the standard lever or the graded control state, then derives follower
 * damping and turn rate from that speed. Other trains copy these three values from the player
 * train on each step. The speed property raises TrainStoped and TrainStarted when speed crosses
 * 0.01, and EventAgregator messages switch the control mode and speed state or start the crash
 * routine. Awake lowers maxSpeed by stored damage and divides it by 3.6.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using Syroza;

public class TrainController : MonoBehaviour
{
    public static TrainController Instance;
    public string displaySpeed = string.Empty;
    public string speedometer;
    public RouteFollower follower;

    public float maxSpeed;
    public float koefSpeed = 3.6f;
    public bool Unbreakable;
    private bool isStoped;
    private float _speed;
    public float angularSpeed;

    public float acceleration;
    public Transform target;
    public bool LerpTrain;

    [Header("Тип управления:")]
    public bool GradSpeed;

    private float fixedY;
    private Train train;
    private TrainUserControls controls;
    private Rigidbody rbTrain;
    private Vector3 t;
    private Vector3 pos;
    private Quaternion toRot;
    private Quaternion rot;
    private float lastSpeed;

    public StateSpeed SpeedState;

    /// <summary>
    /// Setting speed also tracks a stopped flag. While a player train exists, dropping below 0.01
    /// raises TrainStoped once and rising above 0.01 raises TrainStarted once, so each event fires
    /// only on the crossing, for each controller separately.
    /// </summary>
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
        EventAgregator.AddListener("StandartSpeed", SdtSpeedMode);
        EventAgregator.AddListener("GradSpeed", GradSpeedMode);
        EventAgregator.AddListener("BreakRoute", Crash);
        EventAgregator.AddListener("CrashDamage", SetWear);

        EventAgregator.AddListener("SetX2", SetX2);
        EventAgregator.AddListener("SetX1", SetX1);
        EventAgregator.AddListener("SetO", Set0);
        EventAgregator.AddListener("SetT1", SetT1);
        EventAgregator.AddListener("SetT2", SetT2);
    }

    /// <summary>
    /// Removes the same nine listeners that OnEnable added.
    /// </summary>
    void OnDisable()
    {
        EventAgregator.RemoveListener("StandartSpeed", SdtSpeedMode);
        EventAgregator.RemoveListener("GradSpeed", GradSpeedMode);
        EventAgregator.RemoveListener("BreakRoute", Crash);

        EventAgregator.RemoveListener("SetX2", SetX2);
        EventAgregator.RemoveListener("SetX1", SetX1);
        EventAgregator.RemoveListener("SetO", Set0);
        EventAgregator.RemoveListener("SetT1", SetT1);
        EventAgregator.RemoveListener("SetT2", SetT2);
        EventAgregator.RemoveListener("CrashDamage", SetWear);
    }

    void Awake()
    {
        // Any stored speed type other than StandartSpeed selects graded control.
        if (Stats.GetTypeSpeed() != "StandartSpeed")
        {
            GradSpeed = true;
        }
        else
        {
            GradSpeed = false;
        }

        // The player's train, so a bot train (EventTrain's) neither takes it nor leaves it stale when destroyed.
        if (GetComponent<Train>().isPlayer) Instance = this;
        if (follower)
        {
            target = follower.target;
        }
        fixedY = transform.position.y;
        train = GetComponent<Train>();
        controls = GetComponent<TrainUserControls>();
        rbTrain = GetComponent<Rigidbody>();
        LerpTrain = true;
        // Unbreakable trains skip the damage cut. Example: maxSpeed 80 with stored damage 20
        // becomes 60, and 60 / 3.6 is about 16.7. A result under 5 (under 18 before dividing)
        // marks the train damaged and sets maxSpeed to 10, already in divided units.
        if (!Unbreakable) maxSpeed = maxSpeed - Stats.GetDamageTrain(TrainSpawnManager.NameTrain);
        maxSpeed /= 3.6f;
        if (maxSpeed < 5)
        {
            Stats.SetDamaged(TrainSpawnManager.NameTrain, true);
            maxSpeed = 10;
        }
        if (train.mainTrain) GameController.damageEvent += SetWear;
        SpeedState = StateSpeed.O;
    }

    public void FixedUpdate()
    {
        // Nothing moves while the game menu is outside its Normal state.
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
        {
            if (!train.isPlayer)
            {
                // Non-player trains take speed, turn rate and damper from the player train, so
                // they follow its motion without input of their own.
                speed = Train.player.trainController.speed;
                angularSpeed = Train.player.trainController.angularSpeed;
                follower.damper = Train.player.trainController.follower.damper;
            }
            else
            {
                lastSpeed = speed;
                if (AutopilotV1.Instance != null && AutopilotV1.Instance.enable)
                {
                    // Every control branch follows the same pattern. Input under 0.1 with speed
                    // under 0.2 snaps to a stop. Input under 0.15 uses acceleration 0.25, so
                    // easing off slows the train faster than 0.05 speeds it up. Speed then eases
                    // toward maxSpeed times input by deltaTime times acceleration; for example, dt
                    // 0.02 and acceleration 0.05 give a factor of 0.001, so from 0 toward 10 speed
                    // rises by 0.01.
                    if (AutopilotV1.Instance.speed < 0.1F && speed < 0.2F) { speed = 0; }
                    if (AutopilotV1.Instance.speed < 0.15F)
                    {
                        acceleration = 0.25F;
                    }
                    else
                    {
                        acceleration = 0.05F;
                    }
                    speed = Mathf.Lerp(speed, maxSpeed * AutopilotV1.Instance.speed, Time.deltaTime * acceleration);
                }
                else if (!GradSpeed)
                {
                    if (controls.vertical < 0.1F && speed < 0.2F) { speed = 0; }
                    if (controls.vertical < 0.15F)
                    {
                        acceleration = 0.25F;
                    }
                    else
                    {
                        acceleration = 0.05F;
                    }
                    speed = Mathf.Lerp(speed, maxSpeed * controls.vertical, Time.deltaTime * acceleration);
                }
                else
                {
                    if (controls.verticalGrad < 0.1F && speed < 0.2F) { speed = 0; }
                    if (controls.verticalGrad < 0.15F)
                    {
                        acceleration = 0.25F;
                    }
                    else
                    {
                        acceleration = 0.05F;
                    }

                    // X2 and X1 both follow the lever, O and T1 lower speed at fixed rates, and T2
                    // follows the lever only while still moving. When GameController's lerpWork is
                    // set, every state follows the lever.
                    switch (SpeedState)
                    {
                        case StateSpeed.X2:
                            {
                                speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                            }
                            break;
                        case StateSpeed.X1:
                            {
                                speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                            }
                            break;
                        case StateSpeed.O:
                            {
                                if (GameController.Instance.lerpWork == false)
                                {
                                    // Speed first drops by 90 times deltaTime and then eases back
                                    // toward the old value, so the net loss is 90 * dt * dt *
                                    // acceleration; dt 0.02 and acceleration 0.25 give 0.009 per
                                    // step. The first assignment also goes through the setter, so
                                    // it can raise TrainStoped and then TrainStarted within one
                                    // step.
                                    if (speed > 0)
                                    {
                                        float tmpSpeed = speed;
                                        float finalSpeed;
                                        speed = finalSpeed = speed - Time.deltaTime * 90;
                                        speed = Mathf.Lerp(tmpSpeed, finalSpeed, Time.deltaTime * acceleration);
                                    }
                                    else
                                    {
                                        speed = 0;
                                    }
                                }
                                else
                                {
                                    speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                                }
                                break;
                            }
                        case StateSpeed.T1:
                            {
                                if (GameController.Instance.lerpWork == false)
                                {
                                    // Works like state O but at a rate of 200, so dt 0.02 and
                                    // acceleration 0.25 give a loss of 0.02 per step.
                                    if (speed > 0)
                                    {
                                        float tmpSpeed = speed;
                                        float finalSpeed;
                                        speed = finalSpeed = speed - Time.deltaTime * 200;
                                        speed = Mathf.Lerp(tmpSpeed, finalSpeed, Time.deltaTime * acceleration);
                                    }
                                    else
                                    {
                                        speed = 0;
                                    }
                                }
                                else
                                {
                                    speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                                }
                                break;
                            }
                        case StateSpeed.T2:
                            {
                                if (GameController.Instance.lerpWork == false)
                                {
                                    // T2 eases toward the lever only while speed is positive; once
                                    // the train has stopped, it stays at 0.
                                    if (speed > 0)
                                    {
                                        speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                                    }
                                    else
                                    {
                                        speed = 0;
                                    }
                                }
                                else
                                {
                                    speed = Mathf.Lerp(speed, maxSpeed * controls.verticalGrad, Time.deltaTime * acceleration);
                                }
                                break;
                            }
                    }
                }

                // Any decrease in this step is applied twice, so a drop from 10 to 9.9 ends at
                // 9.8. Increases are kept as computed.
                if (lastSpeed > speed)
                {
                    speed -= (lastSpeed - speed);
                }

                // A train that cannot move is held at 0 whatever the input.
                if (!train.canMove)
                {
                    speed = 0;
                }

                // Both values have a floor of 1: speed 20 gives damper 4 and angularSpeed 2, while
                // speed 4 gives 1 and 1.
                follower.damper = (speed / 5);
                if (follower.damper < 1) follower.damper = 1;

                angularSpeed = speed / 10;
                if (angularSpeed < 1) angularSpeed = 1;
            }

            // GameController decides on each step whether the rotation is eased or snapped.
            if (GameController.Instance.LerpTrains) LerpTrain = true;
            else LerpTrain = false;
            if (train.canMove)
            {
                t = target.position - transform.position;
                // While canRotation is off during a crash, rot keeps its last value, so the
                // heading stays fixed while the train still moves forward.
                if (canRotation)
                {
                    toRot = Quaternion.LookRotation(t);
                    if (LerpTrain)
                    {
                        rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * angularSpeed);
                    }
                    else
                    {
                        rot = toRot;
                    }
                }
                transform.rotation = rot;
                pos = transform.position + transform.forward * speed * Time.deltaTime;
                rbTrain.MovePosition(pos);
            }
        }
    }

    /// <summary>
    /// Graded control states, set by the SetX2, SetX1, SetO, SetT1 and SetT2 events; FixedUpdate
    /// gives each its own speed rule.
    /// </summary>
    public enum StateSpeed
    {
        X2,
        X1,
        O,
        T1,
        T2
    }

    void Crash()
    {
        StartCoroutine(CrashRoutine());
    }

    bool canRotation = true;
    /// <summary>
    /// Smallest distance to the target seen during a crash; it starts high so the first measurement
    /// replaces it.
    /// </summary>
    float previosDistance = 99999;
    /// <summary>
    /// On each physics step while speed is positive, this tracks the distance to the target; once
    /// the distance stops shrinking, the train has passed its closest point. For the main route
    /// follower it then snaps to the target, raises Crash with the current speed and blocks train
    /// movement. In every case speed is then set to 0, which ends the loop, and rotation comes back
    /// one second later.
    /// </summary>
    IEnumerator CrashRoutine()
    {
        canRotation = false;
        while (speed > 0)
        {
            float distance = Vector3.Distance(target.position, transform.position);
            if (distance < previosDistance)
            {
                previosDistance = distance;
            }
            else
            {
                if (follower.Main)
                {
                    transform.position = target.position;
                    EventAgregator.Invoke("Crash", speed);
                    GameController.Instance.BlocTrainMove();
                }
                speed = 0;
            }
            yield return new WaitForFixedUpdate();
        }
        Invoke("InvokeCanRotation", 1);
    }


    void InvokeCanRotation()
    {
        canRotation = true;
    }

    void SetWear()
    {

    }

    /// <summary>
    /// Each Set handler only records the state; FixedUpdate applies it when graded control is
    /// active and the autopilot is off.
    /// </summary>
    void SetX2()
    {
        SpeedState = StateSpeed.X2;
    }

    void SetX1()
    {
        SpeedState = StateSpeed.X1;
    }

    void Set0()
    {
        SpeedState = StateSpeed.O;
    }

    void SetT1()
    {
        SpeedState = StateSpeed.T1;
    }

    void SetT2()
    {
        SpeedState = StateSpeed.T2;
    }


    /// <summary>
    /// Handlers for the StandartSpeed and GradSpeed events, which choose the player's FixedUpdate
    /// branch; an enabled autopilot takes precedence over both.
    /// </summary>
    void SdtSpeedMode()
    {
        GradSpeed = false;
    }

    void GradSpeedMode()
    {
        GradSpeed = true;
    }

}
