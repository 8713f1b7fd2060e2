using UnityEngine;

/// <summary>
/// Pulses a material's alpha along a looping curve.
/// </summary>
public class StationStopPointVizualizer : MonoBehaviour {
    public Material mat;
    public float speed;
    public AnimationCurve curve;
    float val;
    Color col;

	void Start () {
        col = mat.color;
	}
	
	void Update () {
        // Modulo the last key's time loops the time over the curve's duration.
        val = curve.Evaluate(Time.timeSinceLevelLoad % curve[curve.length - 1].time);
        col.a = val;
        mat.color = col;
    }
}
