/*
 * Scales a vertical position tween with speed; at speed 20 it swings between -0.01 and 0.01.
 */
using UnityEngine;

public class QuakeSpeed : MonoBehaviour {

    public TweenPosition tP;
    public float koefCam;

    public QuakeSpeed() { }

    void FixedUpdate () {
        koefCam = 0.001f * TrainController.Instance.speed;
        tP.from = new Vector3(0, 0.5f * -koefCam, 0);
        tP.to = new Vector3(0, 0.5f * koefCam, 0);
    }
}
