/*
 * Each physics step, turns the object to face a target Transform and moves its Rigidbody forward
 * by Speed per second. At Start the target is taken from the RouteFollower when one is assigned;
 * otherwise the target set in the inspector is used. With LerpRotation on, rotation eases toward
 * the target; with it off, rotation snaps straight to it.
 */
using UnityEngine;

public class BotTrain : MonoBehaviour
{
    [Header("Скорость бота:")]
    public float Speed;
    [Header("Скорость поворота к цели:")]
    public float AngularSpeed;
    [Header("Скорость разгона:")]
    public float Acceleration;
    public float MaxSpeed;

    public Doors[] LeftDoors;
    public Doors[] RightDoors;

    Rigidbody rb;
    [Header("Параметр отключающийся при принудительной телепортации поезда")]
    public bool LerpRotation;
    public RouteFollower follower;
    public Transform target;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Copied once, so if follower.target is reassigned later this component keeps the old
        // Transform.
        if (follower) target = follower.target;
        
    }
    

    void FixedUpdate()
    {
        Vector3 t = target.position - transform.position;
        Quaternion toRot = Quaternion.LookRotation(t);
        Quaternion rot;
        if (LerpRotation)
        {
            // The blend factor is deltaTime times AngularSpeed, for example 0.02 * 5 = 0.1 of the
            // remaining turn per step.
            rot = Quaternion.Lerp(transform.rotation, toRot, Time.deltaTime * AngularSpeed);
        }
        else
        {
            rot = toRot;
        }
        transform.rotation = rot;
        // Movement follows the rotation just applied, not the straight line to the target.
        Vector3 pos = transform.position + transform.forward * Speed * Time.deltaTime;
            rb.MovePosition(pos);
    }
}
