/*
 * Handles train and level selection. A chosen train is shown either as a texture or as a
 * motionless 3D copy of its prefab, and a chosen level is shown as an image. Once Stats reports
 * the item available, the choice is written to TrainSpawnManager's static fields and the game
 * train is saved. The buy methods subtract the price from Stats.Exp, unlock the item and then
 * select it.
 */
using UnityEngine;
using System.Collections.Generic;

public class DepoController : MonoBehaviour {

	/// <summary>
	/// When true, SpawnTrain swaps the train texture. When false, it instantiates prefabs.
	/// </summary>
	public bool textureMode;

	/// <summary>
	/// Read only in 3D mode. It also spawns vagonPrefabs at the same index, attached at the train's
	/// vagonLink.
	/// </summary>
	public bool spawnVagons;

	//level - active level in current mode
	public int currentLevelNum;
	//train - active train in current mode
	public int currentTrainNum;

	public int currentPassangersCapacity;

	/// <summary>
	/// Indexed by train number, like trainPrefabs and trainTextures. DepoInterface uses this
	/// array's length as the number of trains to cycle through.
	/// </summary>
	public int[] trainPrices;
	public int[] levelPrices;
	
	//prefab lists used in 3D mode
	public List<Train> trainPrefabs;
	public List<Train> vagonPrefabs;

	//texture lists used in texture mode
	public Texture2D[] levelTextures;
	public UITexture levelImageHolder;
	public Texture2D[] trainTextures;
	public UITexture trainTextureHolder;

	public Train currentTrain;
	public Train currentVagon;

	/// <summary>
	/// The preview changes even for a locked train. The spawn manager and the saved game train
	/// change only when the train is available, so a locked choice leaves the last playable train
	/// in effect.
	/// </summary>
	public void ChooseTrain(int i){ //DEPO: выбор поезда в текущем режиме
		currentTrainNum = i;
		SpawnTrain (i);
		if (Stats.IsTrainAvailable (i)) {
			TrainSpawnManager.currentPrefab = i;
			// The ride's TrainSpawnManager picks its prefab by the train's saved name.
			Stats.SetGameTrain (trainPrefabs [i].NameTrain);
		}
	}

	public void ChooseLevel(int i){ //DEPO: выбор уровня в текущем режиме
		currentLevelNum = i;
		ShowLevelImage (i);
		if (Stats.IsLevelAvailable (i)) {
			TrainSpawnManager.currentSpawner = i;
		}
	}

	/// <summary>
	/// Charges trainPrices[currentTrainNum]. For example, Exp 500 and price 300 leaves 200 and
	/// unlocks train i, while Exp 200 does nothing.
	/// </summary>
	public void BuyTrain(int i){
		Debug.Log(string.Format("Buying train: money={0}; price={1}; diff={2}", Stats.Exp, trainPrices[currentTrainNum], Stats.Exp-trainPrices[currentTrainNum]));
		if(Stats.Exp - trainPrices[currentTrainNum] >= 0){
			Stats.Exp -= trainPrices[currentTrainNum];
			Stats.MakeTrainAvailable(i);
			ChooseTrain(i);
		}
	}

	public void BuyLevel(int i){
		if(Stats.Exp - levelPrices[currentLevelNum] >= 0){
			Stats.Exp -= levelPrices[currentLevelNum];
			Stats.MakeLevelAvailable(i);
			ChooseLevel(i);
		}
	}

	

	/// <summary>
	/// The previous train and vagon are destroyed first, so only one preview pair exists.
	/// DestroyImmediate removes them before the new instance appears in the same frame.
	/// </summary>
	void SpawnTrain(int i){

		if (textureMode) {

			trainTextureHolder.mainTexture = trainTextures[i];

		} else {

			if (currentTrain)
					DestroyImmediate (currentTrain.gameObject);
			if (currentVagon)
					DestroyImmediate (currentVagon.gameObject);

			// Placed 0.38 units above this object, with this object's rotation.
			currentTrain = Instantiate (trainPrefabs [i], new Vector3 (this.transform.position.x, this.transform.position.y + 0.38f, this.transform.position.z), this.transform.rotation) as Train;
			

			// Driving, route following, input, the camera and the lights are switched off, so the
			// preview stands still and does not take over the view.
			currentTrain.enabled = false;
			currentTrain.GetComponent<RouteFollower> ().enabled = false;
			currentTrain.GetComponentInChildren<TrainUserControls> ().enabled = false;
			currentTrain.GetComponentInChildren<TrainController> ().enabled = false;
			currentTrain.GetComponentInChildren<Camera> ().gameObject.SetActive(false);
			currentTrain.GetComponentInChildren<TrainLights> ().gameObject.SetActive(false);


			if (spawnVagons) {
				// Uses the same index i, so vagonPrefabs needs an entry for every train index
				// while spawnVagons is on.
				currentVagon = Instantiate (vagonPrefabs [i], currentTrain.vagonLink.position, currentTrain.vagonLink.rotation) as Train;
				
				currentVagon.enabled = false;
				currentVagon.GetComponent<RouteFollower> ().enabled = false;
				currentVagon.GetComponentInChildren<TrainController> ().enabled = false;
			}

		}
	}

	void ShowLevelImage(int i){
		levelImageHolder.mainTexture = levelTextures [i];
	}
}
