using UnityEngine;

/// <summary>
/// Sets the frame rate once at start; a later change of the field has no effect.
/// </summary>
public class FpsLocker : MonoBehaviour
{
    public int targetFrameRate = 60;
    // Start is called before the first frame update
    void Start()
    {
        Application.targetFrameRate = targetFrameRate;
    }
}
