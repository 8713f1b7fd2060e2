/*
 * Switches a NavMeshAgent on when OpenDoors fires and off when CloseDoors fires, starting it off;
 * the listeners exist only between OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.AI;

public class DancePassanger : MonoBehaviour
{
	[SerializeField]
	private NavMeshAgent navAgent;

	private void OnEnable ()
	{
		if(navAgent == null)
		{
			navAgent = GetComponentInChildren<NavMeshAgent>();

			if(navAgent == null)
			{
				Debug.LogError("NavAgent Is Empty on DancePassanger" + transform.name);
				// If no agent is found, the component turns itself off before it registers any
				// listener.
				enabled = false;
				return;
			}
		}

		NavAgentOff();
		EventAgregator.AddListener("OpenDoors", NavAgentOn);
		EventAgregator.AddListener("CloseDoors", NavAgentOff);
	}

	private void OnDisable ()
	{
		EventAgregator.RemoveListener("OpenDoors", NavAgentOn);
		EventAgregator.RemoveListener("CloseDoors", NavAgentOff);
	}

	private void NavAgentOn()
	{
		navAgent.enabled = true;
	}

	private void NavAgentOff()
	{
		navAgent.enabled = false;
	}
}
