/*
 * Turns left-button mouse drags into a smoothed, clamped camera rotation with optional random
 * sway. Update records whether a press began outside UI, feeds scaled mouse deltas to Aim, and
 * adds them and the noise to target angles. It then moves the applied angles a fraction of the way
 * toward those targets. Start must run first to capture originalRotation and the local pose.
 * FixedUpdate also writes localRotation, easing it toward the captured start angles plus a
 * decaying offset, so the visible result depends on how the two loops interleave.
 */
using UnityEngine;

[AddComponentMenu("Character/FPS Input Controller")]

public class MenuFpsController : MonoBehaviour {

	[HideInInspector]
	Vector2 mouseDirection;

	public bool Noise = false;

	float rotationX;
	float rotationY;
	/// <summary>
	/// Target angles that input accumulates into; rotationX and rotationY chase them.
	/// </summary>
	float rotationXtemp;
	float rotationYtemp;
	Quaternion originalRotation;

	float noisedeltaX;
	float noisedeltaY;

	[HideInInspector]
	public float sensitivityXMult = 1f;
	[HideInInspector]
	public float sensitivityYMult = 1f;
	float stunY;

	public float sensitivityX = 15F;
	public float sensitivityY = 15F;

	public float minimumX = -360F;
	public float maximumX = 360F;

	public float minimumY = -60F;
	public float maximumY = 60F;

	public float delayMouse = 3F;
	public float noiseX = 0.1f;
	public float noiseY = 0.1f;

	[HideInInspector]
	public Vector3 direction;

	float breathHolderValtarget = 1;
	float breathHolderVal = 1;
	[HideInInspector]
	public Vector3 rotationDif;
	[HideInInspector]
	public Vector3 positionDif;

	Vector3 lastRotation;

	Vector3 localCameraPositionTemp;
	Quaternion localCameraRotationTemp;

	Vector3 localCameraRotationOffset;

	public bool stationCam = false;

	bool mouseDown;

	void Start () {

		if (this)
		{
			localCameraPositionTemp = gameObject.transform.localPosition;
			localCameraRotationTemp = gameObject.transform.localRotation;
		}

		if (GetComponent<Rigidbody>() )
			GetComponent<Rigidbody>().freezeRotation = true;
		originalRotation = transform.localRotation;
	}

	public bool canMove =  true;

	public void CameraForceRotation(Vector3 axis)
	{
		// The offset is added to the start angles in FixedUpdate and decays toward zero, so a
		// forced rotation fades out.
		localCameraRotationOffset = axis;
	}

	void FixedUpdate()
	{
	

		float t_walkCycleSpeed = 1.0f;
		

		float t_headBobSideMovement = 1.3f;
		float t_headBobSideTilt = 1.3f;

		// With t = unscaled delta times 3, at 60 fps each step removes about 5% of the remaining
		// offset, regardless of timeScale.
		localCameraRotationOffset = Vector3.Lerp(localCameraRotationOffset, Vector3.zero, Time.unscaledDeltaTime * 3);

		float t_xHeadBob = Mathf.Cos(Time.fixedUnscaledTime * 10 * t_walkCycleSpeed) * 0.3f * t_headBobSideMovement;
		float t_zHeadBob = Mathf.Sin(Time.fixedUnscaledTime * 5 * t_walkCycleSpeed) * 0.2f * t_headBobSideTilt;

		gameObject.transform.localRotation = Quaternion.Lerp(gameObject.transform.localRotation, Quaternion.Euler(localCameraRotationTemp.eulerAngles + localCameraRotationOffset ), Time.unscaledDeltaTime * 3);
	}

	public void HideGun(bool visible)
	{
	}

	public void Boost(float mult)
	{
	}

	public void Move(Vector3 directionVector)
	{
		direction = directionVector;

		if (directionVector != Vector3.zero)
		{
			// Get the length of the directon vector and then normalize it
			// Dividing by the length is cheaper than normalizing when we already have the length anyway
			float directionLength = directionVector.magnitude;
			// Example: (0.3,0.4,0) has length 0.5, which is squared to 0.25, giving (0.15,0.2,0).
			// (3,4,0) is clamped to length 1.
			directionVector = directionVector / directionLength;

			// Make sure the length is no bigger than 1
			directionLength = Mathf.Min(1, directionLength);

			// Make the input vector more sensitive towards the extremes and less sensitive in the middle
			// This makes it easier to control slow speeds when using analog sticks
			directionLength *= directionLength;

			// Multiply the normalized direction vector by the modified length
			directionVector *= directionLength;
		}

		Quaternion  newRotation = transform.rotation;

		Vector3 rot = newRotation.eulerAngles;
		rot.x = 0;
		rot.z = 0;
		newRotation.eulerAngles = rot;


	}

	public void Jump(bool jump)
	{
	}

	public void Aim(Vector2 direction)
	{
		mouseDirection = direction;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// Presses that land on UI elements don't start a drag.
			if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
				mouseDown = true;
		}
		if (Input.GetMouseButtonUp(0))
		{
			mouseDown  = false;
			mouseDirection = Vector2.zero;
		}
					
		if (mouseDown) Aim(new Vector2(Input.GetAxis("Mouse X") * 5, Input.GetAxis("Mouse Y") * 5));

		//Noise
		if (Noise)
		{
			// Integer Random.Range gives -10..9, and integer division by 5 turns it into -2..1.
			// Each frame the noise moves 1% toward that target, and the timeScale factor freezes
			// it while paused.
			noisedeltaX += (Mathf.Cos(Time.unscaledTime) * Random.Range(-10,10)/5 * noiseX - noisedeltaX) / 100 * Time.timeScale;
			noisedeltaY += (Mathf.Sin(Time.unscaledTime) * Random.Range(-10, 10) / 5 * noiseY - noisedeltaY) / 100 * Time.timeScale;
		}
		else
		{
			noisedeltaX = 0;
			noisedeltaY = 0;
		}

		rotationXtemp += mouseDirection.x * sensitivityX * sensitivityXMult + (noisedeltaX * breathHolderVal);
		rotationYtemp += mouseDirection.y * sensitivityY * sensitivityYMult + (noisedeltaY * breathHolderVal);

		// With delayMouse 3, a target of 30 from 0 gives 10, then about 16.7, then about 21.1.
		rotationX += (rotationXtemp - rotationX) / delayMouse;
		rotationY += (rotationYtemp - rotationY) / delayMouse;

		rotationX = ClampAngle(rotationX, minimumX, maximumX);
		rotationY = ClampAngle(rotationY, minimumY, maximumY);

		// Clamping the targets too stops them running past the limits, so reversing direction
		// takes effect at once.
		rotationYtemp = ClampAngle(rotationYtemp, minimumY, maximumY);
		rotationXtemp = ClampAngle(rotationXtemp, minimumX, maximumX);

		Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
		// stunY tilts pitch without entering the accumulated targets.
		Quaternion yQuaternion = Quaternion.AngleAxis(rotationY + stunY, Vector3.left);
			
		transform.localRotation = originalRotation * xQuaternion * yQuaternion;

		// Raw euler differences can jump by about 360 when an angle wraps.
		rotationDif = transform.rotation.eulerAngles - lastRotation;
		positionDif = transform.localPosition - positionDif;
		lastRotation = transform.rotation.eulerAngles;
	}


	public void Holdbreath(float val)
	{
		breathHolderValtarget = val;
	}

	public void Stun(float val)
	{
		stunY = val;
	}

	static float ClampAngle(float angle, float min, float max)
	{
		// Wraps only once: 370 becomes 10, but 800 becomes 440 and is then clamped to max.
		if (angle < -360F)
			angle += 360F;
		if (angle > 360F)
			angle -= 360F;


		return Mathf.Clamp(angle, min, max);
	}

}
