/*
 * Seat trigger that snaps an inside passenger who is allowed to sit onto this transform; the seat
 * stays taken until that same passenger leaves the trigger.
 */
using UnityEngine;

public class SitPoint : MonoBehaviour
{

	public PassangerController sitPassanger;
	public bool awable = true;

	private void OnEnable()
	{
		
	}

	private void OnDisable()
	{
		
	}

	private void OnTriggerEnter(Collider col)
	{
		if(awable)
		{
			PassangerController pass = col.GetComponentInParent<PassangerController>();

			if(pass && pass.state == PassangerController.PState.inside)
			{
				if(pass.canSit)
				{
					pass.Sit(transform);
					awable = false;
					sitPassanger = pass;
				}
			}
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if(!awable)
		{
			PassangerController pass = col.GetComponentInParent<PassangerController>();

			// Other colliders leaving the trigger do not free the seat.
			if(pass == sitPassanger)
			{
				awable = true;
				sitPassanger = null;
			}
		}
	}

	void ExitPassangers()
	{
	}
}
