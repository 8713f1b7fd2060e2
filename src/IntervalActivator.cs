/*
 * Every TimeBetween seconds after StartDelay, flips all Objects together based on the first
 * object's state, so mixed states end up all on or all off.
 */
using UnityEngine;

public class IntervalActivator : MonoBehaviour {	
	public GameObject[] Objects;
	public float TimeBetween,StartDelay;

	
	void OnEnable() {
		InvokeRepeating("Check",StartDelay, TimeBetween);
	}
	
	void OnDisable() {
		CancelInvoke("Check");
	}
	
	void Check() {
		if (Objects[0].activeSelf) {
			foreach (var item in Objects) {
				item.SetActive(false);
			}
		}
		else {
			foreach (var item in Objects) {
				item.SetActive(true);
			}
		}
	}
}
