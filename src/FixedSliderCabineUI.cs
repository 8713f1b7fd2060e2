/*
 * Speed-and-brake lever built on a FixedSlider. While the lever is held, vertical mouse movement
 * changes one slider value. Values above 0.5 feed SpeedSliderChange and values below 0.5 feed
 * BreakSliderChange. The bound keys step the value by 0.25 and let the FixedSlider reset and check
 * it. A coroutine rotates the lever model to the slider value every frame. Releasing the lever
 * hides its view only after the slider's animation time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using g = Stats;

public class FixedSliderCabineUI : baseCabineUI {
    bool isActive;
    public FixedSlider fSlider;
    public GameObject view;
    public Transform HandleSpeed;
    public float StartHandle;
    public float EndHandle;
    public Vector3 InputAxis;

    KeyCode speedUp;
    KeyCode speedDown;
    Coroutine disableViewRoutine;

    void Awake() {
        // Deactivate here starts the delayed hide, so the lever starts hidden.
        Deactivate();
        // Asks TypeSpeed to change type only when the stored type is "StandartSpeed";
        // SpeedCabineUI uses the opposite test.
        if (g.GetTypeSpeed() == "StandartSpeed") {
            TypeSpeed.Instance.ChangeType(true);
        }
        StartCoroutine(MoveHandle());
        speedUp = KeyboardSettings.GetKey(KeyType.SpeedUp);
        speedDown = KeyboardSettings.GetKey(KeyType.SpeedDown);
        keyCodes.Add(speedUp);
        keyCodes.Add(speedDown);
        EventAgregator.AddListener("RespawnTrain", OnCrash);
    }

    private void OnDestroy() {
        EventAgregator.RemoveListener("RespawnTrain", OnCrash);
    }

    void OnCrash() {
        fSlider.MainSlider.value = 0f;
    }


    public override void Activate() {
        SoundPlayer.Instance.Play("Handle1");
        view.SetActive(true);
        isActive = true;
        fSlider.Reset();
        fSlider.OnBeginDrag();
        fSlider.DownHandle();
        // Cancels a hide still pending from an earlier release, so the view stays on while held.
        if (disableViewRoutine != null) {
            StopCoroutine(disableViewRoutine);
            disableViewRoutine = null;
        }
    }
    public override void Deactivate() {
        fSlider.Reset();
        fSlider.Check();
        disableViewRoutine = StartCoroutine(DisableView());
        isActive = false;
    }

    void Update() {
        KeyMapBinding();
        // While stopping, mouse input is ignored and nothing is broadcast.
        if (BrakeTrain.Instance.stopping) {
        } else {
            if (isActive) {
                fSlider.MainSlider.value += Input.GetAxis("Mouse Y") / 50f;
                // Both events come from one value: 0.75 gives speed 0.5 and brake 0, 0.25 gives
                // speed 0 and brake 0.5, and 0.5 gives 0 for both.
                EventAgregator.Invoke(EventSignal.SpeedSliderChange, Mathf.InverseLerp(0.5f, 1f, fSlider.MainSlider.value));
                EventAgregator.Invoke(EventSignal.BreakSliderChange, Mathf.InverseLerp(0.5f, 0f, fSlider.MainSlider.value));
            }
        }
    }

    IEnumerator DisableView() {
        yield return new WaitForSeconds(fSlider.timeAnim);
        view.SetActive(false);
    }

    IEnumerator MoveHandle() {
        while (true) {
            // Same mapping as the other levers, but recomputed every frame, so changes from any
            // source move the model.
            float temp = Mathf.LerpUnclamped(StartHandle, EndHandle, fSlider.MainSlider.value);
            Vector3 vectorTemp = InputAxis * temp;
            HandleSpeed.transform.localRotation = Quaternion.Euler(vectorTemp);
            yield return null;
        }

    }


    void KeyMapBinding() {
        if (Input.GetKeyDown(speedUp)) {
            // Each press is a quarter step; the FixedSlider's Reset and Check then process the new
            // value.
            fSlider.MainSlider.value += 0.25f;
            fSlider.Reset();
            fSlider.Check();
        }
        if (Input.GetKeyDown(speedDown)) {
            fSlider.MainSlider.value -= 0.25f;
            fSlider.Reset();
            fSlider.Check();

        }
    }
}
