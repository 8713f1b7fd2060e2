/*
 * Tracks overspeeding and missed stations and issues tickets for them. Outside a station, each
 * fixed step moves the recommended speed toward the semaphore limit scaled by the speedometer
 * factor. Staying above it starts a timer: the first ticket comes after overSpeedFirstTimeDelay
 * and later ones every overSpeedDelay, and slowing down resets the timer. Inside a station the
 * recommendation settles toward 8. RecomendationMove enters the station state, and
 * TicketForOutStation charges for leaving while ticketForOut is set.
 */
using UnityEngine;

public class TrainSpeedControlManager : MonoBehaviour {

	public enum SpeedLimit{
		fast,
		slow
	}

	public static TrainSpeedControlManager Instance;

	[Header("Первая заддержка перед штрафом:")]
	public float overSpeedFirstTimeDelay;
	[Header("Временная заддержка перед штрафом:")]
	public float overSpeedDelay;
	[Header("Текущее превышение скорости:")]
	float currentOverSpeedDelay;
	float lastTimeOverSpeeded;
	[Header("Нарушение прямо сейчас:")]
	public bool isOverSpeeding;
	public bool access = true;

	public float recomendationSpeed;
	public float speedRecomendation;

	public SpeedLimit currentSpeedLimit;

	public float speedLimit{
		// Multiplied by the 3.6 factor the speedometers apply, these values read 150 and 40.
		get{return currentSpeedLimit == SpeedLimit.fast ? 41.666668f : 11.111112f;}
	}

	public float stationP;
	public bool isRecomendating;

	[HideInInspector]
	public float speedKoef;

	public bool inStation;
	public bool ticketForOut;

	bool isCustomRecomendation;
	Vector3 recomendationPos;
	Vector3 recomendationSavedPos;
	float recomendationSavedDist;

	float speedRecomendationTarget;
	float currentRecomendationSpeed;
	public bool SemaphoreControl;

	void Awake () {
		// A second instance removes only this component and leaves the first as Instance.
		if(Instance){
			Destroy (this);
		}
		else {
			Instance = this;
		}

		currentRecomendationSpeed = recomendationSpeed;
	}

	void Start () {
		inStation = false;
		CameraButton.Instance.ActivateBtn(false);
		ticketForOut = false;
	}
		
	void FixedUpdate () {
		if (!inStation) {
			
			// Target and step rate both equal the limit over speedKoef, so rising from zero to a
			// new target takes about one second.
			speedRecomendationTarget = (SemaphoreController.Instance.CurrentLimit / UISpeedometer.Instance.speedKoef);
			currentRecomendationSpeed = (SemaphoreController.Instance.CurrentLimit / UISpeedometer.Instance.speedKoef);

			// The check uses the eased recommendation rather than the raw limit, so after a drop
			// in the limit the threshold falls gradually.
			if (Train.player.trainController.speed > speedRecomendation) {
				if (isOverSpeeding) {
					// With overSpeedFirstTimeDelay 3 and overSpeedDelay 5, continuous overspeed
					// starting at t = 10 draws tickets just after 13, 18 and 23.
					if (Time.timeSinceLevelLoad > lastTimeOverSpeeded + currentOverSpeedDelay) {
                        // Under autopilot no ticket is issued, but the timer still restarts.
                        if (!AutopilotV1.Instance.enable)
                        {
                            GameController.Instance.tickets++;
                            FailContainer.Instance.OverSpeed++;
                            UITickets.Instance.AlarmTicket();
                            AnalyticsGame.TicketSpeed();
                            if (WarningWindow.Instance != null)
                            {
                                WarningWindow.Instance.SetWarning(0);
                            }
                            if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated) MoodManager.Instance.ChangeMood(-5);
                        }
						lastTimeOverSpeeded = Time.timeSinceLevelLoad;
						currentOverSpeedDelay = overSpeedDelay;
					} 
				} 
				else {
					isOverSpeeding = true;
					lastTimeOverSpeeded = Time.timeSinceLevelLoad;
					currentOverSpeedDelay = overSpeedFirstTimeDelay;
				}
			} 
			else if(isOverSpeeding){
				// Clearing the flag makes the next overspeed start again with the first delay.
				isOverSpeeding = false;
			}
			speedRecomendation = Mathf.MoveTowards (speedRecomendation, speedRecomendationTarget, Time.deltaTime * currentRecomendationSpeed);
		} 
		else {
			// In a station the recommendation moves toward 8 at a rate of 8 over speedKoef.
			currentRecomendationSpeed = (8f / UISpeedometer.Instance.speedKoef);
			speedRecomendation = Mathf.MoveTowards (speedRecomendation, 8f, Time.deltaTime * currentRecomendationSpeed);
			speedRecomendationTarget = speedRecomendation;
		}
	}

	public void RecomendationMove(){
		inStation = true;
		CameraButton.Instance.ActivateBtn(true);
	}
		
	public void StartRecomendation(){
		isCustomRecomendation = true;
	}

	public void StartRecomendation(Vector3 pos){
		isRecomendating = true;
		recomendationPos = pos;
		recomendationSavedPos = Train.player.transform.position;
		recomendationSavedDist = Vector3.Distance (recomendationSavedPos, recomendationPos);
	}

	public void StopRecomendation(){
		isRecomendating = false;
		isCustomRecomendation = false;
	}

	public void TicketForOutStation(){
		// The flag makes the charge one-shot. It is cleared first, and the informator advances
		// even when the crash mini-game suppresses the ticket.
		if (ticketForOut) {
			ticketForOut = false;
            if (AutoInformator.Instance != null) AutoInformator.Instance.NextIndex();
            if (MiniGameCrashController.isPlaing) return;
            FailContainer.Instance.MissStation++;
            EventAgregator.Invoke("MissStation");
            GameController.Instance.tickets++;
			UITickets.Instance.AlarmTicket();
            AnalyticsGame.TicketSkip();
            if (WarningWindow.Instance != null)
            {
                WarningWindow.Instance.SetWarning(1);
            }
            if (MoodManager.Instance != null && MoodManager.Instance.MoodState == MoodManager.State.Activated) MoodManager.Instance.ChangeMood(-20);
        }
	}
}
