/*
 * Only holds a cursor Transform and a rolling time value, with no behaviour.
 */
using UnityEngine;

public class DailyPrize : MonoBehaviour
{

    public Transform Cursor;
    public float TimeRooling;
}
