/*
 * Turns the camera's post-processing on at quality level 4 and above and off below it. The check
 * runs on enable and on each QualityChanged event. Screen-space ambient occlusion is switched off
 * at every level.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.PostProcessing;

public class PostprocessingSettings : MonoBehaviour {
    ScreenSpaceAmbientOcclusion oclusion;
    PostProcessingBehaviour postProcessing;

    void OnEnable() {
        EventAgregator.AddListener(EventSignal.QualityChanged, Check);
        Check();
    }

    private void OnDisable() {
        // Paired with OnEnable, so a disabled object receives no quality events.
        EventAgregator.RemoveListener(EventSignal.QualityChanged, Check);
    }

    void Check() {
        // Both components are looked up on every check and are expected on this same object.
        oclusion = GetComponent<ScreenSpaceAmbientOcclusion>();
        postProcessing = GetComponent<PostProcessingBehaviour>();
        if (QualitySettings.GetQualityLevel() >= 4) {
            oclusion.enabled = false;
            postProcessing.enabled = true;
            Debug.Log("EnablePostproc");
        } else {
            oclusion.enabled = false;
            postProcessing.enabled = false;
            Debug.Log("DisablePostproc");
        }

    }
}
