/*
 * Turns a needle around InputAxis by speed over max speed; half max speed sits midway between
 * StartHandle and EndHandle, and overspeed passes EndHandle.
 */
using UnityEngine;

public class SpeedometerCircle : MonoBehaviour {

	public Transform HandleSpeed;
	public float StartHandle;
	public float EndHandle;
	public Vector3 InputAxis;
	private float temp;

	public SpeedometerCircle () {}

	void FixedUpdate () {
		temp = Mathf.LerpUnclamped(this.StartHandle, this.EndHandle, Train.player.trainController.speed/Train.player.trainController.maxSpeed);
		Vector3 angleAxis = InputAxis*temp;
		HandleSpeed.transform.localRotation = Quaternion.Euler(angleAxis);
	}
}
