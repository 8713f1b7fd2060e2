/*
 * Fades the attached Image toward transparent over duration seconds each time the object is
 * enabled, using a coroutine that steps once per frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScreenStart : MonoBehaviour
{
	public float duration;
	private Image img;
	private Color32 clearC;
	
	void OnEnable()
	{
		img = GetComponent<Image>();
		clearC = Color.clear;
		if(GetComponent<Image>())
			StartCoroutine("LerpImage");
	}
		
	IEnumerator LerpImage()
	{
		float end = Time.time + duration;
		float startNum = RenderSettings.ambientIntensity;
		float startNum2 = RenderSettings.fogDensity;
		while (Time.time < end)
		{
			float t = (end - Time.time) / duration;
			t = 1.0f - t;
			// Lerps from the current color rather than a fixed start, so each frame carries it
			// further toward clear.
			img.color = Color32.Lerp(img.color, clearC, t);
			yield return null;
		}
	}
}
