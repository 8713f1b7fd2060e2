/*
 * Exposes the last awakened instance as Instance, so other code can read its transform.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSemaphor : MonoBehaviour {

    public static TrainSemaphor Instance;
    void Awake()
    {
        Instance = this;
    }
}
