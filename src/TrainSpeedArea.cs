/*
 * Trigger zone that sets the current speed limit when the player's train enters. Every settings
 * entry whose forward flag matches the train's direction is applied, so the last match wins.
 */
using UnityEngine;

[RequireComponent (typeof(Collider))]
public class TrainSpeedArea : MonoBehaviour {

	[System.Serializable]
	public class Settings{
		public bool forward;
		public TrainSpeedControlManager.SpeedLimit speedLimit;
	}
	public Settings[] settings;

	public TrainSpeedArea () {}

	void OnTriggerEnter(Collider col){
		Train train = (col.GetComponentInParent<Train>());
		if(train && Train.player == train){
			for (int i = 0; i < settings.Length; i++) {
				if(settings[i].forward == train.trainController.follower.forward){
					TrainSpeedControlManager.Instance.currentSpeedLimit = settings[i].speedLimit;
				}
			}
		}
	}
}
