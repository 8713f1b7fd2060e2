/*
 * On Start, times 1000 calls of each of two squared-distance helpers with a Stopwatch and logs
 * each tick count through LogError.
 */
using System.Diagnostics;
using UnityEngine;


public class TestDistanceOptimization : MonoBehaviour
{
    void Start()
    {
        Stopwatch d = new Stopwatch();
        d.Start();
        for (int i = 0; i < 1000; i++)
        {
            TestVector3Magnitude(v1, v2);
        }
        d.Stop();
        UnityEngine.Debug.LogError("2 = " + d.ElapsedTicks);


        Stopwatch f = new Stopwatch();
        f.Start();
        for (int i = 0; i < 1000; i++)
        {
            Vector3_SqrMagnitude(v1, v2);
        }
        f.Stop();
        UnityEngine.Debug.LogError("3 = " + f.ElapsedTicks);
    }

    Vector3 v1 = new Vector3(0, 1, 1);
    Vector3 v2 = new Vector3(100, 1000, 345);
    float TestVector3Magnitude(Vector3 vector1, Vector3 vector2)
    {
        // Reads the fields v1 and v2 rather than its parameters; the caller passes those same
        // fields, so both helpers give the same value.
        return (v1 - v2).sqrMagnitude;
    }

    float Vector3_SqrMagnitude(Vector3 vector1, Vector3 vector2)
    {
        // Computes component by component with no square root. For (0,1,1) and (100,1000,345) the
        // result is 10000 + 998001 + 118336 = 1126337.
        Vector3 result = new Vector3(vector1.x - vector2.x, vector1.y - vector2.y, vector1.z - vector2.z);

        return result.x * result.x + result.y * result.y + result.z * result.z;
    }
}
