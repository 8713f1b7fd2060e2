/*
 * Sets up the tutorial level on Awake. It registers itself as the spawner, always chooses train
 * prefab 0, uses NumRouteLevel as the route, opens the matching map access flag and reports these
 * choices to analytics.
 */
using UnityEngine;

public class TutorialTrainSpawner : TrainSpawnManager {

	void Awake ()
	{
		TrainSpawnManager.Instance=this;
		
		// The saved train name is only logged; the prefab index is fixed to 0.
		string trainName = Stats.GetGameTrain();
		
		Debug.Log("LoadTrain=" + trainName);

		TrainSpawnManager.currentPrefab = 0;

		AnalyticsGame.SelectTrain(TrainSpawnManager.currentPrefab);

		TrainSpawnManager.currentSpawner = NumRouteLevel;

		AnalyticsGame.SelectLine(TrainSpawnManager.currentSpawner);

		// Routes 1 to 3 each set their own MapAccess flag; route 0 and any other value set none.
		switch (NumRouteLevel)
		{
		case 0:
			break;
		case 1:
			Stats.MapAccess2 = 1;
			break;
		case 2:
			Stats.MapAccess3 = 1;
			break;
		case 3:
			Stats.MapAccess4 = 1;
			break;
		}

		AnalyticsGame.StartLevel(TrainSpawnManager.currentSpawner);
	}
}
