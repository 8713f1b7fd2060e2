/*
 * Gaze control that plays a click, resumes the game and calls VRDoors.OpenDoors.
 */
using UnityEngine;

public class VRResume : VRCabine {

	public override void StartAction()
	{
		base.StartAction ();
	}
	public override void Success()
	{
		base.Success ();
		SoundPlayer.Instance.PlayClick();
		GameController.Instance.ResumeGame ();
		VRDoors.Instance.OpenDoors ();
	}
}
