/*
 * Marks a route point as a station stop for one travel direction.
 */
using UnityEngine;

public class StationStopPoint : MonoBehaviour
{
    public bool forward;
}
