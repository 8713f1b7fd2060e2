/*
 * Toggles Obj's active state every timeRate seconds while this component is enabled, starting
 * immediately; disabling stops the toggling.
 */
using UnityEngine;

public class RateChanger : MonoBehaviour {

    public GameObject Obj;
    public float timeRate;

    public RateChanger() { }

    void OnEnable () {
        InvokeRepeating("Change",0, timeRate);
    }

    void OnDisable()
    {
        CancelInvoke("Change");     
    }

    void Change () {
        Obj.SetActive(!Obj.activeSelf);
    }
}
