using UnityEngine;

/// <summary>
/// Looking round the cab with the mouse. Cab controls clear canMove while the mouse works one of
/// them, so the view stays still meanwhile.
/// </summary>
public class FPSController : MonoBehaviour
{
    public bool canMove = true;
    public float sensitivity = 3f;
    public float minimumY = -60f;
    public float maximumY = 60f;

    float rotationX;
    float rotationY;
    Quaternion originalRotation;

    void Start()
    {
        originalRotation = transform.localRotation;
    }

    void Update()
    {
        if (!canMove)
            return;
        rotationX += Input.GetAxis("Mouse X") * sensitivity;
        rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivity, minimumY, maximumY);
        // Yaw before pitch, from the starting rotation, as MenuFpsController does.
        transform.localRotation = originalRotation * Quaternion.AngleAxis(rotationX, Vector3.up) * Quaternion.AngleAxis(rotationY, Vector3.left);
    }
}
