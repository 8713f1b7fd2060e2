/*
 * Shared scene helpers. They sort transforms by distance to a point, make an empty child object,
 * pick random vectors, and test whether a point is inside a collider, which random sampling inside
 * a collider relies on. They also evaluate a Catmull-Rom spline segment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public static class Utils {

    /// <summary>
    /// Give it to a sort to order transforms nearest-first from position; equal distances compare
    /// as 0.
    /// </summary>
    public class TransformDistanceCompararer : Comparer<Transform>
    {
        public Vector3 position;

        public TransformDistanceCompararer(Vector3 pos)
        {
            position = pos;
        }

        /// <summary>
        /// Squared distances are compared so no square root is needed.
        /// </summary>
        public override int Compare(Transform x, Transform y)
        {
            var dist1 = (position - x.position).sqrMagnitude;
            var dist2 = (position - y.position).sqrMagnitude;
            return dist1.CompareTo(dist2);
        }
    }

    public static GameObject CreateEmpty(Transform parent)
    {
        GameObject t = new GameObject();
        // With no parent, the object stays at the origin with the default name and no parent. With
        // one, it becomes a child placed at the parent's position and named after it with "_t".
        if(parent)
        {
            t.transform.parent = parent;
	        t.transform.position = parent.position;
	        t.name = parent.name + "_t";
        }

        return t;
    }

    public static Vector3 RandomVector3(float range)
    {
        // Each axis is drawn on its own in [-range, range], so the points fill a cube, not a
        // sphere.
        return new Vector3(UnityEngine.Random.Range(-range, range), UnityEngine.Random.Range(-range, range), UnityEngine.Random.Range(-range, range));
    }

    //определяем точку внутри коллайдера или на его поверхности?
    public static bool IsInside(Collider test, Vector3 point)
    {
        // A ray goes from the point toward the bounds center and stops at the center.
        // Collider.Raycast does not hit from inside, so no hit means the point is inside. This
        // assumes the bounds center lies inside the collider itself.
        Vector3 center = test.bounds.center;
        Vector3 direction = center - point;

        Ray ray = new Ray(point, direction);
        RaycastHit hitInfo;
        bool hit = test.Raycast(ray, out hitInfo, direction.magnitude);

        return !hit;
    }

    /// <summary>
    /// Picks a point evenly inside the axis-aligned bounds. A point that IsInside rejects is thrown
    /// away and the method calls itself again, adding a stack frame for each try.
    /// </summary>
    public static Vector3 GetRandomPositionInsideCollider(Collider col)
    {
        Vector3 point = col.bounds.center;
        point += new Vector3(
            UnityEngine.Random.Range(-col.bounds.size.x / 2, col.bounds.size.x / 2),
            UnityEngine.Random.Range(-col.bounds.size.y / 2, col.bounds.size.y / 2),
            UnityEngine.Random.Range(-col.bounds.size.z / 2, col.bounds.size.z / 2)
        );
        if (IsInside(col, point))
            return point;
        else
            return GetRandomPositionInsideCollider(col);//если рандомная точка не попала в коллайдер, то запускаем по новой нашу функцию. По логике и редко крашит - обращайте внимание.
    }

    /// <summary>
    /// Uniform Catmull-Rom between _P1 and _P2: _i = 0 gives _P1 and _i = 1 gives _P2, while _P0
    /// and _P3 only shape the tangents.
    /// </summary>
    public static Vector3 CatmullRom(Vector3 _P0, Vector3 _P1, Vector3 _P2, Vector3 _P3, float _i)
    {
        return 0.5f * ((2f * _P1) + (-_P0 + _P2) * _i + (2f * _P0 - 5f * _P1 + 4f * _P2 - _P3) * _i * _i + (-_P0 + 3f * _P1 - 3f * _P2 + _P3) * _i * _i * _i);
    }
}
