/*
 * Turns the door trigger on only while the train is stopped at a station in VR mode. It also
 * resets the shared door state to closed whenever enabled.
 */
using UnityEngine;

public class VREventItem : MonoBehaviour {

	public static VREventItem Instance;

	public enum State { doorsOpen = 0, doorsClosed = 1}

	[Header ("Триггеры:")]
	public GameObject TriggerSpeed;
	public GameObject TriggerDoors;
	public static State stateDoors;
	void OnEnable () 
	{
		Instance = this;
		stateDoors = State.doorsClosed;
	}
	void FixedUpdate()
	{
		if (GameController.Instance.IsTrainStopped && Train.player.currentStation && VRModes.Instance != null) 
		{
            if(VRModes.state == VRModes.State.VR)
                TriggerDoors.SetActive (true);
		} 
		else 
		{
			TriggerDoors.SetActive (false);
		}
	}
}
