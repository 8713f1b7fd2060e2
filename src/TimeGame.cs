/*
 * Reports the level's play time, in whole seconds since level load, to analytics as a win or a
 * fail; e.g. 125.7 seconds becomes 125.
 */
using UnityEngine;

public class TimeGame : MonoBehaviour {

	private float totalTime;
	
	void Start(){
		totalTime = 0;
	}
	
	public void SaveTime(bool Win){
		totalTime = Time.timeSinceLevelLoad;
		if (Win) {
			AnalyticsGame.SessionLevel((int)totalTime, TrainSpawnManager.currentSpawner);
		} else {
			AnalyticsGame.SessionLevelFail((int)totalTime, TrainSpawnManager.currentSpawner);
		}		
		CDebug.Log("TimeSessionSec = " + (int)totalTime, null);
	}
	
}
