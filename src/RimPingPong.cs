/*
 * Each frame, sets the renderer material's _RimValue to a value that bounces between 0 and 1 over
 * level time.
 */
using UnityEngine;

public class RimPingPong : MonoBehaviour {
    public Renderer rend;
    float autoRimTimer;

    private void Update()
    {
        if (rend)
        {
            autoRimTimer = Mathf.PingPong(Time.timeSinceLevelLoad, 1f);
            rend.material.SetFloat("_RimValue", autoRimTimer);
        }
    }

}
