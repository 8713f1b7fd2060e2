/*
 * Switches the projector objects with station events: EnterStation turns every object in
 * Projectors off and ExitStation turns them back on. The listeners are registered only while the
 * component is enabled, and LightZone reads tunnelIntensity.
 */
using UnityEngine;

public class TrainLights : MonoBehaviour
{
    public float tunnelIntensity = 6.4f;
    public float stationIntensity = 0; 
    public GameObject[] Projectors;
    // Use this for initialization
    void OnEnable()
    {
        EventAgregator.AddListener("EnterStation", DisableLights);
        EventAgregator.AddListener("ExitStation", ActiveLights);
        
    }


    void OnDisable()
    {
        EventAgregator.RemoveListener("EnterStation", DisableLights);
        EventAgregator.RemoveListener("ExitStation", ActiveLights);

    }
    
    public void ActiveLights()
    {
        foreach(GameObject go in Projectors)
        {
            go.SetActive(true);
        }
    }

    public void DisableLights()
    {
        foreach (GameObject go in Projectors)
        {
            go.SetActive(false);
        }
    }
}
