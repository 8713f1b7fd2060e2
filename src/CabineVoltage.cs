/*
 * Rotates two cabin needles by the player train's speed over max speed, mapping that ratio onto
 * StartHandle..EndHandle around InputAxis each frame while the menu is in its normal state; the
 * second needle uses half the ratio.
 */
using UnityEngine;

public class CabineVoltage : MonoBehaviour {

	public Transform Param1;
	public Transform Param2;
	public float StartHandle;
	public float EndHandle;
	public Vector3 InputAxis;
	private float voltageParam;

	public CabineVoltage () {}

	void Start () {}

	void Update(){
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal) {
			voltageParam = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
			float angle = Mathf.LerpUnclamped(this.StartHandle, this.EndHandle, voltageParam);
			Vector3 angleAxis = InputAxis*angle;
			Param1.transform.localRotation = Quaternion.Euler(angleAxis);

			angle = Mathf.LerpUnclamped(this.StartHandle, this.EndHandle, voltageParam/2f);
			angleAxis = InputAxis*angle;
			Param2.transform.localRotation = Quaternion.Euler(angleAxis);
		}
	}
}
