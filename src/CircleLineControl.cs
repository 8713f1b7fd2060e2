/*
 * Each frame consumes the reset flag set on StationEnter and re-arms the linked TTrigger by
 * setting its activated flag.
 */
using UnityEngine;

public class CircleLineControl : MonoBehaviour {

    public TTrigger trigger;
    public StationEnter se;

    void Update()
    {
        if (se.reset)
        {
            se.reset = false;
            triggerReset();
        }
    }

    void triggerReset()
    {
        trigger.activated = true;
        CDebug.Log("Все збс");
    }
}
