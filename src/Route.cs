/*
 * A route is a chain of waypoint transforms, with links to following routes chosen by direction.
 * GetPoints, SortPoints and SmoothRoute build and reshape that chain. Sorting orders the points by
 * distance from the first one and renames them by index. Smoothing inserts midpoints and pulls the
 * points onto a Catmull-Rom curve. GetNearestRoute returns the Route whose own transform is
 * closest to a position. Gizmos draw the chain as lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Route : MonoBehaviour {

	private static List<Route> TotalRoutes;

	[Serializable]
	public class RoutesDefenition
	{
		public RouteDirection direction;

		public Route route;
	}

	[Serializable]
	public class RoutesList
	{
		public RoutesDefenition[] items = new RoutesDefenition[0];

		/// <summary>
		/// Returns the first entry with a matching direction, or null when none matches; followers
		/// treat null as the end of the track.
		/// </summary>
		public Route GetRoute(RouteDirection direction)
		{
			foreach (RoutesDefenition def in items)
			{
				if (def.direction == direction)
				{
					return def.route;
				}
			}

			return null;
		}
	}

	public Color gizmosColor;

	public GameObject PrefabDebug;

	public List<Transform> points;
	[SerializeField]
	public RoutesList routes;

	public void GetPoints()
	{
		points = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			points.Add(transform.GetChild(i));
		}
	}

	public void SortPoints()
	{
		// The ordering forms a chain only if points[0] is an end of the route. An empty list
		// throws here.
		Utils.TransformDistanceCompararer compararer = new Utils.TransformDistanceCompararer(points[0].position);
		points.Sort(compararer);

		for (int i = 0; i < points.Count; i++)
		{
			points[i].name = i.ToString();
		}
	}

	public void SmoothRoute()
	{
		List<Transform> smoothPoints = new List<Transform>();
		// n points yield n - 1 midpoints; for example, 5 points grow to 9 before the re-sort.
		for (int i = 0; i < points.Count - 1; i++)
		{
			Transform t = Utils.CreateEmpty(transform).transform;
			t.position = Vector3.Lerp(points[i].position, points[i + 1].position, 0.5f);
			smoothPoints.Add(t);
		}
		points.AddRange(smoothPoints);
		SortPoints();
		// Each window of four consecutive points moves its second point to the curve value halfway
		// between V2 and V3. Positions change in place, so later windows read points that have
		// already moved.
		for (int i = 0; i < points.Count - 4; i++)
		{
			Vector3 V1 = points[i].position;
			Vector3 V2 = points[i + 1].position;
			Vector3 V3 = points[i + 2].position;
			Vector3 V4 = points[i + 3].position;
			float dist1 = Vector3.Distance(V1, V2);
			float dist2 = Vector3.Distance(V3, V4);
			float speedCurve = Mathf.InverseLerp(dist1, dist2, 0.5f);
			points[i + 1].position = Utils.CatmullRom(V1, V2, V3, V4, 0.5f);
		}
	}


	/// <summary>
	/// Caches every Route in the scene on first call, and again once a cached one is destroyed
	/// (the scene was reloaded); routes added later are not seen.
	/// </summary>
	public static Route GetNearestRoute(Vector3 pos)
	{
        Debug.LogError("GetNearestRoute");
		if (TotalRoutes == null || TotalRoutes.Exists(r => r == null))
		{
			TotalRoutes = new List<Route>(FindObjectsOfType<Route>());
		}

		List<Transform> tempRouteList = new List<Transform>();

		foreach (Route r in TotalRoutes)
		{
			tempRouteList.Add(r.transform);
            Debug.Log(r.name);
		}
		Utils.TransformDistanceCompararer compararer = new Utils.TransformDistanceCompararer(pos);
		tempRouteList.Sort(compararer);

		// The nearest transform after sorting wins. With no Route in the scene, the list is empty
		// and indexing throws.
		return tempRouteList[0].GetComponent<Route>();
	}

	public void CreateVisualLine()
	{
		if (enabled)
		{
			for (int i = 0; i < points.Count - 1; i++)
			{

				GameObject point = Instantiate(PrefabDebug, points[i].position, Quaternion.identity);
				// A scene object named "Visual" must exist to parent each debug marker.
				GameObject visualObj = GameObject.Find("Visual");
				point.transform.SetParent(visualObj.transform);
			}

		}
	}

	void OnDrawGizmos()
	{
		if (enabled)
		{
			for (int i = 0; i < points.Count - 1; i++)
			{

				Gizmos.color = gizmosColor;
				Gizmos.DrawLine(points[i].position, points[i + 1].position);
			}
		}
	}
}
