using UnityEngine;

public class CameraSwitcher : MonoBehaviour
{
	public bool setState;

	public GameObject rain;

	private void OnTriggerEnter(Collider col)
	{
		// Reacts only to colliders that belong to a train controller.
		TrainUserControls componentInParent = col.GetComponentInParent<TrainUserControls>();
		if (componentInParent)
		{
			// A false state forces the inside view, and the rain object is toggled with the camera
			// permission.
			if (!setState)
			{
				componentInParent.GoInside();
			}
			componentInParent.canSwitchCamera = setState;
			rain.SetActive(setState);
		}
	}
}
