/*
 * Gaze control that, on a completed fill, calls the cab-light action and then the light action of
 * SwitchCabine.
 */
using UnityEngine;

public class VRLight : VRCabine {

	public override void StartAction()
	{
		base.StartAction ();
	}
	public override void Success()
	{
		base.Success ();
		SwitchCabine.Instance.ActionCabineLight();
		SwitchCabine.Instance.ActionLight();
	}
}
