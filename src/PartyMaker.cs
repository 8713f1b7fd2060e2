using UnityEngine;

/// <summary>
/// Управляет анииациями вечеринки
/// </summary>
public class PartyMaker : MonoBehaviour
{
	/// <summary>
	/// Enabling this object starts dancing on every listening PartySubscriber.
	/// </summary>
	void OnEnable ()
	{
		EventAgregator.Invoke("PartyOn");
	}

	void OnDisable ()
	{
		EventAgregator.Invoke("PartyOff");
	}
}
