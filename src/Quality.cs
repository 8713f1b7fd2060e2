/*
 * Lets the player cycle graphics quality and passenger density through fixed name lists, wrapping
 * at both ends. Each choice is saved in player prefs under "Quality" and "PassDensity". Start
 * restores the saved indices (defaults 2 and 1) and applies the quality at once, but fills the
 * labels only after half a second of real time. Each step replays its tween, plays a click,
 * updates the label through a bracketed localization key and reports the new name to analytics.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class Quality : MonoBehaviour
{

	/// <summary>
	/// The index into this array goes straight to QualitySettings.SetQualityLevel, so its order
	/// must match the project's quality levels.
	/// </summary>
	public string[] qualityParameters = new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };

	public Text nowQualityText;
	public Text nowPassangerText;

	public string[] passangerParameters = new string[] { "Low", "Medium", "High" };

	public UITweener QualityTwn;
	public UITweener PassangerTwn;

	private int nowQuality;
	private int nowPass;
	// Use this for initialization
	void Start ()
	{
		nowQuality = PlayerPrefsHelper.GetInt("Quality", 2);
		nowPass = PlayerPrefsHelper.GetInt("PassDensity", 1);
		SetQuality(nowQuality);
		SetPass(nowPass);
		StartCoroutine(InvokeLocalize());
	}

	private IEnumerator InvokeLocalize()
	{
		// The wait uses real time, so it still completes when timeScale is 0.
		yield return new WaitForSecondsRealtime(0.5f);

		// The key is the name in square brackets, for example "[Good]" for quality index 3.
		nowQualityText.text = Localizator.Localize("[" + qualityParameters[nowQuality] + "]"); 
		nowPassangerText.text = Localizator.Localize("[" + passangerParameters[nowPass] + "]");
	}

	public void NextQuality()
	{
		if (QualityTwn)
		{
			QualityTwn.ResetToBeginning();
			QualityTwn.PlayForward();
		}

		SoundPlayer.Instance.PlayClick();

		// Wraps around: from 5 (Fantastic), Next goes to 0; from 0, Previous goes to 5.
		if (nowQuality < qualityParameters.Length - 1)
		{
			nowQuality += 1;
		}
		else
		{
			nowQuality = 0;
		}
		SetQuality(nowQuality);
		nowQualityText.text = Localizator.Localize("[" + qualityParameters[nowQuality] + "]");
		AnalyticsGame.SetQuality(qualityParameters[nowQuality]);

	}

	public void PreviosQuality()
	{
		if (QualityTwn)
		{
			QualityTwn.ResetToBeginning();
			QualityTwn.PlayForward();
		}

		SoundPlayer.Instance.PlayClick();

		if (nowQuality > 0)
		{
			nowQuality -= 1;
		}
		else
		{
			nowQuality = qualityParameters.Length - 1;
		}
		SetQuality(nowQuality);
		nowQualityText.text = Localizator.Localize("[" + qualityParameters[nowQuality] + "]");
		AnalyticsGame.SetQuality(qualityParameters[nowQuality]);
	}

	public void SetQuality(int value)
	{
		// Passing true applies even the expensive changes, such as anti-aliasing.
		QualitySettings.SetQualityLevel(value, true);
		PlayerPrefsHelper.SetInt("Quality", value);
		// The QualityChanged signal is raised only after the new level has been saved.
		EventAgregator.Invoke(EventSignal.QualityChanged);
	}

	public void SedDefaultQuality()
	{
		// This sets level 0 and its label but leaves nowQuality and the saved pref as they were,
		// so the next step continues from the old index.
		QualitySettings.SetQualityLevel(0, true);
		nowQualityText.text = Localizator.Localize("[" + qualityParameters[0] + "]");
	}

	public void NextPass()
	{
		if (PassangerTwn)
		{
			PassangerTwn.ResetToBeginning();
			PassangerTwn.PlayForward();
		}

		SoundPlayer.Instance.PlayClick();
		if (nowPass < passangerParameters.Length - 1)
		{
			nowPass += 1;
		}
		else
		{
			nowPass = 0;
		}
		SetPass(nowPass);
		nowPassangerText.text = Localizator.Localize("[" + passangerParameters[nowPass] + "]");
		AnalyticsGame.SetPassDensity(passangerParameters[nowPass]);
	}

	public void PreviousPass()
	{
		if (PassangerTwn)
		{
			PassangerTwn.ResetToBeginning();
			PassangerTwn.PlayForward();
		}

		SoundPlayer.Instance.PlayClick();

		if (nowPass > 0)
		{
			nowPass -= 1;
		}
		else
		{
			nowPass = passangerParameters.Length - 1;
		}
		SetPass(nowPass);
		nowPassangerText.text = Localizator.Localize("[" + passangerParameters[nowPass] + "]");
		AnalyticsGame.SetPassDensity(passangerParameters[nowPass]);
	}

	public void SetPass(int value)
	{
		// This only saves the density; nothing else in this class reads it back except Start.
		PlayerPrefsHelper.SetInt("PassDensity", value);
	}

	public void SetDefaultPass()
	{
		nowPass = 0;
		SetPass(nowPass);
		nowPassangerText.text = Localizator.Localize("[" + passangerParameters[nowPass] + "]"); 
	}
}
