/*
 * Writes player speed times 3.6, truncated, then divided by KoefSpeed, to a TextMesh with one
 * decimal.
 */
using UnityEngine;

public class Speedometer : MonoBehaviour {

	TextMesh textmesh;

	public Speedometer () {}

	void Start () {
		textmesh = GetComponent<TextMesh>();
	}

	void FixedUpdate () {
		textmesh.text = string.Empty + ((int)(Train.player.trainController.speed * 3.6f) / UISpeedometer.Instance.KoefSpeed).ToString("N1");	

	}
}
