/*
 * Rotates a handle to follow a brake slider: each BreakSliderChange value restarts one coroutine
 * that maps the value between StartHandle and EndHandle, scales InputAxis by the result and eases
 * the handle's local rotation toward that Euler angle every frame.
 */
using UnityEngine;
using System.Collections;


public class BreakSpeed : MonoBehaviour {

	public Transform HandleSpeed;
	public float StartHandle;
	public float EndHandle;
	public Vector3 InputAxis;
	float temp;
    
	// Use this for initialization
	void OnEnable () {
		EventAgregator.AddListener(EventSignal.BreakSliderChange, MoveSpeed);
	}	

	void OnDisable ()
	{
		EventAgregator.RemoveListener(EventSignal.BreakSliderChange, MoveSpeed);
	}

	void MoveSpeed(object sliderValue)
	{
		// Stops the previous easing loop so only the latest slider value drives the handle.
		StopAllCoroutines();
		StartCoroutine(Lerp((float)sliderValue));
	}

	IEnumerator Lerp(float sliderValue)
	{
		while (true)
		{
			temp = Mathf.LerpUnclamped(StartHandle, EndHandle, sliderValue);
			Vector3 vectorTemp = InputAxis * temp;
			Quaternion angle = Quaternion.Lerp(HandleSpeed.transform.localRotation, Quaternion.Euler(vectorTemp),
				Time.deltaTime * 5);
			HandleSpeed.transform.localRotation = angle;
			yield return null;
		}
	}
}
