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
        // Modulo curve.length loops the time over the curve's length.
        val = curve.Evaluate(Time.timeSinceLevelLoad % curve.length);
        col.a = val;
        mat.color = col;
    }
}
