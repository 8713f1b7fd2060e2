/*
 * Gaze control for the train doors that also drives the end-of-section flow. A completed gaze
 * either opens the end window and raises EndOnCall, when OpenChoose is set, or toggles the doors
 * through TrainUserControls. The static VREventItem.stateDoors tracks whether they are open.
 * Opening swaps VRMain for VRStation and re-arms the exit trigger five seconds later through
 * OpenTrigger. Closing swaps the two back.
 */
using UnityEngine;
using UnityEngine.UI;

public class VRDoors : VRCabine {

	public delegate void VREndOnSection();
	public delegate void VREndOffSection();
	/// <summary>
	/// Both events start with an empty handler, so raising them with no subscribers needs no null
	/// check; VREndWindow listens on EndOnCall.
	/// </summary>
	public static event VREndOnSection EndOnCall = delegate{};

	public static event VREndOffSection EndOffCall = delegate{};


	/// <summary>
	/// Set in Start so other gaze controls, such as the resume control, can call OpenDoors.
	/// </summary>
	public static VRDoors Instance;
	public Image TutorOut, TutorIn;
	public GameObject VRMain,VRStation, OutTrigger, EndWindow;
	void Start()
	{
		Instance = this;
	}
	void OnEnable()
	{
		TutorIn.enabled = true;
	}
	public override void StartAction()
	{
		base.StartAction ();
	}
	public override void Success()
	{
		base.Success ();
		// With OpenChoose set, the gaze ends the section instead of moving the doors.
		if (Train.player.trainUserController.OpenChoose == true) 
		{
			EndWindow.SetActive (true);
			EndOnCall (); CDebug.Log("Звонок пошел");
		} 
		else 
		{
			TrainUserControls.Instance.SwitchDoors ();
			// Going from closed to open hides the inward tutorial, disables the exit collider and
			// schedules OpenTrigger in 5 seconds.
			if (VREventItem.stateDoors == VREventItem.State.doorsClosed)
			{
				VREventItem.stateDoors = VREventItem.State.doorsOpen;
				TutorIn.enabled = false;
				OutTrigger.GetComponent<BoxCollider> ().enabled = false;

				if (Train.player.trainUserController.OpenChoose == false) 
				{
					Invoke ("OpenTrigger", 5f);
					VRMain.SetActive (false);
					VRStation.SetActive (true);
				}
			}
			else
			{
				VRMain.SetActive (true);
				VRStation.SetActive (false);
				VREventItem.stateDoors = VREventItem.State.doorsClosed;
				TutorOut.enabled = false;
			}
		}
	}
	/// <summary>
	/// Clears OpenChoose, hides the end window and clears EndSection before toggling the doors.
	/// Unlike Success, this path raises EndOffCall at once when the doors close.
	/// </summary>
	public void OpenDoors()
	{
		Train.player.trainUserController.OpenChoose = false;
		EndWindow.SetActive (false);
		GameController.Instance.EndSection = false;
		TrainUserControls.Instance.SwitchDoors ();
		if (VREventItem.stateDoors == VREventItem.State.doorsClosed)
		{
			VREventItem.stateDoors = VREventItem.State.doorsOpen;

			TutorIn.enabled = false;
			OutTrigger.GetComponent<BoxCollider> ().enabled = false;
			if (Train.player.trainUserController.OpenChoose == false) 
			{
				Invoke ("OpenTrigger", 5f);
				VRMain.SetActive (false);
				VRStation.SetActive (true);
			}
		}
		else
		{
			VRMain.SetActive (true);
			VRStation.SetActive (false);
			VREventItem.stateDoors = VREventItem.State.doorsClosed;
			TutorOut.enabled = false;
			EndOffCall ();
		}
	}
	/// <summary>
	/// Runs 5 seconds after the doors open: re-enables the exit collider, shows the outward
	/// tutorial and raises EndOffCall.
	/// </summary>
	void OpenTrigger()
	{
		OutTrigger.GetComponent<BoxCollider> ().enabled = true;
		TutorOut.enabled = true;
		CDebug.Log("Открыли триггер");
		EndOffCall ();
	}
}
