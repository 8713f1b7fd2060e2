/*
 * Drives a brake lever. A slider value is changed by vertical mouse movement while the control is
 * held, or by two bound keys at one unit per second. That value sets the lever model's rotation
 * and scales a looping brake sound. Each frame, key input is read first. While BrakeTrain reports
 * stopping, the slider is pinned to 1 and mouse input is skipped. While the autopilot is enabled,
 * any positive value is pulled back to 0. A respawn event resets the slider to 1, and a coroutine
 * runs for the object's lifetime to ease the sound volume toward a target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using g = Stats;

public class BreakHandleCabineUI : baseCabineUI {
    bool isActive;
    public Slider slider;
    public GameObject view;
    public Transform HandleSpeed;
    public float StartHandle;
    public float EndHandle;
    public Vector3 InputAxis;
    public AudioSource breakSound;

    /// <summary>
    /// Read from KeyboardSettings once, in Start; nothing else here reads them again.
    /// </summary>
    KeyCode breakDown;
    KeyCode breakUp;

    void Start() {
        slider.value = 1f;
        // Places the lever model at slider value 1 before the view is hidden, so it starts in
        // position.
        MoveHandle();
        Deactivate();
        StartCoroutine(BreakSountControll());
        CashedKeyType();
        EventAgregator.AddListener("RespawnTrain", OnCrash);
    }

    private void OnDestroy() {
        EventAgregator.RemoveListener("RespawnTrain", OnCrash);
    }

    void OnCrash() {
        slider.value = 1f;
    }

    private void CashedKeyType() {
        breakDown = KeyboardSettings.GetKey(KeyType.BreakDown);
        breakUp = KeyboardSettings.GetKey(KeyType.BreakUp);
        // Listed in keyCodes so the aiming controller can show key hints for this control.
        keyCodes.Add(breakDown);
        keyCodes.Add(breakUp);
    }

    public override void Activate() {
        SoundPlayer.Instance.Play("Handle1");
        view.SetActive(true);
        isActive = true;
    }
    public override void Deactivate() {
        SoundPlayer.Instance.Play("Handle2");
        view.SetActive(false);
        isActive = false;
    }

    void Update() {
        KeyMapBinding();
        if (BrakeTrain.Instance.stopping) {
            slider.value = 1f;
            MoveHandle();
            return;
        } else {
            if (isActive) {
                // The Mouse Y axis is divided by 50, so an axis reading of 5 moves the slider by
                // 0.1 in that frame; the Slider keeps the value within its own range.
                slider.value += Input.GetAxis("Mouse Y") / 50f;
                MoveHandle();
            }
        }
        // Reached only when not stopping, because the stopping branch returns early.
        if (AutopilotV1.Instance && AutopilotV1.Instance.enable) {
            if (slider.value > 0f) {
                slider.value = 0f;
                MoveHandle();
            }
        }
    }

    void MoveHandle() {
        // Maps the slider to an angle without clamping: with StartHandle 0, EndHandle 60 and a
        // value of 0.5, the angle is 30, applied about InputAxis.
        float temp = Mathf.LerpUnclamped(StartHandle, EndHandle, slider.value);
        Vector3 vectorTemp = InputAxis * temp;
        HandleSpeed.transform.localRotation = Quaternion.Euler(vectorTemp);
    }

    public IEnumerator BreakSountControll() {
        breakSound.Play();
        while (true) {
            if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal) {
                if (!breakSound.enabled) {
                    // Disabling an AudioSource stops its playback, so it is played again after
                    // being re-enabled.
                    breakSound.enabled = true;
                    breakSound.Play();
                }
                // Volume grows with the share of top speed and with the slider: speed 30 of
                // maxSpeed 60 gives 0.5, times slider 1 and setting 1 gives 0.5.
                float targetVolume = Mathf.InverseLerp(0, Train.player.trainController.maxSpeed, Train.player.trainController.speed) * slider.value * UserSettings.SoundVolume;
                // Lerp by deltaTime covers only a fraction of the gap each step, so the volume
                // eases toward the target instead of jumping.
                breakSound.volume = Mathf.Lerp(breakSound.volume, targetVolume, Time.deltaTime);
            } else {
                if (breakSound.enabled)
                    breakSound.enabled = false;
            }
            // Waits about one frame of real time, independent of the time scale.
            yield return new WaitForSecondsRealtime(Time.unscaledDeltaTime);
        }
    }

    void KeyMapBinding() {
        if (Input.GetKey(breakDown)) {
            // Holding a key moves the slider by one unit per second of frame time.
            slider.value -= 1f * Time.deltaTime;
            MoveHandle();
        }
        if (Input.GetKey(breakUp)) {
            slider.value += 1f * Time.deltaTime;
            MoveHandle();
        }
    }
}
