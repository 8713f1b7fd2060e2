/*
 * Base for tutorial steps: Activate and Deactivate call the onActivated and onDeactivated
 * callbacks, which start as no-ops.
 */
using UnityEngine;

public class baseTutorial : MonoBehaviour
{
	public System.Action onActivated = () => { return; };
	public System.Action onDeactivated = () => { return; };
	
	public virtual void Activate()
	{
		onActivated();
		Debug.Log(name);
	}

	public virtual void Deactivate()
	{

		onDeactivated();


	}
}
