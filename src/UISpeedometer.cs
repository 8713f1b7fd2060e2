/*
 * Displays the player train's speed on each physics step as speed·speedKoef/KoefSpeed, where
 * KoefSpeed is 1 for km/h and 1.65 for mph. It colours the speed and warning labels by the
 * overspeed flag and tells the speed help to stop or reset. The unit is chosen in Awake from
 * Stats.GetMetric and can later be switched by the KphActive and MphActive events.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISpeedometer : MonoBehaviour {
	public static UISpeedometer Instance;
	#region VisualLevel

	public Color normColor;
	public Color overSpeedColor;

	public Color WarningNormColor;
	public Color WarningColor;
	public Text labelWarning;
	public Text warningMark;

	public Text Speed;
	public Text speedMark;

	#endregion
	private void Awake()
	{
		Instance = this;

		speedKoef =3.6f;
		// Km/h labels are set first, and SetMPH or SetKMH then overrides them.
		speedMetric = Localizator.GetString("KPHLoc");

		speedMark.text = speedMetric;
		warningMark.text = speedMetric;

		// Only an exact float match with 1.65 selects mph; any other value falls back to km/h.
		if(Stats.GetMetric() == 1.65f) SetMPH();
			else SetKMH();
	}
	void OnEnable(){
		EventAgregator.AddListener("KphActive", SetKMH);
		EventAgregator.AddListener("MphActive", SetMPH);
	}
	void OnDisable(){
		EventAgregator.RemoveListener("KphActive", SetKMH);
		EventAgregator.RemoveListener("MphActive", SetMPH);
	}

	void Start () {
		// If no Speed text is assigned, a Text on this object is used; with neither, the component
		// destroys itself.
		if (!Speed) {
			Speed = GetComponent<Text>();
		}
		if (!Speed) {
			Destroy(this);
		}
	}

	public float KoefSpeed = 1f;
	
	[HideInInspector]
	public float speedKoef = 1f;
	public string speedMetric = "kph";
	private float startTime;

	public AnimationCurve curve;
	void FixedUpdate ()
	{
		// With speed 20 and mph selected, the label shows RoundToInt(20·3.6/1.65 = 43.6) = 44.
		Speed.text = string.Empty + Mathf.RoundToInt (Train.player.trainController.speed*speedKoef/KoefSpeed).ToString ();
	
		#region VisualLevel
		if (TrainSpeedControlManager.Instance.isOverSpeeding) {
			Speed.color = overSpeedColor;
			speedMark.color = overSpeedColor;

			labelWarning.color = WarningColor;
			warningMark.color = WarningColor;

			HelpSpeedUI.Instance.StopHelp();
		}
		else {
			Speed.color = normColor;
			speedMark.color = normColor;

			labelWarning.color = WarningNormColor;
			warningMark.color = WarningNormColor;

			// Outside overspeed, help stops once speed exceeds 10 with help inactive; otherwise it
			// is reset on every step.
			if(!GameController.Instance.activateHelp && TrainController.Instance.speed > 10)
				HelpSpeedUI.Instance.StopHelp();
			else HelpSpeedUI.Instance.Reset();
		}
		#endregion
	}

	#region EventAgregator
	public void SetKMH(){
		KoefSpeed = 1f;
		speedMetric = Localizator.GetString("KPHLoc");

		speedMark.text = speedMetric;
		warningMark.text = speedMetric;
	}
	public void SetMPH(){
		KoefSpeed = 1.65f;
		speedMetric = Localizator.GetString("MPHLoc");

		speedMark.text = speedMetric;
		warningMark.text = speedMetric;
	}
	#endregion
	
	public void UpSnd(){
		SoundPlayer.Instance.Play("Handle2", 1);
	}
	public void DownSnd(){
		SoundPlayer.Instance.Play("Handle1", 1);
	}
}
