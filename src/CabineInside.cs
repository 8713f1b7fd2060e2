/*
 * Drives the cab's interior light and headlamp state from the static events of SwitchCabine and
 * from the EnterStation and ExitStation messages. Cab light is held in two shader floats, _R and
 * _G, on every material in Cabine. They are 1 and 1 when lit and 0.3 and 0.15 when dim, and the
 * LerpOn and LerpOff coroutines fade between the two over TimeLight seconds. The res and j fields
 * record which way the next light press and the next headlamp press will go. OnDisable removes the
 * listeners that Start adds and leaves the materials at full light.
 */
using System.Collections;
using UnityEngine;

public class CabineInside : MonoBehaviour
{
	public Material[] Cabine;

	public GameObject[] HeadLamps;

	public GameObject[] LightIndicator;

	public GameObject[] HeadLampsIndicator;

	public Shader DarkShader;

	/// <summary>
	/// Fade length in seconds. Start resets it to 0.2, so any value set in the Inspector is
	/// overwritten.
	/// </summary>
	public float TimeLight = 0.2f;

	private int i = -1;

	/// <summary>
	/// Headlamp state as a sign: -1 means off and 1 means on. HeadLamp flips it on each press, and
	/// SetLight forces it to 1.
	/// </summary>
	private int j = -1;

	/// <summary>
	/// True when the next SwitchLight should fade the cab light on. Each coroutine flips it as soon
	/// as it starts, not when its fade ends.
	/// </summary>
	private bool res = true;

	private void Start()
	{
		TimeLight = 0.2f;
		SwitchCabine.CabineLEvent += SwitchLight;
		SwitchCabine.LightEvent += HeadLamp;
		SwitchCabine.StartEvent += StartLight;
		// In game mode 1, with a cutscene present, the cab starts dimmed.
		if (Stats.GetModeGame() == 1)
		{
			StartChange();
		}
		EventAgregator.AddListener("EnterStation", DeactivateLights);
		EventAgregator.AddListener("ExitStation", ActivateLights);
		// With no cutscene, the headlamps switch on by themselves one second after start.
		if (!StartCutScene.Instance)
		{
			Invoke("SetLight", 1f);
		}
	}

	private void SetLight()
	{
		foreach (GameObject lamp in HeadLamps)
		{
			lamp.SetActive(true);
		}
		// Counts as a press, so the next press turns the lamps off.
		j = 1;
		ActivateLights();
	}

	private void OnDisable()
	{
		SwitchCabine.CabineLEvent -= SwitchLight;
		SwitchCabine.LightEvent -= HeadLamp;
		SwitchCabine.StartEvent -= StartLight;
		EventAgregator.RemoveListener("EnterStation", DeactivateLights);
		EventAgregator.RemoveListener("ExitStation", ActivateLights);
		foreach (Material material in Cabine)
		{
			material.SetFloat("_R", 1f);
			material.SetFloat("_G", 1f);
		}
	}

	private void StartChange()
	{
		if (StartCutScene.Instance != null)
		{
			foreach (Material material in Cabine)
			{
				material.shader = DarkShader;
				material.SetFloat("_R", 0.3f);
				material.SetFloat("_G", 0.15f);
			}
		}
	}

	private void Change()
	{
		StopCoroutine("LerpOff");
		StopCoroutine("LerpOn");
		StartCoroutine("LerpOff");
	}

	public void SwitchLight()
	{
		AnalyticsGame.ControlLight();
		SoundPlayer.Instance.Play("speedSlider", 1f);
		if (!res)
		{
			// A coroutine started by name can be stopped by name, so both fades are stopped first
			// and only one writes to the materials at a time.
			StopCoroutine("LerpOff");
			StopCoroutine("LerpOn");
			StartCoroutine("LerpOff");
			LightIndicator[0].SetActive(false);
			LightIndicator[1].SetActive(true);
		}
		else
		{
			StopCoroutine("LerpOff");
			StopCoroutine("LerpOn");
			StartCoroutine("LerpOn");
			LightIndicator[0].SetActive(true);
			LightIndicator[1].SetActive(false);
		}
	}

	public void HeadLamp()
	{
		SoundPlayer.Instance.Play("tumbler", 1f);
		AnalyticsGame.ControlHeadLight();
		j *= -1;
		if (j > 0)
		{
			foreach (GameObject lamp in HeadLamps)
			{
				lamp.SetActive(true);
			}
			ActivateLights();
		}
		else
		{
			foreach (GameObject lamp in HeadLamps)
			{
				lamp.SetActive(false);
			}
			DeactivateLights();
		}
	}

	public void StartLight()
	{
		SoundPlayer.Instance.Play("speedSlider", 1f);
		StopCoroutine("LerpOff");
		StopCoroutine("LerpOn");
		StartCoroutine("LerpOn");
		LightIndicator[0].SetActive(true);
		LightIndicator[1].SetActive(false);
	}

	private IEnumerator LerpOn()
	{
		// Unscaled time keeps the fade running while Time.timeScale is 0.
		float end = Time.unscaledTime + TimeLight;
		res = false;
		foreach (Material material in Cabine)
		{
			material.shader = DarkShader;
		}
		float fromLight = 0f;
		float fromLight2 = 0f;
		float targetOnLight = 1f;
		float targetOnLight2 = 1f;
		while (Time.unscaledTime < end)
		{
			// t runs from 0 to 1. For example, with TimeLight 0.2, 0.05 s in gives t = 0.25. The
			// last frame may stop short of t = 1, so the end value is written after the loop.
			float t = (end - Time.unscaledTime) / TimeLight;
			t = 1f - t;
			float temp = Mathf.Lerp(fromLight, targetOnLight, t);
			float temp2 = Mathf.Lerp(fromLight2, targetOnLight2, t);
			foreach (Material material in Cabine)
			{
				material.SetFloat("_R", temp);
				material.SetFloat("_G", temp2);
			}
			yield return null;
		}
		foreach (Material material in Cabine)
		{
			material.SetFloat("_R", targetOnLight);
			material.SetFloat("_G", targetOnLight2);
		}
	}

	private IEnumerator LerpOff()
	{
		res = true;
		float end = Time.unscaledTime + TimeLight;
		float fromLight = 0f;
		float fromLight2 = 0f;
		foreach (Material material in Cabine)
		{
			material.shader = DarkShader;
		}
		fromLight = 1f;
		fromLight2 = 1f;
		float targetOnLight = 0.3f;
		float targetOnLight2 = 0.15f;
		float temp = 0f;
		float temp2 = 0f;
		while (Time.unscaledTime < end)
		{
			// Fades from 1 and 1 down to 0.3 and 0.15. Halfway through, t = 0.5 gives _R 0.65 and
			// _G 0.575.
			float t = (end - Time.unscaledTime) / TimeLight;
			t = 1f - t;
			temp = Mathf.Lerp(fromLight, targetOnLight, t);
			temp2 = Mathf.Lerp(fromLight2, targetOnLight2, t);
			foreach (Material material in Cabine)
			{
				material.SetFloat("_R", temp);
				material.SetFloat("_G", temp2);
			}
			yield return null;
		}
		foreach (Material material in Cabine)
		{
			material.SetFloat("_R", targetOnLight);
			material.SetFloat("_G", targetOnLight2);
		}
	}

	private void ActivateLights()
	{
		// Indicator 1 is shown while the lights are off and hidden while they are on. Station
		// entry and exit change only this indicator, not the lamps.
		HeadLampsIndicator[1].SetActive(false);
	}

	private void DeactivateLights()
	{
		HeadLampsIndicator[1].SetActive(true);
	}
}
