/*
 * Runs the platform-stop minigame. SetTransform supplies a stop point and, within 150 units,
 * StartMiniGame begins a fixed-step loop measuring the XZ distance to it. Each measurement moves
 * the UI train slider, toggles the window, and grades the stop into stopScore. When doors open,
 * StopMiniGame ends the loop and ScoresForStop turns stopScore into coins, mood, tickets and
 * events, but only for a manual stop. The reward window's Success event pays a further credit
 * through LerpReward.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StationStopTrain_MiniGame : MonoBehaviour {
	/// <summary>
	/// VeryBad is assigned only in ScoresForStop, when the train stops beyond startDistance.
	/// </summary>
	public enum StateStop
	{
		Good,
		Norm,
		Bad,
		VeryBad
	}
	/// <summary>
	/// Assigned in OnEnable; AutopilotV1 reads stopPoint and the green-zone bounds through it.
	/// </summary>
	public static StationStopTrain_MiniGame Instance;


	[Header("Окно мини-игры:")]
	public GameObject WindowMiniGame;
	[Header("Окно получения очков за остановку:")]
	public GameObject PopUpStop;
	public RewardGameplay reward;
	[Header("Иконка поезда:")]
	public TweenColorCanvas icnTrain;
	[Header("Текст оповещения:")]
	public Text Description;
	[Header("Что получаем:")]
	public Text Coins;
	public Image CoinIcn;
	[Header("Поезд в ui:")]
	public GameObject TrainInterface;
	[Header("Цвета для оповещений:")]
	public Color32 Red;
	public Color32 Orange;
	public Color32 Green;
	[Header("Границы расстояний откуда начинается зона:")]
	public float RedZone;
	/// <summary>
	/// CheckSpeed treats GreenZone1 as the far and GreenZone2 as the near edge of the good zone.
	/// </summary>
	public float GreenZone1;
	public float GreenZone2;
	[Header("Слайдер поезда который перемещается в UIX:")]
	public Slider TrainMove;
	[Header("Точка назначения остановки (Назначается автоматически):")]
	public Transform stopPoint;
	[Header("Дистанция:")]
	public float distance;
	[Header("За сколько метров включать:")]
	public float startDistance;
	[Header("Рассчет дистанции по длине станции:")]
	public float distanceStation;
	public float EndMiniGameNumber;

	bool isPlaying;
	Train train;
	TweenColorCanvas trainIm;
	/// <summary>
	/// Latches true once the train gets within EndMiniGameNumber and stays so until the next
	/// MiniGameIsPlaying; meanwhile CheckSpeed grades Bad.
	/// </summary>
	private bool disable;
	public StateStop stopScore;

	private float dist;
	private float coordX;
	private float coordZ;

	void OnEnable()
	{
		Instance = this;
		trainIm = TrainInterface.GetComponent<TweenColorCanvas>();
		reward.Success += FinishReward;
		// PlatformMode defaults to on the first time; StartMiniGame requires it.
		if (!PlayerPrefsHelper.HasKey("PlatformMode")) {
			PlayerPrefsHelper.SetBool("PlatformMode", true);
		}
	}

	void OnDisable()
	{
		EventAgregator.RemoveListener("OpenDoors", StopMiniGame);
		reward.Success -= FinishReward;
	}
	/// <summary>
	/// Clears disable for the new approach, then loops each fixed step until StopMiniGame clears
	/// isPlaying.
	/// </summary>
	IEnumerator MiniGameIsPlaying(Train cabine)
	{
		disable = false;
		while (isPlaying)
		{
			distance = Distance(stopPoint.position, cabine.transform.position);
			yield return new WaitForFixedUpdate();
		}
	}


	/// <summary>
	/// Besides the XZ distance it drives the UI: slider = distance/startDistance. Inside
	/// startDistance the window shows until the train is within EndMiniGameNumber, after which
	/// disable latches it hidden. Example: startDistance 100, EndMiniGameNumber 5, distance 40
	/// gives slider 0.4 with the window shown.
	/// </summary>
	float Distance(Vector3 posA, Vector3 posB)
	{
		coordX = posA.x - posB.x;
		coordZ = posA.z - posB.z;
		dist = Mathf.Sqrt(coordX * coordX + coordZ * coordZ);

		float normalDistance = Mathf.InverseLerp(0, startDistance, distance);
		TrainMove.value = normalDistance;
		if (dist < startDistance) {
			if (distance > EndMiniGameNumber && !disable) {
				WindowMiniGame.SetActive(true);
			} else {
				WindowMiniGame.SetActive(false);
				disable = true;
			}


			CheckSpeed();
		}
		return dist;
	}

	/// <summary>
	/// A null argument reaches the error log; a non-Train object makes the cast throw.
	/// </summary>
	void StartMiniGame(System.Object t)
	{
		if (!MiniGameCrashController.isPlaing && PlayerPrefsHelper.GetBool("PlatformMode", false)) {
			Train train = (Train)t;
			if (train != null)
			{
				isPlaying = true;
				StartCoroutine(MiniGameIsPlaying(train));
				// StopMiniGame removes both subscriptions.
				EventAgregator.AddListener("OpenDoors", StopMiniGame);
				EventAgregator.AddListener("EnterStation", StartMiniGame);
			}
			else
			{
				CDebug.LogError("StartMiniGame object is not Train!");
			}
		}
	}

	public void StopMiniGame()
	{

		// MiniGameIsPlaying ends at its next fixed step; scoring uses the last stopScore and
		// distance.
		isPlaying = false;
		WindowMiniGame.SetActive(false);

		ScoresForStop();

		EventAgregator.RemoveListener("OpenDoors", StopMiniGame);
		EventAgregator.RemoveListener("EnterStation", StartMiniGame);

	}

	//включена мн гра
	public bool isActiveMiniGame() {
		if (!WindowMiniGame.activeSelf) {
			return false;
		} else{
			return true;
		}
	}
	/// <summary>
	/// startDistance becomes half of s, so a 200-unit station gives 100. The start test measures in
	/// 3D, unlike Distance.
	/// </summary>
	public void SetTransform(Transform target, Train t, float s)
	{
		train = t;
		stopPoint = target;
		distanceStation = s;
		startDistance = distanceStation / 2;

        float dist = Vector3.Distance(t.transform.position, stopPoint.position);
        if (dist < 150)
        {
            StartMiniGame(train);
        }
	}

	/// <summary>
	/// Grades only when speed is under 0.1; the checks run in order and later matches override.
	/// Example: RedZone 10, GreenZone1 4, GreenZone2 1 give 12 → Bad, 6 → Norm, 2 → Good, 0.5 →
	/// Norm. Exact boundaries and 0 leave stopScore unchanged; moving trains show white.
	/// </summary>
	public void CheckSpeed()
	{
		if (!disable) {
			if (TrainController.Instance.speed < 0.1f)
			{
				if (distance > GreenZone1)
				{
					trainIm.to = Orange;
					stopScore = StateStop.Norm;
				}
				if (distance < GreenZone2 && distance > 0)
				{
					trainIm.to = Orange;
					stopScore = StateStop.Norm;
				}
				if (distance > RedZone)
				{
					trainIm.to = Red;
					stopScore = StateStop.Bad;
				}
				if (distance < GreenZone1 && distance > GreenZone2)
				{
					trainIm.to = Color.green;
					stopScore = StateStop.Good;
				}
			}
			else
			{
				trainIm.to = Color.white;
			}
		} else {
			trainIm.to = Red;
			stopScore = StateStop.Bad;
		}

	}

	public void ScoresForStop()
	{
		// Nothing is scored with the autopilot on or the train still moving.
		if (TrainController.Instance.speed < 0.1f && !AutopilotV1.Instance.enable)
		{
			if (distance > startDistance) {
				stopScore = StateStop.VeryBad;
				PopUpStop.SetActive(false);
				EventAgregator.Invoke("MiniGameStop_VeryBad");
			}
			else
			{
				PopUpStop.SetActive(false);
				// Toggling off then on restarts the popup even if it was already open.
				PopUpStop.SetActive(true);
				switch (stopScore)
				{
					case StateStop.Good:
						Description.text = Localizator.GetString("GoodStop");

						AnalyticsGame.BonusGoodStop();
						Coins.enabled = true;
						CoinIcn.enabled = true;
						// Lerp credits the 50 silver at once and animates the count; the reward
						// window gets the same amount.
						StartCoroutine("Lerp", 50);
						reward.ShowWindow(50);
						SoundPlayer.Instance.Play("DailyMission", 0.7f);
						icnTrain.to = Green;
						icnTrain.ResetToBeginning();
						if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated)
						{
							MoodManager.Instance.ChangeMood(30f);
						}
						EventAgregator.Invoke("MiniGameStop_Good");
						break;
					case StateStop.Norm:
						Description.text = Localizator.GetString("NotBadTryAgain");

						AnalyticsGame.BonusNormStop();
						Coins.enabled = true;
						CoinIcn.enabled = true;
						StartCoroutine("Lerp", 10);
						reward.ShowWindow(10);
						SoundPlayer.Instance.Play("speed_ticket", 0.7f);
						icnTrain.to = Orange;
						icnTrain.ResetToBeginning();
						if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated)
						{
							MoodManager.Instance.ChangeMood(-15f);
						}
						EventAgregator.Invoke("MiniGameStop_Normal");
						break;
					case StateStop.Bad:
						Description.text = Localizator.GetString("BadStop");
						Coins.enabled = false;
						CoinIcn.enabled = false;
						SoundPlayer.Instance.Play("ticket_negative", 0.7f);
						icnTrain.to = Red;
						icnTrain.ResetToBeginning();
						if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated)
						{
							MoodManager.Instance.ChangeMood(-30f);
						}
						// A bad stop also adds a ticket and counts a wrong stop.
						GameController.Instance.tickets++;
						UITickets.Instance.AlarmTicket();
						FailContainer.Instance.WrongStop++;
						if (WarningWindow.Instance != null) {
							WarningWindow.Instance.SetWarning((int)TransitionsType.BadStop);
						}
						EventAgregator.Invoke("MiniGameStop_Bad");
						break;
					case StateStop.VeryBad:
						EventAgregator.Invoke("MiniGameStop_VeryBad");
						break;
				}
			}

		}
	}

	/// <summary>
	/// Silver is credited before the animation. The text counts from 0 to coins over two seconds of
	/// unscaled time; one second in, t = 0.5 and 50 coins shows +25.
	/// </summary>
	IEnumerator Lerp(int coins) {
		Stats.Silver += coins;
		int targetSilver = Stats.Silver;
		SoundPlayer.Instance.Play("cashier", 0.8f);
		float end = Time.unscaledTime + 2f;
		float targetTrips = GameController.Instance.tripsNow;
		while (Time.unscaledTime < end)
		{
			float t = (end - Time.unscaledTime) / 2f;
			t = 1 - t; // инвертируем значения для карутуезного перехода
			Coins.text = "+" + (int)Mathf.Lerp(0, coins, t);
			yield return null;
		}
		Coins.text = "+" + coins;

	}

	/// <summary>
	/// Credits reward.nowCoins rather than the argument, then counts the text from nowCoins to
	/// coins. FinishReward passes double, so 50 credits 50 more and counts +50 to +100.
	/// </summary>
	IEnumerator LerpReward(int coins) {
		Stats.Silver += reward.nowCoins;
		int targetSilver = Stats.Silver;
		SoundPlayer.Instance.Play("cashier", 0.8f);
		float end = Time.unscaledTime + 2f;
		float targetTrips = GameController.Instance.tripsNow;
		while (Time.unscaledTime < end)
		{
			float t = (end - Time.unscaledTime) / 2f;
			t = 1 - t; // инвертируем значения для карутуезного перехода
			Coins.text = "+" + (int)Mathf.Lerp(reward.nowCoins, coins, t);
			yield return null;
		}
		Coins.text = "+" + coins;

	}

	/// <summary>
	/// Handler for reward.Success, subscribed in OnEnable.
	/// </summary>
	public void FinishReward() {
		StartCoroutine("LerpReward", reward.nowCoins * 2);
	}
}
