/*
 * Drives the loading screen: fills a progress image over time and lets the pending scene activate
 * once the bar is full and no start window is open. The static startWindow keeps its value across
 * scene loads, so the start-screen fade in Awake runs only while it is still true and ads are
 * enabled. RemoveAds and ExitFullScreen clear it to release loading. Update reads the ad-disabled
 * flag and CustomLevelLoader.Progress every frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadProgressBar : MonoBehaviour
{
	public Text Timer;
	public Image loadIm;
	public Image Clock;
	public Image Girl;
	public Image StartScreen;

	public GameObject startScreen;
	public GameObject TapContinue;
	public GameObject ProgressBar;

	/// <summary>
	/// While this is true, Update keeps scene activation blocked even with a full bar.
	/// </summary>
	public static bool startWindow = true;

	private int numTime = 10;
	private float duration = 1f;
	private float durationColor = 3f;
	private float durationGirl = 6f;

	void Awake ()
	{
		if (!AMEvents.Ad.Banner.IsAdDisabled () && startWindow) {
			StartCoroutine ("LerpStart");
			startWindow = false;
			StartScreen.enabled = false;
		}else{
			StartScreen.color=Color.clear;
		}

		AnalyticsGame.LoadScene ();
	}

	void Start ()
	{
		if (AMEvents.Ad.Banner.IsAdDisabled ()) {
			startScreen.SetActive (false);
			startWindow = false;
		}
	}

	void Update ()
	{
		if (AMEvents.Ad.Banner.IsAdDisabled ()) {
			startScreen.SetActive (false);
		}else{
			startScreen.SetActive (startWindow);
		}

		if (loadIm.fillAmount >= 1f && !startWindow) {
			CustomLevelLoader.Instance.levelAsync.allowSceneActivation = true;	
		} else {
			// Fills at 0.2 per unscaled second, i.e. 5 s from empty to full, unaffected by
			// Time.timeScale.
			loadIm.fillAmount += Time.unscaledDeltaTime * 0.2f;
		}

		// While the loader reports 0.9 to 1, its progress replaces the timed fill. This can move
		// the bar back if the timed fill was already higher, e.g. from 0.95 to 0.9.
		if (CustomLevelLoader.Progress >= 0.9 && CustomLevelLoader.Progress <= 1d) {
			loadIm.fillAmount = CustomLevelLoader.Progress;
		}
	}

	public void RemoveAds() {
		startWindow = false;
		startScreen.SetActive (false);
		InAppSubway.Instance.BuyNoADS ();
	}

	private void ExitFullScreen(){
		startWindow = false;
	}

	IEnumerator LerpClock ()
	{
		float end = Time.time + duration;
		float startNum = 0f;
	
		while (Time.time < end)
		{
			float t = (end - Time.time)/duration;
			t = 1f - t;
			Clock.fillAmount = Mathf.Lerp(startNum ,1f, t);

			yield return null;
		}
	}
	
	IEnumerator LerpGirl ()
	{
		float end = Time.time + durationGirl;
		float startNum = 0f;
	
		while (Time.time < end)
		{
			float t = (end - Time.time)/durationGirl;
			t = 1f - t;
			Girl.color = Color32.Lerp(Girl.color, Color.white, t);

			yield return null;
		}
	}

	IEnumerator LerpStart ()
	{
		float end = Time.time + durationGirl;
		float startNum = 0f;

		while (Time.time < end)
		{
			float t = (end - Time.time)/durationGirl;
			t = 1f - t;
			StartScreen.color = Color32.Lerp(StartScreen.color, Color.clear, t);

			yield return null;
		}
	}
	
	IEnumerator LerpColor ()
	{
		float end = Time.time + durationColor;
		Color StartColor = Color.white;
	
		while (Time.time < end)
		{
			float t = (end - Time.time)/durationColor;
			t = 1f - t;
			Clock.color = Color32.Lerp(StartColor, Color.green , t);

			yield return null;
		}
	}
}
