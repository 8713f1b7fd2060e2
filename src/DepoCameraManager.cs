/*
 * Switches among three camera GameObjects so only the chosen one stays active, and tints that
 * camera's button with selectedColor while setting the other two buttons to white. Enabling the
 * component starts on the front camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class DepoCameraManager : MonoBehaviour
{
    public GameObject frontCamera;
    public GameObject salonCamera;
    public GameObject autoCamera;

    public Image frontCameraBtn;
    public Image salonCameraBtn;
    public Image autoCameraBtn;

    public Color selectedColor;

    void OnEnable()
    {
        FrontCamera();
    }

    void OnDisable()
    {

    }

    public void FrontCamera()
    {
        // Each switch method turns the other two cameras off before turning its own on, so no two
        // cameras are left active at once.
        salonCamera.SetActive(false);
        autoCamera.SetActive(false);
        frontCamera.SetActive(true);

        frontCameraBtn.color = selectedColor;
        salonCameraBtn.color = Color.white;
        autoCameraBtn.color = Color.white;
    }

    public void SalonCamera()
    {
        autoCamera.SetActive(false);
        frontCamera.SetActive(false);
        salonCamera.SetActive(true);

        frontCameraBtn.color = Color.white;
        salonCameraBtn.color = selectedColor;
        autoCameraBtn.color = Color.white;
    }

    public void AutoCamera()
    {
        salonCamera.SetActive(false);
        frontCamera.SetActive(false);
        autoCamera.SetActive(true);

        frontCameraBtn.color = Color.white;
        salonCameraBtn.color = Color.white;
        autoCameraBtn.color = selectedColor;
    }
}
