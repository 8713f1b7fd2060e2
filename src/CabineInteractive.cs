/*
 * Fills cabin dial images from the player train's speed and eases a route bar toward progress. The
 * speed dial shows speed over max speed and the voltage arc half of that, updated only while the
 * game menu is in its normal state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CabineInteractive : MonoBehaviour {

	public static CabineInteractive Instance;
	public Image SpeedLeft; // Круг
	public Image Voltage; // Дуга
	public Image Route;

	public CabineInteractive () {}

	void Awake () {
		Instance = this;

		if (Route != null) {
			Route.fillAmount = 0f;
		}
	}

	void FixedUpdate () {
		if(SpeedLeft != null && Voltage != null && NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal){
			SpeedLeft.fillAmount = Train.player.trainController.speed / Train.player.trainController.maxSpeed;
			Voltage.fillAmount = SpeedLeft.fillAmount / 2f;
		}
	}

	public void CheckRoute(int i, int n){
		if (Route != null) {
			StopAllCoroutines ();
			StartCoroutine (LerpFillRoute (i, n));
		}
	}
	System.Collections.IEnumerator LerpFillRoute(int i, int n){
		float t = 0;
		while (t <= 1)
		{
			// The float cast avoids integer division, so i = 3 and n = 4 give a target of 0.75.
			Route.fillAmount = Mathf.Lerp(Route.fillAmount, (float) (i) / n, t);
			t += Time.deltaTime * TrainController.Instance.speed/100f;
			yield return null;
		}
	}
}
