/*
 * Shows a "did you know" heading and one of facts 1–7, with the fact number rotating between runs
 * through PlayerPrefs. Both texts fade from clear to their set colours over durationLerp seconds.
 */
using UnityEngine;
using System.Collections;

public class SubwayFactsUI : MonoBehaviour {
	

	public UnityEngine.UI.Text Main;
	public UnityEngine.UI.Text Fact;
	public float durationLerp;

	private Color finalFact;
	private Color finalMain;

	private int numFact;

	void Awake()
	{
		numFact = PlayerPrefs.GetInt("numFact", 1);
		// The stored value cycles through 1–7: a run that shows fact 7 stores 8, and the next run
		// resets that to 1.
		if(numFact>7) numFact = 1;
		PlayerPrefs.SetInt("numFact", numFact+1);
		PlayerPrefs.Save();
	}

	// Use this for initialization
	void Start () {

		finalFact = Fact.color;
		finalMain = Main.color;

		Fact.color = Color.clear;
		Main.color =Color.clear;
	
		StartCoroutine("Lerp");
		// The localized text is filled in after 0.2 s, while the fade is already under way.
		Invoke("Loc", 0.2f);
	}

	void Loc()
	{
		Main.text = string.Empty + Localizator.GetString("didyouknow");
		Fact.text = string.Empty + Localizator.GetString("fact"+numFact);
		
		
	}

	IEnumerator Lerp() {
		float end = Time.time + durationLerp;
		// startNum is the cleared Fact colour, and it serves as the fade start for both texts.
		Color startNum =  Fact.color;

		while(Time.time < end) {
			// t rises from 0 to 1 as the remaining time shrinks.
			float t = (end-Time.time)/durationLerp;
			t = 1.0f - t;
			Fact.color = Color32.Lerp(startNum, finalFact, t);
			Main.color = Color32.Lerp(startNum, finalMain, t);
			yield return null;
		}
		Fact.color = finalFact;
		Main.color = finalMain;

	}
}
