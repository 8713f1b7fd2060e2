/*
 * Sets the Animator's Dance flag from the global PartyOn and PartyOff events. It listens only
 * while enabled, so a disabled object does not react.
 */
using UnityEngine;

/// <summary>
/// Управляет анииациями вечеринки
/// </summary>
public class PartySubscriber : MonoBehaviour
{
	Animator animC;

	void Awake ()
	{
		animC = GetComponent<Animator>();
	}

	void OnEnable ()
	{
		EventAgregator.AddListener("PartyOn", PartyOn);
		EventAgregator.AddListener("PartyOff", PartyOff);
	}

	void OnDisable ()
	{
		EventAgregator.RemoveListener("PartyOn", PartyOn);
		EventAgregator.RemoveListener("PartyOff", PartyOff);
	}

	void PartyOn ()
	{
		animC.SetBool("Dance", true);
	}

	void PartyOff ()
	{
		animC.SetBool("Dance", false);
	}
}
