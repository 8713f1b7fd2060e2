/*
 * Destroys its own object when any trigger collider enters it.
 */
using UnityEngine;

public class LightsTrain : MonoBehaviour {

    public bool Depo;

    public LightsTrain() { }

    void OnTriggerEnter()
    {
        Destroy(gameObject);
    }
}
