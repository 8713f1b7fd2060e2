/*
 * Sends KeyInEvent as the payload of event idEvent through EventAgregator.
 */
using UnityEngine;

public class MultipleEvent : MonoBehaviour {

    public string idEvent;
    public int KeyInEvent;

    public MultipleEvent() { }

    public void SendParam() {
        EventAgregator.Invoke(idEvent, KeyInEvent);
    }
}
