/*
 * Holds the automatic speed for VR driving, driven by a three-state train phase. In the tunnel
 * autoSpeed follows the recommended lever value every physics step. Entering a station sets it
 * once from the recommendation, and SetDistances can start LerpStop to brake toward EndPoint.
 * Leaving the station eases it toward 0.8 through LerpSpeed. isLerping is true while either
 * coroutine runs.
 */
using UnityEngine;
using System.Collections;

public class VRTrainHelper : MonoBehaviour {

	public enum State {inTunnel = 0, beforePassangers = 1, afterPassangers = 2}
	public State vrStateTrain;

	public static VRTrainHelper Instance;
	public Transform StartPoint, EndPoint;
	public float autoSpeed;
	public float durationLerp;
	public bool isLerping;

	void Awake () 
	{
		Instance = this;
		vrStateTrain = State.inTunnel;
	}

	void FixedUpdate ()
	{
		// Only inTunnel overwrites autoSpeed each step; in the other states the coroutines and
		// event methods own it.
		switch (vrStateTrain) 
		{
		case State.inTunnel:
			autoSpeed = UISpeedLeveler.valueRecommend;
			break;
		case State.beforePassangers:
				
				break;
		case State.afterPassangers:

				break;
		}
		// The U key starts the station stop by hand, using whatever points are stored.
		if (Input.GetKeyDown (KeyCode.U))
		{
			StartCoroutine ("LerpStop");
		}
	}

	public void ComingInStation()
	{
		// The guard applies the recommended speed only on the first call per station.
		if (vrStateTrain != State.beforePassangers) 
		{	
			vrStateTrain = State.beforePassangers;
			autoSpeed = TrainSpeedControlManager.Instance.recomendationSpeed;
		}
	}
	public void ReadyToExitStation()
	{
		if (vrStateTrain != State.afterPassangers) 
		{
			vrStateTrain = State.afterPassangers;
			// The string form of StartCoroutine passes one argument, so forward is true and the
			// target is 0.8.
			StartCoroutine ("LerpSpeed",true);
		}
	}
	public void OnTunnel()
	{
		if (vrStateTrain != State.inTunnel)
		{
			vrStateTrain = State.inTunnel;
		}
	}
	/// <summary>
	/// Each frame moves autoSpeed a fraction t toward the target, with t rising from 0 to 1 over
	/// durationLerp seconds of unscaled time. The last frames therefore bring it close to the
	/// target.
	/// </summary>
	IEnumerator LerpSpeed (bool forward)
	{
		float end = Time.unscaledTime + durationLerp;
		isLerping = true;
		float target = 0;
		if (forward)
			target = 0.8f;
		else
			target = 0f;
		while (Time.unscaledTime < end) 
		{
			float t = (end - Time.unscaledTime)/ durationLerp;
			t = 1 - t;
			autoSpeed = Mathf.Lerp (autoSpeed, target, t);
			yield return null;
		} 
		isLerping = false;
	}
	IEnumerator LerpStop()
	{
		// Distance is the full braking span; the loop runs until the train is within 105 units of
		// EndPoint.
		float Distance = Vector3.Distance (StartPoint.position, EndPoint.position);
		float target = 0;
		float CurDistance = Vector3.Distance(TrainController.Instance.transform.position, EndPoint.position);
		isLerping = true;
		while (CurDistance > 105) 
		{
			CurDistance = Vector3.Distance(TrainController.Instance.transform.position, EndPoint.position);
			// The fraction is the share of the span left: with a span of 500 and 400 left, lerpD
			// is 0.8, so autoSpeed 1 becomes 0.2. Mathf.Lerp clamps fractions above 1.
			float lerpD = CurDistance / Distance;
			autoSpeed = Mathf.Lerp (autoSpeed, target, lerpD);
			// The floor keeps the train creeping at 0.2 until it reaches the 105-unit radius.
			if (autoSpeed < .2f)
				autoSpeed = .2f;

			if (autoSpeed < 0.05f && TrainController.Instance.speed < 0.1f) 
			{
				break;
			}
			yield return null;
		} 
		// Inside the radius the automatic speed drops straight to zero.
		autoSpeed = 0;
		isLerping = false;
	}

	/// <summary>
	/// Stores the braking points and marks the train as before its passengers. Braking starts only
	/// in VR mode.
	/// </summary>
	public void SetDistances(Transform Start, Transform End)
	{
        StartPoint = Start;
		EndPoint = End;
        vrStateTrain = State.beforePassangers;
        if (VRModes.state == VRModes.State.VR) 
		{
			StartCoroutine ("LerpStop");
		}
	}
}
