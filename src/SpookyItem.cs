/*
 * On enable, if a SpookyManager exists, may randomly show MindFuck with a sound, hiding it after
 * TimeSee seconds.
 */
using UnityEngine;


public class SpookyItem : MonoBehaviour {
	public float ChanceBeAlive;
	public float TimeSee;

	public GameObject MindFuck;
	public bool StartSpook;

	void OnEnable() {
		if (SpookyManager.Instance != null) {
			RandomChoice();
		}
	}

	void RandomChoice() {
		// The integer Range gives 0..99, so ChanceBeAlive 70 shows the object for rolls 71..99, 29
		// times in 100.
		float rand = Random.Range(0, 100);
		if (rand > ChanceBeAlive) {
			MindFuck.SetActive(true);
			RandomSound();
			Invoke("comedown", TimeSee);
		}

	}

	void RandomSound() {
		int i = Random.Range(0, 3);

		switch (i) {
			case 0:
				SoundPlayer.Instance.Play("string", 2f);
				break;
			case 1:
				SoundPlayer.Instance.Play("scream_female", 2f);
				break;
			case 2:
				SoundPlayer.Instance.Play("scream_male", 2f);
				break;
			default:
				SoundPlayer.Instance.Play("string", 2f);
				break;
		}
	}

	void comedown() {
		MindFuck.SetActive(false);
	}

}
