/*
 * Drives a steering target along route points. Start detaches the target, picks the nearest route
 * if none is set and, for the Main follower, copies the station, depot and door points from
 * GameController. FixedUpdate runs only while the game menu is in its Normal state. It eases the
 * target toward currentPoint and, once the follower comes within damper, advances with NextPoint
 * and reports cur to CabineInteractive. NextPoint fires point actions for Main, publishes cur,
 * then steps forward or back. At a route's end it moves onto a linked route forward, or stops with
 * BreakRoute backward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RouteFollower : MonoBehaviour
{
    public bool Main;
    public bool forward;
    public RouteDirection direction;
    public float damper = 1f;
    public Transform target;
    public Route currentRoute;
    public Transform currentPoint;

    public Route prevRoute;

    public int cur;

    public List<Transform> pointsStations = new List<Transform>();
    public List<Transform> pointsDepo = new List<Transform>();
    public List<Transform> openDoor = new List<Transform>();
    private static Action<int> qt;

    public Action<int> onNextPointMain = delegate { };

    void Start()
    {
        GameController.reverseEvent += RestartNum;
        // With no target assigned, one is created 10 units ahead of the follower.
        if (!target)
        {
            target = Utils.CreateEmpty(transform).transform;
            target.position = transform.position + transform.forward * 10f;
        }

        // The target is detached so it does not move along with the follower it steers.
        target.parent = null;

        if (!currentRoute)
            currentRoute = Route.GetNearestRoute(transform.position);

        if (Main)
        {
            GetPointsStations();
        }
    }

    public void GetPointsStations()
    {
        foreach (Transform point in GameController.Instance.stationsPoint)
        {
            pointsStations.Add(point);
        }      

        foreach (Transform point in GameController.Instance.openDoor)
        {
            openDoor.Add(point);
        }

        foreach (Transform point in GameController.Instance.depoPoint)
        {
            pointsDepo.Add(point);
        }
    }
    private void FixedUpdate()
    {
        if (NGameMenu.Instance!=null)
        {
            if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Normal)
                return;

            if (currentPoint)
            {
                // In FixedUpdate, deltaTime is the fixed step, so at 0.02 s the target closes 10%
                // of the gap each step.
                target.position = Vector3.Lerp(target.position, currentPoint.position, 5f * Time.deltaTime);

                // damper is the arrival radius that triggers the move to the next point.
                if (Vector3.Distance(transform.position, currentPoint.position) < damper)
                {
                    NextPoint();
                    // The increment comes after NextPoint, which overwrites cur for Main. Index 3
                    // forward gives 3 there, and 4 is reported here.
                    cur++;
                    if (CabineInteractive.Instance!=null && currentRoute != null)
                    CabineInteractive.Instance.CheckRoute(cur, currentRoute.points.Count);
                }
            }
        }
    }

    // перетаскивание target'а к перспективным точкам (стрелочки)
    void NextPoint()
    {
        // IndexOf gives -1 when currentPoint is not on this route. Forward then moves to point 0,
        // and backward breaks the route.
        int curIndex = currentRoute.points.IndexOf(currentPoint);

        // Reaching a route's first point resets the counter and requests a train respawn.
        if (Main && curIndex == 0)
        {
            cur = 0;
            EventAgregator.Invoke("RespawnTrain");
        }

        if (Main)
        {
            if (pointsStations.Contains(currentPoint))
            {
                currentPoint.GetComponent<itemStation>().Activate();
            }

            if (pointsDepo.Contains(currentPoint))
            {
                currentPoint.GetComponent<ItemDepo>().Activate();
            }

            if (openDoor.Contains(currentPoint))
            {
                currentPoint.GetComponent<OpenDoorStations>().SetDoors();
            }

            if (CabineInteractive.Instance != null)
            {
            }


            if (GameController.Instance.forwardDirection)
            {
                cur = currentRoute.points.FindIndex(p => p == currentPoint);
            }
            else
            {
                // Backward travel counts from the other end; for example, 10 points at index 3
                // give 7.
                cur = currentRoute.points.Count - currentRoute.points.FindIndex(p => p == currentPoint);
            }

            onNextPointMain(cur);
        }


        if (forward)
        {
            if (curIndex + 1 < currentRoute.points.Count)
            {
                currentPoint = currentRoute.points[curIndex + 1];

            }
            else
            {
                NextRoute();
            }
        }
        else
        {
            if (curIndex - 1 >= 0)
            {
                currentPoint = currentRoute.points[curIndex - 1];
            }
            else
            {
                // Backward travel has no linked route, so clearing currentPoint stops FixedUpdate
                // from advancing further.
                Debug.LogError("CrashBack!");
                currentPoint = null;
                EventAgregator.Invoke("BreakRoute");
            }
        }
    }

    void PrevRoute()
    {
        if (prevRoute)
        {
            // Enters prevRoute at its first point going forward or its last point going backward,
            // and clears the chosen direction.
            currentRoute = prevRoute;
            direction = RouteDirection.Unknown;
            if (currentRoute)
            {
                if (forward)
                {
                    currentPoint = currentRoute.points[0];
                }
                else
                {
                    currentPoint = currentRoute.points[currentRoute.points.Count - 1];
                }
            }
        }
    }

    void NextRoute()
    {
		// The stored direction selects the branch at this junction; a null result ends the track.
		currentRoute = currentRoute.routes.GetRoute(direction);

		if (currentRoute == null)
		{
			EventAgregator.Invoke("BreakRoute");
			currentPoint = null;
		}
		else
		{
			// The direction is reset so the next junction needs a newly chosen direction.
			direction = RouteDirection.Unknown;
			if (currentRoute)
			{
				if (forward)
				{
					currentPoint = currentRoute.points[0];
				}
				else
				{
					currentPoint = currentRoute.points[currentRoute.points.Count - 1];
				}
			}
			else
			{
				currentPoint = null;
			}

			// The counter restarts for the new route.
			cur = 0;
		}
	}

    /// <summary>
    /// Subscribed to GameController.reverseEvent in Start.
    /// </summary>
    void RestartNum()
    {
        cur = 0;
    }
}
