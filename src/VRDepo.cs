/*
 * Gaze control that loads the level named menu once its fill completes.
 */
using UnityEngine;
using TrainSimulator.UI;

public class VRDepo : VRCabine {

	public override void StartAction()
	{
		base.StartAction ();
	}
	public override void Success()
	{
		base.Success ();
		CustomLevelLoader.LoadLevel("menu");
	}
}
