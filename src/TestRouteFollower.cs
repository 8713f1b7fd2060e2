/*
 * Walks a transform along the points of a Route and moves a lagging target transform toward the
 * current point. Each FixedUpdate the target eases toward currentPoint. Once this object is within
 * damper of that point, NextPoint reports a progress index through onNextPointMain and advances
 * currentPoint in the direction read in Awake. It raises EventAgregator events at a route start or
 * a break. Nothing moves until currentPoint is assigned.
 */
using UnityEngine;
using System;

public class TestRouteFollower : MonoBehaviour
{
    public Transform target;
    public Route currentRoute;
    public Transform currentPoint;
    public Route prevRoute;
    public int cur;
    public float damper = 1f;
    public Action<int> onNextPointMain = (obj) =>
    {
    };
    bool forward;
    void Awake()
    {
        // The direction is read once, so later changes to ForwardDirection do not affect this
        // follower.
        forward = SpeedController.Instance.ForwardDirection;

        if (!target)
        {
            target = Utils.CreateEmpty(transform).transform;
            target.position = transform.position + transform.forward * 10f;
        }
        else
        {
            Destroy(target.gameObject);
            target = Utils.CreateEmpty(transform).transform;
            target.position = transform.position + transform.forward * 10f;
        }

        // Detached so the target keeps its own world position instead of moving with this object.
        target.parent = null;

        if (!currentRoute)
            currentRoute = Route.GetNearestRoute(transform.position);
    }

    static Action<int> qx;

    void FixedUpdate()
    {
        if (currentPoint)
        {
            // Inside FixedUpdate, Time.deltaTime equals the fixed step, so the target closes 5 ×
            // step of the gap each tick; at a 0.02 s step that is 10%.
            target.position = Vector3.Lerp(target.position,currentPoint.position,5f * Time.deltaTime);

            if (Vector3.Distance(transform.position, currentPoint.position) < damper) {
                NextPoint();
                // cur is raised after NextPoint runs, so listeners see the value from before this
                // increment.
                cur++;
            }
        }
    }

    void NextPoint()
    {
        int curIndex = currentRoute.points.IndexOf(currentPoint);
        if (curIndex == 0)
        {
            cur = 0;
            EventAgregator.Invoke("RespawnTrain");
        }
        
        if (forward) {
            cur = currentRoute.points.FindIndex(delegate (Transform p)
             {
                 return p == currentPoint;
             });
        }
        else {
            // Backward, cur counts from the far end: with 10 points and currentPoint at index 3,
            // cur is 7.
            cur = currentRoute.points.Count - currentRoute.points.FindIndex(delegate (Transform p)
            {
                return p == currentPoint;
            });
        }
        onNextPointMain.Invoke(cur);




        if (forward) {
            if (curIndex + 1 < currentRoute.points.Count)
            {
                currentPoint = currentRoute.points[curIndex + 1];
            }
            else
            {
                // Past the last point, NextRoute sets currentPoint to the first point of
                // currentRoute and sets cur to 0.
                NextRoute();
            }
        }
        else {
            if (curIndex - 1 >= 0)
            {
                currentPoint = currentRoute.points[curIndex - 1];
            }
            else {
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
            currentRoute = prevRoute;
            if (currentRoute)
            {
                if (forward)
                {
                    currentPoint = currentRoute.points[0];
                }
                else {
                    currentPoint = currentRoute.points[currentRoute.points.Count - 1];
                }
            }
        }
    }

    void NextRoute() {
        if (currentRoute == null) {
            EventAgregator.Invoke("BreakRoute");
            currentPoint = null;
            return;
        }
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
        cur = 0;
    }
}
