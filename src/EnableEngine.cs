/*
 * While this component is enabled, each TrainStarted event from EndGameNextButton ramps the engine
 * AudioSource's pitch from 0 toward 1 over duration seconds.
 */
using UnityEngine;
using System.Collections;

public class EnableEngine : MonoBehaviour
{
	public AudioSource item;

	public float duration = 3f;

	private void OnEnable()
	{
		EndGameNextButton.TrainStarted += StartEngine;
	}

	private void OnDisable()
	{
		EndGameNextButton.TrainStarted -= StartEngine;
	}

	public void StartEngine()
	{
		StartCoroutine("LerpEngine");
	}

	private IEnumerator LerpEngine()
	{
		float startNum = 0f;
		float endNum = 1f;
		// Unscaled time keeps the ramp running while timeScale is zero; with duration 3, after 1.5
		// s pitch is 0.5, and the last value set stays just below 1.
		float end = Time.unscaledTime + duration;
		item.pitch = 0.1f;
		while (Time.unscaledTime < end)
		{
			float lerpValue = (end - Time.unscaledTime) / duration;
			lerpValue = 1f - lerpValue;
			item.pitch = Mathf.Lerp(startNum, endNum, lerpValue);
			yield return null;
		}
	}
}
