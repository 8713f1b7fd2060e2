/*
 * Drives the train's throttle automatically through a small state machine: tunnel cruising,
 * braking into a station, dwelling there, leaving, and stopping for the depot. Event aggregator
 * messages (EnterStation, OpenDoors, CloseDoors, EnterDepo) assign `state`. For any state but
 * empty, the setter stops every coroutine, types a localized message into the console and starts
 * that state's coroutine. Each coroutine idles while `enable` is false and otherwise writes
 * `speed`, which is clamped to 0..1 and mirrored to the slider. Arrival, dwell and exit hand over
 * to each other until the train is back in the tunnel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AutopilotV1 : MonoBehaviour
{

	/// <summary>
	/// empty has no case in the state setter, so assigning it only stores the value and leaves
	/// running coroutines alone.
	/// </summary>
	public enum State { inTunnel, onStationEnter, onStationStay, onStationExit, onDepoEnter, empty }
	/// <summary>
	/// Set in Awake; StationStopTrain_MiniGame reads enable through it.
	/// </summary>
	public static AutopilotV1 Instance;
	public float stationTime = 15f;
	private float _speed;
	/// <summary>
	/// Countdown for the current dwell, lowered one whole unit per tick; it starts at 15 whatever
	/// stationTime says until the first reset.
	/// </summary>
	private float timeOnStation = 15f;
	public GameObject ChooseWindow;
	public GameObject PilotController;
	public GameObject ManualController;
	public GameObject CommandText;
	public TweenAlphaCanvas Lamp;
	public GameObject AutoPilotBtn;
	public Slider userSlider;
	public Button autopilotBtn;
	public Sprite autopilotEnable;
	public Sprite autopilotDisable;
	public Sprite autopilotEnableRu;
	public Sprite autopilotDisableRu;

	/// <summary>
	/// While false the state coroutines wait in place, so turning the pilot off pauses it without
	/// losing the state.
	/// </summary>
	public bool enable;

	/// <summary>
	/// Inspector mirror of the state, kept in step at every transition so OnValidate can replay it.
	/// </summary>
	public State publicState;
	State _state;

	Text MainTextConsole;


	/// <summary>
	/// Throttle in 0..1; the setter clamps the stored value and also writes the on-screen slider.
	/// </summary>
	public float speed {
		get {
			return _speed;
		}

		set {
			_speed = Mathf.Clamp01(value);
			userSlider.value = value;

		}
	}

	/// <summary>
	/// Assigning the state from the inspector runs the same setter as at runtime, so editing
	/// publicState restarts that state's coroutine; before OnEnable has found the console text
	/// (outside play mode) nothing runs.
	/// </summary>
	private void OnValidate() {
		if (MainTextConsole)
			state = publicState;
	}

	/// <summary>
	/// Setting the same state again restarts its coroutine and message from scratch;
	/// StopAllCoroutines here also ends any half-typed console text.
	/// </summary>
	public State state {
		set {
			_state = value;

			switch (_state) {
				case State.inTunnel:
					StopAllCoroutines();

					string mess = Localizator.GetString("pilot_calibration");

					SetTextConsole(mess);
					StartCoroutine(InTunnel());
					break;
				case State.onStationEnter:
					StopAllCoroutines();

					string mess1 = Localizator.GetString("pilot_stop");

					SetTextConsole(mess1);
					StartCoroutine(OnStationEnter());
					break;
				case State.onStationStay:
					StopAllCoroutines();

					string mess2 = Localizator.GetString("pilot_load");

					SetTextConsole(mess2);
					StartCoroutine(OnStationStay());
					break;
				case State.onStationExit:
					StopAllCoroutines();

					string mess3 = Localizator.GetString("pilot_start");

					SetTextConsole(mess3);
					StartCoroutine(OnStationExit());
					break;
				case State.onDepoEnter:
					Debug.Log("Остановка в указанной точке маршрута");
					StopAllCoroutines();

					string mess4 = Localizator.GetString("pilot_route");

					SetTextConsole(mess4);
					//Стоп
					StartCoroutine(OnDepoEnter());
					break;
				default:
					break;
			}
		}

		get {
			return _state;
		}
	}

	void OnEnable()
	{
		// Pairs with OnDisable. EndCutScene is subscribed later in StartInvokeCostil only when a
		// cutscene must end first, but OnDisable removes it either way.
		EventAgregator.AddListener("EnterStation", EnterStation);
		EventAgregator.AddListener("OpenDoors", StayOnStation);
		EventAgregator.AddListener("CloseDoors", Tunnel);
		EventAgregator.AddListener("EnterDepo", EnterDepo);
		EventAgregator.AddListener("ExitStation", SetBtnAuto);
		MainTextConsole = CommandText.GetComponent<Text>();
	}

	void OnDisable()
	{
		EventAgregator.RemoveListener("EnterStation", EnterStation);
		EventAgregator.RemoveListener("OpenDoors", StayOnStation);
		EventAgregator.RemoveListener("CloseDoors", Tunnel);
		EventAgregator.RemoveListener("EnterDepo", EnterDepo);
		EventAgregator.RemoveListener("EndCutScene", AutopilotEnable);
		EventAgregator.RemoveListener("ExitStation", SetBtnAuto);
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		// Setup runs one second after Start, so the tutorial and cutscene checks see the instances
		// that exist at that moment.
		Invoke("StartInvokeCostil", 1f);
	}

	void StartInvokeCostil() {
		//Обучение
		if (TutorialController.Instance != null) {
			// During a tutorial the saved choice is always reset to off; elsewhere a player with
			// no passengers and no saved choice also starts with it off.
			PlayerPrefsHelper.SetBool("Autopilot", false);
		} else {
			if (Stats.Passangers <= 0 && !PlayerPrefsHelper.HasKey("Autopilot")) {
				PlayerPrefsHelper.SetBool("Autopilot", false);
			}
		}
		// AutoPilotClick is only attached here, after the delay.
		autopilotBtn.onClick.AddListener(AutoPilotClick);
		//Включение
		if (PlayerPrefsHelper.GetBool("Autopilot", false)) {
			// With a cutscene present, enabling waits for EndCutScene; every branch starts the
			// machine in the tunnel state.
			if (StartCutScene.Instance == null) {
				AutopilotEnable();
				Tunnel();
			} else {
				Debug.Log("Ждать конца кат сцены");
				EventAgregator.AddListener("EndCutScene", AutopilotEnable);
				Tunnel();
			}
		} else {
			AutopilotDisable();
			Tunnel();
		}
	}

	void Tunnel() {

		state = State.inTunnel;
		publicState = State.inTunnel;
	}


	/// <summary>
	/// Per-frame cruise control toward the recommended speed. Above it the throttle drops 0.01 a
	/// frame but stops lowering once at or below 0.1. Within 2 units below it eases toward
	/// recommendation/maxSpeed. Further below it rises 0.01 a frame. Example: recommendation 40,
	/// maxSpeed 80, train at 39 gives target 0.5.
	/// </summary>
	IEnumerator InTunnel() {

		while (!enable) {
			yield return null;
		}


		while (true) {

			// Checked on every pass, so the loop stalls instead of throwing while Train.player is
			// null.
			while (Train.player == null) {
				yield return null;
			}


			if (Train.player.trainController.speed > TrainSpeedControlManager.Instance.speedRecomendation) {
				if (speed > 0.1f) {
					speed -= 0.01f;
				}

			}
			else if (Mathf.Abs(Train.player.trainController.speed - TrainSpeedControlManager.Instance.speedRecomendation) < 2f){
				float temp = Mathf.InverseLerp(0, Train.player.trainController.maxSpeed, TrainSpeedControlManager.Instance.speedRecomendation);
				speed = Mathf.Lerp(speed, temp, Time.deltaTime);

			} else if (Train.player.trainController.speed < TrainSpeedControlManager.Instance.speedRecomendation) {
				speed += 0.01f;
			}
			yield return null;
		}

	}

	/// <summary>
	/// Stops the state coroutine without changing state, so enabling can restart it. A button
	/// hidden during arrival or dwell comes back only when ExitStation calls SetBtnAuto.
	/// </summary>
	public void AutopilotDisable()
	{
		StopAllCoroutines();

		if (state == State.onStationEnter || state == State.onStationStay) {
			AutoPilotBtn.SetActive(false);
		}


		PilotController.GetComponent<TweenTransform>().PlayReverse();
		ManualController.GetComponent<TweenTransform>().PlayForward();
		enable = false;
		// Tutorialassist receives true when the pilot turns off and false when it turns on.
		if (PlayerPrefsHelper.GetBool("Tutorialassist", false)) {
			EventAgregator.Invoke("Tutorialassist", true);
		}
		// Persisted so the next StartInvokeCostil restores this choice.
		PlayerPrefsHelper.SetBool("Autopilot", false);
		if (Localizator.defaultLanguage == SystemLanguage.Russian) {
			autopilotBtn.image.sprite = autopilotDisableRu;
		} else{
			autopilotBtn.image.sprite = autopilotDisable;
		}
	}
    
	public void SoundAuto() {
		if (enable) {
			SoundPlayer.Instance.Play("OpenAuto"); 
		} else{
			SoundPlayer.Instance.Play("CloseAuto");
		}
	}

	public void AutopilotEnable()
	{
		// The last call on each tween decides its direction: pilot panel forward, manual panel
		// reversed, the opposite of AutopilotDisable.
		PilotController.GetComponent<TweenTransform>().PlayReverse();
		ManualController.GetComponent<TweenTransform>().PlayForward();
		PilotController.GetComponent<TweenTransform>().PlayForward();
		ManualController.GetComponent<TweenTransform>().PlayReverse();
		StopAllCoroutines();
		enable = true;
		if (PlayerPrefsHelper.GetBool("Tutorialassist", false)) {
			EventAgregator.Invoke("Tutorialassist", false);
		}
		// Reassigning the state to itself restarts its coroutine now that enable is already true.
		state = state;
		PlayerPrefsHelper.SetBool("Autopilot", true);
		if (Localizator.defaultLanguage == SystemLanguage.Russian) {
			autopilotBtn.image.sprite = autopilotEnableRu;
		} else{
			autopilotBtn.image.sprite = autopilotEnable;
		}
	}

	public void AutoPilotClick() {
		if (enable) {
			AutopilotDisable();
		} else {
			AutopilotEnable();
		}
	}

	void Update()
	{
	}

	bool stop;

	/// <summary>
	/// Logs the measured stopping distance from the current speed beside the estimate 1.98·speed −
	/// 0.46; at speed 10 the estimate is 19.34. The stop flag ignores overlapping runs.
	/// </summary>
	IEnumerator StopWayTest() {
		if (!stop) {
			stop = true;
			Vector3 startPos = Train.player.transform.position;
			float startSpeed = Train.player.trainController.speed;
			float stopingWay = (1.98f * startSpeed) - 0.46f;

			speed = 0f;

			while (Train.player.trainController.speed > 0) {
				yield return null;
			}

			Vector3 endPos = Train.player.transform.position;

			Debug.Log("StopWay = " + Vector3.Distance(startPos, endPos) + "StartSpeed = " + startSpeed + "Formula = " + stopingWay);

			stop = false;
		}
	}

	void EnterStation()
	{
		state = State.onStationEnter;
		publicState = State.onStationEnter;
	}

	/// <summary>
	/// Each frame it estimates the stopping distance as 1.98·speed − 0.4 and cuts the throttle to 0
	/// once that reaches the XZ distance to the stop point minus the middle of the green zone.
	/// Example: speed 20 gives 39.2; with the stop point 60 away and green zones 6 and 2 the
	/// threshold is 56, so it keeps cruising. Once the throttle is 0 the cruise branch is skipped,
	/// so it stays 0.
	/// </summary>
	IEnumerator OnStationEnter()
	{
		while (!enable) {
			yield return null;
		}

		// A zero throttle would keep the cruise branch below from ever running.
		if (speed == 0) {
			speed = 0.01f;
		}
		TrainController trainEngine = Train.player.trainController;

		// Waits until SetTransform has given the minigame a stop point.
		while (StationStopTrain_MiniGame.Instance.stopPoint == null) {
			yield return null;
		}
		float startDistance = Distance(trainEngine.transform.position, StationStopTrain_MiniGame.Instance.stopPoint.position);
		float startSpeed = trainEngine.speed;

		while (Train.player.trainController.speed > 0) {
			var stopingWay = (1.98f * trainEngine.speed) - 0.4f;
			if (stopingWay >= Distance(trainEngine.transform.position, StationStopTrain_MiniGame.Instance.stopPoint.position) - (StationStopTrain_MiniGame.Instance.GreenZone1 + StationStopTrain_MiniGame.Instance.GreenZone2) / 2) {
				speed = 0;
			}
			else if (speed != 0) {
				if (Train.player.trainController.speed > TrainSpeedControlManager.Instance.speedRecomendation) {
					if (speed > 0.1f) {
						speed -= 0.01f;
					}

				}
				else if (Mathf.Abs(Train.player.trainController.speed - TrainSpeedControlManager.Instance.speedRecomendation) < 2f){
					float temp = Mathf.InverseLerp(0, Train.player.trainController.maxSpeed, TrainSpeedControlManager.Instance.speedRecomendation);
					speed = Mathf.Lerp(speed, temp, Time.deltaTime);

				} else if (Train.player.trainController.speed < TrainSpeedControlManager.Instance.speedRecomendation) {

					speed += 0.01f;
				}
			}
			yield return null;
		}
		// One second after stopping, the doors are switched and the dwell begins.
		yield return new WaitForSeconds(1f);
		Train.player.trainUserController.SwitchDoors();
		publicState = State.onStationStay;
		state = State.onStationStay;
	}

	void StayOnStation() {
		state = State.onStationStay;
		publicState = State.onStationStay;
	}

	/// <summary>
	/// Counts down one unit per scaled second, but only while the menu is in Normal state and
	/// ChooseWindow is hidden. Unlike the other states it counts even with the pilot off, and waits
	/// for enable only afterwards. Example: 15 with a 3-second pause keeps the doors open about 18
	/// seconds.
	/// </summary>
	IEnumerator OnStationStay()
	{
		while (timeOnStation > 0f) {
			if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal && !ChooseWindow.activeSelf) {
				timeOnStation--;
			}
			yield return new WaitForSeconds(1f);
		}

		while (!enable) {
			yield return null;
		}
		// Reset before leaving so the next stop gets the full stationTime.
		timeOnStation = stationTime;
		publicState = State.onStationExit;
		state = State.onStationExit;
	}

	/// <summary>
	/// Switches the doors, then returns to the tunnel state a second later.
	/// </summary>
	IEnumerator OnStationExit()
	{
		while (!enable) {
			yield return null;
		}
		Train.player.trainUserController.SwitchDoors();
		yield return new WaitForSeconds(1f);

		publicState = State.inTunnel;
		state = State.inTunnel;
		timeOnStation = stationTime;
	}

	void EnterDepo()
	{
		state = State.onDepoEnter;
		publicState = State.onDepoEnter;
	}

	/// <summary>
	/// Holds the throttle at 0 with no exit; only another state assignment or AutopilotDisable ends
	/// it.
	/// </summary>
	IEnumerator OnDepoEnter()
	{
		while (!enable) {
			yield return null;
		}
		while (true) {
			speed = 0;
			yield return null;
		}
	}

	/// <summary>
	/// Distance in the XZ plane, ignoring height: (0,5,0) to (3,0,4) gives 5.
	/// </summary>
	float Distance(Vector3 v1, Vector3 v2)
	{
		var dx = (v1.x - v2.x);
		var dz = (v1.z - v2.z);

		return Mathf.Sqrt(dx * dx + dz * dz);
	}

	/// <summary>
	/// ExitStation handler; brings back the button that AutopilotDisable hid at a station.
	/// </summary>
	void SetBtnAuto() {
		AutoPilotBtn.SetActive(true);
	}

	/// <summary>
	/// Restarts the colour and lamp tweens, shows the "&gt;_" prompt and types the message after
	/// it. It does not stop earlier typing itself; the state setter's StopAllCoroutines does that.
	/// </summary>
	void SetTextConsole(string inputText) {

		CommandText.GetComponent<TweenColorCanvas>().ResetToBeginning();
		CommandText.GetComponent<TweenColorCanvas>().PlayForward();
		Lamp.ResetToBeginning();
		Lamp.PlayForward();

		MainTextConsole.text = ">_";
		StartCoroutine(TextCoroutine(inputText));
	}

	/// <summary>
	/// One character per 0.05 s of scaled time, so a 20-character message takes one second.
	/// </summary>
	IEnumerator TextCoroutine(string text) {
		foreach (char c in text)
		{
			MainTextConsole.text = MainTextConsole.text + c;
			yield return new WaitForSeconds(0.05f);
		}
	}

}
