/*
 * Turns the depth-of-field effect on a post-processing profile on or off, and enabling this
 * component turns the blur on.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class BlurChange : MonoBehaviour
{
    public PostProcessingProfile Profile;

    public float TimeBlurAnim;

    void OnEnable()
    {
        Change(true);
    }

    public void OnBlur()
    {
        Change(true);
    }

    public void OffBlur()
    {
        Change(false);
    }

    void Change(bool status)
    {
        Profile.depthOfField.enabled = status;
    }
}
