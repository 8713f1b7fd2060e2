/*
 * Destroys its own object the first time anything enters its trigger.
 */
using UnityEngine;

public class EventSound : MonoBehaviour {
    public bool isStart;

    private void OnTriggerEnter()
    {
        Destroy(this.gameObject);
    }

}
