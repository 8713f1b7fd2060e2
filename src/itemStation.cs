using UnityEngine;

/// <summary>
/// A route point at a platform's edge: when the main follower reaches it, the platform's entry
/// (or exit, by the direction of travel) runs.
/// </summary>
public class itemStation : MonoBehaviour
{
    public StationEnter stationEnter;

    public void Activate()
    {
        stationEnter.StationFunction();
    }
}
