/*
 * Relays EventAgregator event IdEvent to the Events UnityEvent, listening only while enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class RecieveEvent : MonoBehaviour {
    public string IdEvent;
    public UnityEvent Events;

    public RecieveEvent() { }

    void OnEnable () {
        EventAgregator.AddListener(IdEvent, Action);
    }

	void OnDisable () {
        EventAgregator.RemoveListener(IdEvent, Action);
    }

    void Action()
    {
        Events.Invoke();
    }
}
