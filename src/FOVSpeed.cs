/*
 * Widens the camera's field of view with train speed, from 50 at rest to 60 at max speed; after
 * AutoStop it eases back toward 50 each frame.
 */
using UnityEngine;

public class FOVSpeed : MonoBehaviour
{

    private Camera cam;
    private bool NoAutostop;

    public FOVSpeed() { }

    void Start()
    {
        cam = gameObject.GetComponent<Camera>();
    }

    void Update()
    {      
            if (!NoAutostop)
            {
                cam.fieldOfView = 50f + TrainController.Instance.speed / TrainController.Instance.maxSpeed * 10;
            }
            else
            {
                cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 50f, Time.deltaTime);
            }
       
    }

    public void AutoStop() {
        NoAutostop = true;
    }


}
