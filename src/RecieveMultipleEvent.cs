/*
 * Listens to event IdEvent while enabled and branches on its payload.
 */
using UnityEngine;
using UnityEngine.Events;

public class RecieveMultipleEvent : MonoBehaviour {
    public string IdEvent;
    public int KeyObject;
    public UnityEvent EventsEqual;
    public UnityEvent EventsNotEqual;

    public RecieveMultipleEvent() { }

    void OnEnable()
    {
        EventAgregator.AddListener(IdEvent, ReceiveObj);
    }

    void OnDisable()
    {
        EventAgregator.RemoveListener(IdEvent, ReceiveObj);
    }

    void ReceiveObj(object inputObj)
    {
        // The payload is cast to int; a value matching KeyObject fires EventsEqual, and any other
        // value fires EventsNotEqual.
        if (KeyObject != (int)inputObj)
        {
            EventsNotEqual.Invoke();
            return;
        }       
        EventsEqual.Invoke();
    }
    
}
