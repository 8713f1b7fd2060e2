/*
 * Shows the train's progress along its current route on a UI Slider and puts station and semaphore
 * icons on it. Start caches the route follower, subscribes CheckRoute to its point-reached event
 * and AddStationOnLine to "RespawnTrain", then builds the markers. AddStationOnLine places the
 * slider at the current point index and clones the slider handle once for each marker. CheckRoute
 * then animates the handle one point at a time through LerpFillRoute.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRouteLine : MonoBehaviour
{
    public Slider routeLine;

    public Sprite stationPointImage;

    public Sprite semaphorPointImage;

    public Scrollbar scrollBar;

    public Color32 ItemColor;

    public float trainRoutePosition;

    RouteFollower mainRouteFollower;

    public List<StationStopPoint> stationStopPoints = new List<StationStopPoint>();

    public List<SemaphorPoint> semaphorPoints = new List<SemaphorPoint>();

    List<RectTransform> PointsOnSlider = new List<RectTransform>();

    int previosPoint;

    int currentPoint;

    void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable the follower is not cached yet, and
        // Start does the subscribing instead.
        if (mainRouteFollower)
        {
            mainRouteFollower.onNextPointMain += CheckRoute;
            EventAgregator.AddListener("RespawnTrain", AddStationOnLine);
        }
    }

    void OnDisable()
    {
        if (mainRouteFollower)
        {
            mainRouteFollower.onNextPointMain -= CheckRoute;
        }
        EventAgregator.RemoveListener("RespawnTrain", AddStationOnLine);
    }

    void Start()
    {
        routeLine = GetComponent<Slider>();

        mainRouteFollower = TrainUserControls.Instance.tc.follower;

        mainRouteFollower.onNextPointMain += CheckRoute;

        EventAgregator.AddListener("RespawnTrain", AddStationOnLine);

        AddStationOnLine();
    }

    void AddStationOnLine()
    {
        previosPoint = 0;
        currentPoint = mainRouteFollower.currentRoute.points.FindIndex(p => p == mainRouteFollower.currentPoint);

        previosPoint = 0;
        // Markers from an earlier build are destroyed, so a respawn does not stack icons.
        foreach (var handle in PointsOnSlider)
        {
            Destroy(handle.gameObject);
        }
        PointsOnSlider.Clear();

        // The train position is an index fraction: point 3 of a 12-point route gives 0.25.
        trainRoutePosition = Mathf.InverseLerp(0, mainRouteFollower.currentRoute.points.Count, currentPoint);
        routeLine.value = trainRoutePosition;

        stationStopPoints.Clear();

        semaphorPoints.Clear();

        foreach (var p in mainRouteFollower.currentRoute.points)
        {
            var stationStopPoint = p.GetComponent<StationStopPoint>();
            // Only markers whose direction flag matches the game's travel direction are shown.
            if (stationStopPoint && stationStopPoint.forward == GameController.Instance.forwardDirection)
            {
                stationStopPoints.Add(stationStopPoint);
            }

            var semaphorPoint = p.GetComponent<SemaphorPoint>();
            if (semaphorPoint && semaphorPoint.forward == GameController.Instance.forwardDirection)
            {
                semaphorPoints.Add(semaphorPoint);
            }
        }

        var distance = 0f;
        // Total route length, summed over the segments between consecutive points.
        for (int i = 0; i < mainRouteFollower.currentRoute.points.Count - 1; i++)
        {
            distance += Vector3.Distance(mainRouteFollower.currentRoute.points[i].transform.position, mainRouteFollower.currentRoute.points[i + 1].transform.position);
        }

        for (int slider = 0; slider < stationStopPoints.Count; slider++)
        {
            var dist = 0f;
            int p = mainRouteFollower.currentRoute.points.FindIndex(t => t == stationStopPoints[slider].transform);
            // This sums segments up to point p. An index of 0 or -1 gives 0.
            for (int i = 0; i < p; i++)
            {
                dist += Vector3.Distance(mainRouteFollower.currentRoute.points[i].transform.position, mainRouteFollower.currentRoute.points[i + 1].transform.position);
            }

            // Markers are placed by path distance, not by index. With a total of 100 and 30 to the
            // marker, forward gives 0.3 and reverse gives 0.7.
            if (GameController.Instance.forwardDirection)
            {
                CreatePointOnSlider(stationPointImage, Mathf.InverseLerp(0, distance, dist));
            }
            else
            {
                CreatePointOnSlider(stationPointImage, Mathf.InverseLerp(distance, 0, dist));
            }
        }

        for (int slider = 0; slider < semaphorPoints.Count; slider++)
        {
            var dist = 0f;
            int p = mainRouteFollower.currentRoute.points.FindIndex(t => t == semaphorPoints[slider].transform);
            for (int i = 0; i < p; i++)
            {
                dist += Vector3.Distance(mainRouteFollower.currentRoute.points[i].transform.position, mainRouteFollower.currentRoute.points[i + 1].transform.position);
            }

            if (GameController.Instance.forwardDirection)
            {
                CreatePointOnSlider(semaphorPointImage, Mathf.InverseLerp(0, distance, dist));
            }
            else
            {
                CreatePointOnSlider(semaphorPointImage, Mathf.InverseLerp(distance, 0, dist));
            }
        }
    }

    //Создание станции на Слайдере
    void CreatePointOnSlider(Sprite icon, float value)
    {
        var temp = routeLine.handleRect;
        // GetComponentsInParent includes the handle itself at index 0, so index 1 is its parent.
        var tempParent = routeLine.handleRect.GetComponentsInParent<Transform>()[1];

        // While handleRect points at the clone, setting value moves the clone, and the clone stays
        // at the marker position.
        routeLine.handleRect = Instantiate(routeLine.handleRect, tempParent);
        routeLine.handleRect.localScale = new Vector3(0.95f, 0.95f, 1f);
        PointsOnSlider.Add(routeLine.handleRect);
        routeLine.handleRect.GetComponent<Image>().sprite = icon;
        routeLine.handleRect.GetComponent<Image>().color = ItemColor;
        routeLine.value = value;

        routeLine.handleRect = temp;
        routeLine.value = trainRoutePosition;
        // Moving the real handle to its grandparent and back makes it the last child, so it draws
        // over the markers.
        temp.SetParent(routeLine.handleRect.GetComponentsInParent<Transform>()[2]);
        temp.SetParent(tempParent);
    }

    //Двигаем слайдер по маршруту
    public void CheckRoute(int i)
    {
        // A lower index than before is taken as a wrap in numbering, so the position advances by
        // one instead of jumping back. For example, a previous point of 7 and an i of 2 gives 8.
        if (i >= previosPoint)
        {
            currentPoint = i;
        }
        else
        {
            if (currentPoint < mainRouteFollower.currentRoute.points.Count)
            {
                currentPoint++;
            }
        }

        previosPoint = currentPoint;

        if (routeLine != null)
        {
            // Cancels any unfinished fill animation before the next segment starts.
            StopAllCoroutines();
            StartCoroutine(LerpFillRoute(currentPoint, mainRouteFollower.currentRoute.points.Count));
        }
    }

    IEnumerator LerpFillRoute(int i, int n)
    {
        // t grows each frame by deltaTime times speed over 10, so at speed 10 one segment takes
        // about one second.
        for (float t = 0; t <= 1; t += Time.deltaTime * TrainController.Instance.speed / 10)
        {
            float coef = Mathf.Lerp(i, i + 1, t);
            // Moves the value from i/n to (i+1)/n: with i at 4 and n at 10, from 0.4 to 0.5.
            routeLine.value = Mathf.InverseLerp(0, n, coef);
            trainRoutePosition = routeLine.value;
            if (scrollBar)
            {
                // The scrollbar reaches its end when the train is halfway along the route.
                scrollBar.value = Mathf.InverseLerp(0, 0.5f, routeLine.value);
            }
            yield return null;
        }
    }
}
