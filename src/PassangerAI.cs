using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PassangerAI : MonoBehaviour {

    public float distanceStop;
    public Animator animControl;
	public NavMeshAgent Passanger;
    public List<Transform> points;
    int num;
    public bool walk;
    public bool StartMove;
    int wayPeep;

    void Start()
    {
        // Speed is 0.4 only when passengers are being sent to the train; otherwise the agent
        // starts standing still.
        if (ManagerWay.Instance.GoToTrain)
        {
            Passanger.speed = 0.4f;
            animControl.SetFloat("Forward", Passanger.speed);
        }
        else
        {
            Passanger.speed = 0;
            animControl.SetFloat("Forward", Passanger.speed);
        }


        // On Start, a passenger picks a free train section from ManagerWay and adds that section's
        // outer and inner points to its route. FixedUpdate then moves the NavMeshAgent to the next
        // point each time it comes within distanceStop. After two points it claims a seat through
        // GoToSeat and heads there. If no section is free, the passenger stays where it is.
        // ManagerWay.GoToTrain sets the walking speed at start and decides whether the passenger
        // keeps moving once the route is done.
        wayPeep = ManagerWay.Instance.GetFreeSection();
        if (wayPeep == -1)
        {
            CDebug.Log("Стою жду следующий поезд.");
        }
        else
        {
            // Appended, not assigned, so any points added earlier by SetWayPoints come first and
            // num walks them in order.
            points.Add(ManagerWay.Instance.SectionWay[wayPeep].pointOut);
            points.Add(ManagerWay.Instance.SectionWay[wayPeep].pointIn);
            StartMove = true;
        }
    }

    void FixedUpdate()
    {
        if (StartMove)
        {      
            // Only points[0] and points[1] are used as waypoints; once num reaches 2 the seat
            // becomes the destination.
            if (Passanger.remainingDistance < (distanceStop))
            {
                animControl.SetFloat("Forward", Passanger.speed);
                Passanger.SetDestination(points[num].position);           
                num++;

                if (num == 2)
                {
                    StartMove = false;
                    // GoToSeat marks the seat busy, so later passengers get other seats. With no
                    // free seat it returns the section's own transform.
                    Passanger.SetDestination(ManagerWay.Instance.SectionWay[wayPeep].GoToSeat().position);          
                }
            }
                   
        }
        else
        {         
            // After the waypoints, GoToTrain decides whether the passenger walks on to its seat
            // and stops within distanceStop, or is held still with speed 0.
            if (ManagerWay.Instance.GoToTrain)
            {
                animControl.SetFloat("Forward", Passanger.speed);
                if (Passanger.remainingDistance < (distanceStop))
                {
                    animControl.SetFloat("Forward", 0);
                    Passanger.speed=0;
                }
            }
            else
            {
                animControl.SetFloat("Forward", 0);
                Passanger.speed = 0;
            }
        }        
    }

   
    public void SetWayPoints(Transform[] way)
    {
        for(int i = 0; i < way.Length; i++)
        {
            points.Add(way[i]);
        }
    }

    public void DestroyMe()
    {
        Destroy(gameObject);
    }
}
