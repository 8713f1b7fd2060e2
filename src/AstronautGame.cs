/*
 * Shows Astro and hides Machinist when Stats reports color 3 for train "81-740", and the reverse
 * otherwise.
 */
using UnityEngine;

public class AstronautGame : MonoBehaviour {

	public GameObject Astro;
	public GameObject Machinist;
	// Use this for initialization
	void Start () {
		if (Stats.GetColorTrain("81-740") == 3) {
			Astro.SetActive(true);
			Machinist.SetActive(false);
		} else {
			Astro.SetActive(false);
			Machinist.SetActive(true);
		}
	}
}
