/*
 * Gaze control that turns VR speed mode on, hides its tutorial and deactivates its own object
 * after one use.
 */
using UnityEngine;
using TrainSimulator.UI;
using UnityEngine.UI;

public class VRSpeed : VRCabine {
	public Image tutor;
	public override void StartAction()
	{
		base.StartAction ();
	}
	public override void Success()
	{
		base.Success ();
		UISpeedLeveler.VRSpeedMode = true;
		tutor.enabled=false;
		this.gameObject.SetActive (false);
	}
}
