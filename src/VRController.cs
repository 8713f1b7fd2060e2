using UnityEngine;

public class VRController : MonoBehaviour {

	public bool isOut = false;
	public float initialYAngle = 0f;		// Начальный угол Y вращения камеры
	public float appliedGyroYAngle = 0f;	// Угол, применяемый к настройке поворота корневого объекта (если есть)
	public float calibrationYAngle = 0f;	// Угол, используемый для калибровки Y объекта
											// Это автоматически рассчитывается на основе 
											// ориентации игрового устройства позже

	Quaternion rot;							//Поворот камеры

	Quaternion mult;

	Gyroscope gyro;							// Гироскоп устройства

	private bool gyroWork;

	void Start () {
		if (isOut) {
			Activate ();
		} else {
			// Unless isOut is set, activation waits 0.5 s after Start.
			Invoke ("Activate", 0.5f);
		}
	}
	void Activate()
	{
		// On devices without a gyroscope gyroWork stays false and the camera never moves.
		if (SystemInfo.supportsGyroscope) 
		{
			gyro = Input.gyro;
			gyro.enabled = true;

			Application.targetFrameRate = 60;

			rot = new Quaternion (0, 0, 1, 0);

			CalibrateYAngle ();
		}
	}

	void Update () 
	{
		if (gyroWork) 
		{
			ApplyGyroRotation ();
			// The calibration turn is applied again over each new attitude.
			transform.Rotate(0f, 0f, -calibrationYAngle, Space.Self);
		}
	}

    //Крутилка
    void ApplyGyroRotation() 
	{
		transform.localRotation = gyro.attitude;
		// The 180° turn is about local z, and the stored angle is the z Euler angle.
		transform.Rotate(0f, 0f, 180f, Space.Self);
		appliedGyroYAngle = transform.localRotation.eulerAngles.z;
	}

    public void CalibrateYAngle() 
	{
		transform.localRotation = gyro.attitude;
		appliedGyroYAngle = transform.localEulerAngles.z;

		// Example: z reads 250 and initialYAngle is 0, so calibrationYAngle is 250 and the camera
		// is turned back by 250.
		calibrationYAngle = appliedGyroYAngle - initialYAngle;

		transform.Rotate(0f, 0f, -calibrationYAngle, Space.Self);
		gyroWork = true;
	}
}
