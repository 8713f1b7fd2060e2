/*
 * Runs the main menu's three steps (main screen, train selection, map selection), tracked in
 * StatusMenu. PlayBtn either starts the tutorial or schedules DelaySelect and ActivePanel through
 * Invoke; these switch to train selection, move the camera and slide in the level panel.
 * GoToMapSelect moves on to maps, and BackBtn closes one overlay or returns everything to main.
 * The chosen map is stored in preferences through MapSelect and turned into the scene name that
 * GoToLevel loads.
 */
using UnityEngine;

public class MenuController : MonoBehaviour 
{
	public Transform levelPointTo;
	public Transform levelPointFrom;
	/// <summary>
	/// Camera target points; ChangeCamPos reads only posCam[0].
	/// </summary>
	public Transform[] posCam = new Transform[4];
	public Animator[] santaDance;
	public CutScenesMenu CutSceneScript;
	public GameObject LevelContainer;
	public GirlPlayButtonControl gpB;
	public TweenTransform  BackTween, Girl;
	public TweenRotation rotationCam;
	public TweenAlphaCanvas LogoGame;
	public GameObject TrainChooseGUI;

	public TweenPosition tweenCam;
	public Transform  CameraTransform;
	public GameObject  CanvasSelectTrains, CanvasSelectMaps, InfoBtn, NextButton;
	public MenuScores scoresController;
	public GameObject TrainsUI, MapsContainer, NextBtnMap;
	public GameObject BioContainer;
	public ColorChangerController ColorController;
	public GameObject TrainPanel, Shop, NameContainer, Info, SelectWindow, AlarmWindow;
	public GameObject[] StartBtns;
	public GameObject LockWindow;

	/// <summary>
	/// Backed by the playerMap preference with default 0, so the choice persists between sessions.
	/// </summary>
	public int MapSelect
	{
		get { return PlayerPrefsHelper.GetInt("playerMap", 0); }
		set { PlayerPrefsHelper.SetInt("playerMap", value); }
	}

	/// <summary>
	/// Camera position captured in Start, which BackBtn tweens back to.
	/// </summary>
	private Vector3 currentPosCam;
	public int currentMap;
	/// <summary>
	/// Scene loaded by GoToLevel. It starts as game0 and is changed only by ClickMap on an unlocked
	/// map; map 2, for example, gives game2.
	/// </summary>
	private string nameScene;

	public enum statusMenu
	{
		main,
		selectTrains,
		selectMap
	}
	public statusMenu StatusMenu;

	public static MenuController Instance;
	int stateNum = 1;

	void Start () 
	{
		Instance = this;

		StatusMenu = statusMenu.main;


		currentPosCam = CameraTransform.localPosition;
		currentMap = 0;
		LockWindow.SetActive (false);

		// firstLaunch goes from 0 to 1 in ActivePanel, then from 1 to 2 here on the next menu
		// start; a value of 2 is left as it is.
		if(PlayerPrefsHelper.GetInt("firstLaunch", 0) == 1){
						PlayerPrefsHelper.SetInt("firstLaunch", 2);
				}

		nameScene = "game0";
		EventAgregator.Invoke ("SpecialMusicOff");
	}

	void AdvertismentRemove()
	{
		if (GetRemove.Instance != null) {
			if (GetRemove.Instance.MinuteGone ()) {
				GetRemove.Instance.OpenWindow ();
			}
		}
	}

	void ChangeCamPos(int i)
	{
		// Tweens from the camera's current position, so a move that was cut short continues from
		// where it stopped instead of jumping.
		tweenCam.from = new Vector3(CameraTransform.localPosition.x, CameraTransform.localPosition.y, CameraTransform.localPosition.z);
		tweenCam.to   = new Vector3(posCam[0].localPosition.x, posCam[0].localPosition.y, posCam[0].localPosition.z);
		tweenCam.ResetToBeginning();
		tweenCam.PlayForward();
	}

	/// <summary>
	/// Re-shows the canvas for the current selection step, and EnableBlur hides the same objects.
	/// On the main screen both do nothing.
	/// </summary>
	public void ResumeBlur()
	{
		if (StatusMenu == statusMenu.selectTrains) {
			CanvasSelectTrains.SetActive (true);
			NextButton.SetActive (true);
		} else if (StatusMenu == statusMenu.selectMap) {
			CanvasSelectMaps.SetActive (true);
		} else
			return;
	}

	public void EnableBlur()
	{
		if (StatusMenu == statusMenu.selectTrains) {
			CanvasSelectTrains.SetActive (false);
			NextButton.SetActive (false);
		} else if (StatusMenu == statusMenu.selectMap) {
			CanvasSelectMaps.SetActive (false);
		} else
			return;
	}
	
	public void PlayBtn()
	{
		SoundPlayer.Instance.PlayClick();
		Girl.PlayForward ();

		// DelaySelect runs after 1.7 s and ActivePanel after 2.7 s, so the state changes after the
		// Girl tween starts and the panel follows one second later.
		if (!FirstLaunchManager.Instance.NeedTutor) {
			Invoke ("DelaySelect", 1.7f);
			Invoke ("ActivePanel", 2.7f);
			
			foreach (GameObject s in StartBtns) {
				s.SetActive (false);
			}

		} else {
			FirstLaunchManager.Instance.StartTutorial();
		}


	}

	void DelaySelect()
	{
		// Must be set before ActivePanel runs, because ActivePanel only shows the train UI in this
		// state.
		StatusMenu = statusMenu.selectTrains;
		LockWindow.SetActive (true);
		EventAgregator.Invoke ("PlayBtn");
		ChangeCamPos(0);
	}

	void ActivePanel()
	{
		// Slides the level panel from levelPointFrom to levelPointTo; BackBtn swaps the two points
		// to slide it back.
		BackTween.from = levelPointFrom;
		BackTween.to = levelPointTo;
		BackTween.ResetToBeginning ();
		BackTween.PlayForward ();

		if(StatusMenu == statusMenu.selectTrains){
			InfoBtn.SetActive(true);
			TrainsUI.SetActive(true);
			NextButton.SetActive(true);

			// Marks the first launch done under the key Start reads.
			if(PlayerPrefsHelper.GetInt("firstLaunch", 0) == 0)
			{
				PlayerPrefsHelper.SetInt("firstLaunch", 1);
				PlayerPrefs.Save();
			}
		}

	}

	public void OpenInfo()
	{
		NameContainer.SetActive (true);
		Info.SetActive (true);
		AnalyticsGame.SelectViewMenu (2);
	}

	public void OpenShop()
	{
		Shop.SetActive (true);
	}

	/// <summary>
	/// Each press closes only the topmost layer: first the bio view, then the colour picker, and
	/// only after that the full return to the main screen.
	/// </summary>
	public void BackBtn()
	{
		if (BioContainer.activeSelf) {
			BioContainer.SetActive(false);
			TrainPanel.SetActive(true);
			return;
		}

		if (ColorController.isActive) {
			ColorController.Deactivate();
			return;
		}

		scoresController.disableLock ();
		LogoGame.PlayReverse ();
		Girl.ResetToBeginning ();
		gpB.Replay ();
		foreach (GameObject s in StartBtns) {
			s.SetActive (true);
		}

		if (StatusMenu == statusMenu.selectMap) {
			MapsContainer.SetActive (false);
			CanvasSelectMaps.SetActive (false);
			BackTween.from = levelPointTo;
			BackTween.to = levelPointFrom;
			BackTween.ResetToBeginning ();
			BackTween.PlayForward ();
			CDebug.Log ("SelectMap", null);
		}
		if (StatusMenu == statusMenu.selectTrains) {
			CanvasSelectTrains.SetActive (false);
			InfoBtn.SetActive (false);
			FrontCamera.Instance.Reset();
			BackTween.from = levelPointTo;
			BackTween.to = levelPointFrom;
			BackTween.ResetToBeginning ();
			BackTween.PlayForward ();
			CDebug.Log ("SelectTrains", null);
		}
		
		// Reset after both branches above, since they test the old state.
		StatusMenu = statusMenu.main;

			tweenCam.from = new Vector3(CameraTransform.localPosition.x, CameraTransform.localPosition.y, CameraTransform.localPosition.z);
		tweenCam.to   = new Vector3(currentPosCam.x, currentPosCam.y, currentPosCam.z);
		tweenCam.ResetToBeginning();
		tweenCam.PlayForward();	
		rotationCam.ResetToBeginning();
		NextButton.SetActive(false);
		NextBtnMap.SetActive(false);
	}

	public void ClickMap(int i)
	{
		// checkMap always updates the preview and line data, but MapSelect and nameScene change
		// only for an unlocked map, so a locked map keeps the earlier choice.
		if(scoresController.checkMap(i))
		{
			MapSelect = i;
			nameScene =("game" + i);
		}
	}

	public void ActiveInfoBtn()
	{
		if(StatusMenu == statusMenu.selectTrains)
		{
			InfoBtn.SetActive(true);
		}
	}

	public void OpenInfoScroll()
	{
		CutSceneScript.SelectTrainCut(0);
		SoundPlayer.Instance.PlayClick();
		AnalyticsGame.SelectViewMenu (2);
	}

	public void GoToMapSelect()
	{
		InfoBtn.SetActive(false);
		NextButton.SetActive(false);
		CanvasSelectTrains.SetActive(false);
		CanvasSelectMaps.SetActive(true);
		MapsContainer.SetActive(true);
		StatusMenu = statusMenu.selectMap;
		
		// Sets map 0 directly; the ClickMap(0) below runs checkMap again and also sets nameScene.
		scoresController.checkMap(0);
		MapSelect = 0;
		
		NextBtnMap.SetActive(true);
		ClickMap(0);
	}

	public void SettingsOn()
	{
		AnalyticsGame.SettingsClick ();
	}

	public void SettingsOff()
	{
		TrainChooseGUI.SetActive(true);
		LevelContainer.SetActive(true);
	}

	public void OpenSelectMode()
	{
		SelectWindow.SetActive(true);
	}

	public void AlarmWindowMode()
	{
		AlarmWindow.SetActive(false);
	}

	public void SelectMode()
	{
		Stats.SetModeGame(1);
		AnalyticsGame.SelectMode(1);
		GoToLevel();
	}

	public void GoToLevel()
	{
		NYMusic.Instance.game = true;
		
		Stats.SetGameTrain(TrainsManagerInterface.Instance.NameTrain);
		// Loads the last nameScene accepted by ClickMap; the interstitial is requested right after
		// the load call.
		CustomLevelLoader.LoadLevel (nameScene);

		AMEvents.Ad.Interstitial.Show ();
		AnalyticsGame.ShowADS ();
	}

	public void PlayClick()
	{
		SoundPlayer.Instance.PlayClick();
	}

	public void NextMap()
	{
		// Cycles maps 0..3: NextMap wraps from 3 to 0, and PrevMap wraps from 0 to 3.
		if (currentMap < 3) {
			currentMap ++;
		}else{
			currentMap = 0;
		}
		ClickMap (currentMap);
		SoundPlayer.Instance.PlayClick();
	}

	public void PrevMap()
	{
		if (currentMap > 0) {
			currentMap --;
		}else{
			currentMap = 3;
		}
		ClickMap (currentMap);
		SoundPlayer.Instance.PlayClick();
	}

	public void Set()
	{
		SoundPlayer.Instance.PlayClick();
	}
}
