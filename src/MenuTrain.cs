/*
 * Turns the Lenses object on and off together with this train model.
 */
using System;
using UnityEngine;

public class MenuTrain : MonoBehaviour {

	public int Index;
	public GameObject Lenses;

	private void OnEnable()
	{
		Lenses.SetActive(true);
	}

	private void OnDisable()
	{
		Lenses.SetActive(false);
	}
}
