/*
 * Refreshes the VR cab labels every physics step from the train, speedometer, semaphore and game
 * controller.
 */
using UnityEngine;
using TrainSimulator.UI;
using UnityEngine.UI;

public class VRIndicators : MonoBehaviour {

	public Text CurrentSpeed,CurSpeedMark,LimitSpeed,LimitSpeedMark,Passangers,PassangersOut;

	void FixedUpdate () 
	{
		// Raw speed is scaled by speedKoef and rounded; the limit is truncated to an int.
		CurrentSpeed.text = "" + Mathf.RoundToInt(Train.player.trainController.speed * UISpeedometer.Instance.speedKoef).ToString();
		CurSpeedMark.text = ""+ UISpeedometer.Instance.speedMetric;
		LimitSpeed.text = "" + (int)SemaphoreController.Instance.CurrentLimit;
		LimitSpeedMark.text = ""+CurSpeedMark.text;
		// Both passenger labels show passengers in the train over the target needed to win.
		Passangers.text= "" +GameController.Instance.passangersInTrain+" / "+  GameController.Instance.currentpassangersTransferedToWin;
		PassangersOut.text= "" +GameController.Instance.passangersInTrain+" / "+  GameController.Instance.currentpassangersTransferedToWin;
	}
}
