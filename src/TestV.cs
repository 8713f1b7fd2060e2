using UnityEngine;


public class TestV : MonoBehaviour 
{
	public Transform RootObject;	// Корневой объект, в котором будет повернута камера
	public Transform MainObj;		// Основная камера или внешний объект

	public float initialYAngle = 0f;		// Начальный угол Y вращения камеры
	public float appliedGyroYAngle = 0f;
	public float calibrationYAngle = 0f;

	public bool GyroWork;

	private Gyroscope Gyro;					// Гироскоп устройства

	private Quaternion finalrotation = Quaternion.identity;
	private Quaternion ResetRot = Quaternion.identity;
	private Quaternion baseOrientation = Quaternion.Euler(0, 0, 0); // Фиксированная ориентация гироскопа

	void Start () 
	{
	}

	/// <summary>
	/// Must run before GyroWork is set, because FixedUpdate reads Gyro only once GyroWork is true.
	/// </summary>
	void ActivateGyro()
	{
		Gyro = Input.gyro;
		Gyro.enabled = true;
		initialYAngle = transform.rotation.eulerAngles.y;

		CalibrateYAngle();
	}

	void FixedUpdate () 
	{
		if (GyroWork) 
		{
			// A factor of 0.2 per fixed step covers a fifth of the remaining angle each step,
			// which smooths sensor jitter.
			transform.localRotation = Quaternion.Slerp(transform.localRotation, ConvertRotation(Gyro.attitude) * finalrotation, 0.2f);
		}
	}


	static Quaternion ConvertRotation(Quaternion q) { return new Quaternion(q.x, q.y, -q.z, -q.w); }

	//Старая калибровка
	public void CalibrateYAngle ()
	{
		// The root gets the inverse of the current attitude, so at calibration the camera's world
		// rotation cancels to identity.
		transform.localRotation = ConvertRotation(Gyro.attitude);
		RootObject.transform.rotation = Quaternion.Inverse(ConvertRotation(Gyro.attitude));
		GyroWork = true;
	}
}
