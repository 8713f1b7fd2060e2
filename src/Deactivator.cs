/*
 * Turns its own GameObject off TimeDisable seconds after each time it is enabled.
 */
using UnityEngine;

public class Deactivator : MonoBehaviour
{
	public float TimeDisable;

	private void OnEnable()
	{
		// Cancelling first means re-enabling restarts the countdown instead of stacking a second
		// call.
		CancelInvoke("Disable");
		Invoke("Disable", TimeDisable);
	}

	private void Disable()
	{
		gameObject.SetActive(false);
	}
}
