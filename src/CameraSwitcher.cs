/*
 * A trigger zone. When a collider under a TrainUserControls enters, camera switching and the rain
 * object are both set to setState; a zone whose setState is false first moves the view inside.
 */
using UnityEngine;

public class CameraSwitcher : MonoBehaviour
{
	public bool setState;

	public GameObject rain;

	private void OnTriggerEnter(Collider col)
	{
		TrainUserControls controls = col.GetComponentInParent<TrainUserControls>();
		if (controls)
		{
			if (!setState)
			{
				controls.GoInside();
			}
			controls.canSwitchCamera = setState;
			rain.SetActive(setState);
		}
	}
}
