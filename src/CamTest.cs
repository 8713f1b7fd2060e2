/*
 * Records the yaw of Transform t at Start. CalibrateYAngle then stores how far that yaw has
 * drifted and zeroes the yaw, leaving pitch and roll as they are.
 */
using UnityEngine;

public class CamTest : MonoBehaviour
{
    public Transform t;
    public float calibrationYAngle;
    public float initAngle;
    void Start()
    {
        calibrationYAngle = 0;
        initAngle = t.eulerAngles.y;
    }

    void Update()
    {
        
    }

    public void CalibrateYAngle()
    {
        calibrationYAngle = t.eulerAngles.y - initAngle;
            t.eulerAngles = new Vector3(t.eulerAngles.x, 0, t.eulerAngles.z);
    }
}
