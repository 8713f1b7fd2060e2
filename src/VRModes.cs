/*
 * Switches between standard, VR and panorama views. Each button raises its static event, plays a
 * click, records the mode in the static state and shows or hides the standard-only objects. Start
 * defers SetMode by 0.2 seconds, and SetMode picks the starting mode from the saved game mode.
 * ResumeBtnChecker re-applies the current mode.
 */
using UnityEngine;
using TrainSimulator.UI;

public class VRModes : MonoBehaviour {

	public static VRModes Instance;

	public delegate void VRMode();
	/// <summary>
	/// Each event starts with an empty handler, so it can be raised with no subscribers and no null
	/// check.
	/// </summary>
	public static event VRMode VRModeOn = delegate{};

	public delegate void StandartMode();
	public static event StandartMode StandartViewOn = delegate{};

	public delegate void ViewPanorama();
	public static event ViewPanorama PanoramaViewOn = delegate{};

	public delegate void CameraCalibrate();
	public static event CameraCalibrate CalibrationCall = delegate{};

	public enum State {  Standart = 0, VR = 1, Panorama = 2 }

	/// <summary>
	/// Shared across the scene; VREventItem and VRTrainHelper read it to decide VR-only behaviour.
	/// </summary>
	public static State state;

	[Header ("Контейнеры для Standart:")]
	public GameObject[] StandartObjects;
	/// <summary>
	/// Instance copy of the static state, updated by every button.
	/// </summary>
	public VRModes.State publicState;
	void Start()
	{
		Instance = this;
		// The delay lets other objects set up before the mode is applied; VRBtn relies on
		// VREventItem.Instance being set.
		Invoke ("SetMode", 0.2f);
	}
	void SetMode()
	{
		switch (Stats.GetModeGame ()) 
		{
		// 0 is VR, 1 is standard, 2 is panorama, and any other value falls back to standard. VR
		// and panorama skip the cutscene and, except on prefab 6, turn on the cab light.
		case 0:
			VRBtn ();
			if(StartCutScene.Instance!=null)StartCutScene.Instance.Cancel();
			if(TrainSpawnManager.currentPrefab!=6)SwitchCabine.Instance.StartLightCab ();
			break;
		case 1:
			StandartBtn ();
			break;
		case 2:
			PanoramaBtn ();
			if(StartCutScene.Instance!=null)StartCutScene.Instance.Cancel();
			if(TrainSpawnManager.currentPrefab!=6)SwitchCabine.Instance.StartLightCab ();
			break;
		default:
			StandartBtn ();
			break;
		}
	}

	public void VRBtn()
	{
		VRModeOn();
		SoundPlayer.Instance.PlayClick();
		state = State.VR;
		publicState = state;
        // While the TriggerSpeed object is active, VR speed mode stays off; otherwise it is turned
        // on.
        if (VREventItem.Instance.TriggerSpeed.activeSelf)
            UISpeedLeveler.VRSpeedMode = false;
        else
            UISpeedLeveler.VRSpeedMode = true;

        // VR hides every standard-only object; standard and panorama show them again.
        foreach (GameObject g in StandartObjects) 
		{
			g.SetActive (false);
		}
	}
	public void StandartBtn()
	{
		StandartViewOn();
		SoundPlayer.Instance.PlayClick();
		state = State.Standart;
		publicState = state;
        UISpeedLeveler.VRSpeedMode = false;
        foreach (GameObject g in StandartObjects) 
		{
			g.SetActive (true);
		}
	}
	public void PanoramaBtn()
	{
		PanoramaViewOn ();
		SoundPlayer.Instance.PlayClick();
		state = State.Panorama;
		publicState = state;
        UISpeedLeveler.VRSpeedMode = false;
        foreach (GameObject g in StandartObjects) 
		{
			g.SetActive (true);
		}
	}
	public void Calibration()
	{
		CalibrationCall ();
	}
	/// <summary>
	/// Re-runs the button for the current mode, so the mode's event and the click sound fire again.
	/// </summary>
	public void ResumeBtnChecker()
	{
		switch (state) 
		{
		case State.Standart:
			StandartBtn ();
			break;
		case State.VR:
			VRBtn ();
			break;
		case State.Panorama:
			PanoramaBtn ();
			break;
		}
	}
}
