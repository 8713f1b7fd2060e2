using UnityEngine;
using TrainSimulator.UI;

public class VRHorn : VRCabine {

	public override void StartAction()
	{
		base.StartAction ();
	}
	public override void Success()
	{
		base.Success ();
		// A completed gaze sounds the horn through Horn's VR entry.
		Horn.Instance.VRHorn ();
	}
}
