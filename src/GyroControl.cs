using UnityEngine;

/// <summary>
/// Applies the device attitude on top of the camera's rotation at enable, so the view turns with
/// the device relative to where it was held at that moment.
/// </summary>
public class GyroControl : MonoBehaviour
{
    public bool gyroEnabled = true;

    // Фактор фильтра нижних частот
    private const float lowPassFilterFactor = 0.2f;

    // Начальные положения
    readonly Quaternion baseIdentity = Quaternion.Euler(0, 0, 0);
    readonly Quaternion landscapeRight = Quaternion.Euler(0, 0, 90);
    readonly Quaternion landscapeLeft = Quaternion.Euler(0, 0, -90);
    readonly Quaternion upsideDown = Quaternion.Euler(0, 0, 180);

    private Quaternion cameraBase = Quaternion.identity;    // Начальное положение камеры
    private Quaternion calibration = Quaternion.identity;   // Смещение гироскопа
    private Quaternion baseOrientation = Quaternion.Euler(0, 0, 0); // Фиксированная ориентация гироскопа
    private Quaternion baseOrientationRotationFix = Quaternion.identity;
    private Quaternion referanceRotation = Quaternion.identity; // Опорное вращение

    private bool debug = true;

    // Чтобы активировать гироскоп и гироскоп включался в начале игры или при возобновлении игры
    void OnEnable()
    {
        Input.gyro.enabled = true;

        // Order matters: calibration and cameraBase must be captured before
        // RecalculateReferenceRotation reads calibration.
        UpdateCalibration();
        UpdateCamera();
        RecalculateReferenceRotation();
    }

    void Start()
    {

    }

    //Обновление камеры (при максимальной частоте кадров)
    void Update()
    {
        // Without a gyroscope the camera keeps whatever rotation it had.
        if (SystemInfo.supportsGyroscope)
        {
            // Right after enable, referanceRotation * attitude equals Inverse(baseOrientation),
            // which is identity, so the camera starts exactly at cameraBase.
            this.transform.localRotation = cameraBase * ConvertRotation(referanceRotation * Input.gyro.attitude);
        }
    }

    void UpdateCalibration()
    {
        calibration = Input.gyro.attitude;
    }

    // Обновление начального положения камеры
    void UpdateCamera()
    {
        cameraBase = this.transform.localRotation;
    }

    // Корректировка начального положения с учетом смещения гироскопа
    void RecalculateReferenceRotation()
    {
        referanceRotation = Quaternion.Inverse(baseOrientation) * Quaternion.Inverse(calibration);
    }

    // Конвертация изменения положения гироскопа в состояние Unity
    static Quaternion ConvertRotation(Quaternion q) { return new Quaternion(q.x, q.y, -q.z, -q.w); }
}
