using UnityEngine;

/// <summary>
/// A route point at the depot: when the main follower reaches it, "EnterDepo" is raised (the
/// autopilot stops there and the crash rescue is won).
/// </summary>
public class ItemDepo : MonoBehaviour
{
    public void Activate()
    {
        EventAgregator.Invoke("EnterDepo");
    }
}
