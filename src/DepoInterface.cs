/*
 * Drives a two-step selection screen that moves from choosing a train to choosing a level. The
 * arrow handlers step the index with wrap-around through DepoController, and SwapButtons then
 * shows either Play or Buy with the price, depending on availability. Play moves from train mode
 * to level mode, and from level mode loads the next scene. Back reverses each step. Update shows
 * Stats.Exp on the money label every frame.
 */
using UnityEngine;

public class DepoInterface : MonoBehaviour {
	
	/// <summary>
	/// Must be on the same GameObject, because Awake uses it at once.
	/// </summary>
	private DepoController controller;
	public enum Mode {trainChooser, levelChooser};

	public Mode currentMode;

	public GameObject buyButton;
	public GameObject playButton;

	public GameObject money;
	public GameObject levelChooserWidget;

	/// <summary>
	/// Looked up on first use and then cached.
	/// </summary>
	private UILabel buyLabel;
	private UILabel moneyLabel;

	/// <summary>
	/// ChooseTrain(0) runs before SwapButtons, because SwapButtons reads currentTrainNum and its
	/// availability.
	/// </summary>
	void Awake(){
		controller = GetComponent<DepoController> ();
		controller.ChooseTrain (0);
		SwapButtons ();
	}

	void Update(){
		if (!moneyLabel) {
			moneyLabel = money.GetComponentInChildren<UILabel> ();
		}
		moneyLabel.text = Stats.Exp.ToString ();
	}


	public void OnLeftButtonClick(){
		if (currentMode == Mode.trainChooser) {
			// Wraps backwards. With four prices, index 0 goes to 3.
			int i = controller.currentTrainNum - 1;
			if (i < 0)
				i = controller.trainPrices.Length - 1;
			controller.ChooseTrain (i);
		} else {
			int i = controller.currentLevelNum - 1;
			if(i < 0)
				i = controller.levelPrices.Length - 1;
			controller.ChooseLevel (i);
		}
		SwapButtons ();
	}

	public void OnRightButtonClick(){
		if (currentMode == Mode.trainChooser) {
			// Stepping right wraps to the first item after the last, using the price array length
			// as the count.
			int i = (controller.currentTrainNum + 1) % controller.trainPrices.Length;
			controller.ChooseTrain (i);
		} else {
			// Same wrap for levels. With three levels, index 2 goes to 0.
			int i = (controller.currentLevelNum + 1) % controller.levelPrices.Length;
			controller.ChooseLevel (i);
		}
		SwapButtons ();
	}

	public void OnPlayButtonClick(){
		if (currentMode == Mode.trainChooser) {
			ChangeMode (Mode.levelChooser);
		} else {
			// Loads the scene after this one in build order. Back in train mode loads the scene
			// before it.
			Application.LoadLevel (Application.loadedLevel+1);
		}
	}

	public void OnBackButtonClick(){
		if (currentMode == Mode.levelChooser) {
			ChangeMode (Mode.trainChooser);
		} else {
			Application.LoadLevel (Application.loadedLevel - 1);
		}
	}



	/// <summary>
	/// Entering level mode always resets the selection to level 0. Returning to train mode keeps
	/// currentTrainNum.
	/// </summary>
	void ChangeMode(Mode newMode){
		if (newMode == Mode.levelChooser) {
			levelChooserWidget.gameObject.SetActive (true);
			controller.ChooseLevel (0);
			currentMode = Mode.levelChooser;
		} else {
			levelChooserWidget.gameObject.SetActive (false);
			currentMode = Mode.trainChooser;
		}
	}

	/// <summary>
	/// Buys the shown item through Stats. Exp equal to the price is enough, and Exp 1000 against
	/// price 750 leaves 250. Re-choosing the item then applies it to the spawn manager, and
	/// SwapButtons replaces Buy with Play.
	/// </summary>
	public void OnBuyButtonClick(){
		if(currentMode == Mode.trainChooser){
			if(Stats.Exp >= controller.trainPrices[controller.currentTrainNum]){
				Stats.Exp -= controller.trainPrices[controller.currentTrainNum];
				Stats.MakeTrainAvailable(controller.currentTrainNum);
				controller.ChooseTrain(controller.currentTrainNum);
				SwapButtons();
			}
		}else if (currentMode == Mode.levelChooser) {
			if(Stats.Exp >= controller.levelPrices[controller.currentLevelNum]){
				Stats.Exp -= controller.levelPrices[controller.currentLevelNum];
				Stats.MakeLevelAvailable(controller.currentLevelNum);
				controller.ChooseLevel(controller.currentLevelNum);
				SwapButtons();
			}

		}
	}

	void SwapButtons(){

		if(!buyLabel){
				// Searches the buy button's children for a LocalizedUILabel and uses it as a
				// UILabel.
				buyLabel = buyButton.GetComponentInChildren(typeof(LocalizedUILabel)) as UILabel;
		}

		if (currentMode == Mode.trainChooser) {

			// Only one of the two buttons is active at a time, chosen by availability.
			if(Stats.IsTrainAvailable(controller.currentTrainNum)){
				buyButton.gameObject.SetActive(false);
				playButton.gameObject.SetActive(true);
			}else{		
				playButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
				buyLabel.text = controller.trainPrices[controller.currentTrainNum].ToString();
			}

		} else if (currentMode == Mode.levelChooser) {

			if(Stats.IsLevelAvailable(controller.currentLevelNum)){
				buyButton.gameObject.SetActive(false);
				playButton.gameObject.SetActive(true);
			}else{		
				playButton.gameObject.SetActive(false);
				buyButton.gameObject.SetActive(true);
				buyLabel.text = controller.levelPrices[controller.currentLevelNum].ToString();
			}


		}



	}
}
