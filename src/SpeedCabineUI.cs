/*
 * Throttle lever. Its slider is changed by vertical mouse movement while held, or by the two speed
 * keys at one unit per second, and each change rotates the lever model. While BrakeTrain reports
 * stopping, the slider is held at 0 every frame. A respawn event also resets it to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using g = Stats;

public class SpeedCabineUI : baseCabineUI {
    bool isActive;
    public Slider slider;
    public GameObject view;
    public Transform HandleSpeed;
    public float StartHandle;
    public float EndHandle;
    public Vector3 InputAxis;

    KeyCode speedUp;
    KeyCode speedDown;

    void Awake() {
        // Starts hidden; this also plays the Handle2 sound.
        Deactivate();
        // Calls ChangeType only when the stored type is not "StandartSpeed", the reverse of
        // FixedSliderCabineUI.
        if (g.GetTypeSpeed() != "StandartSpeed") {
            TypeSpeed.Instance.ChangeType(true);
        }
        EventAgregator.AddListener("RespawnTrain", OnCrash);
    }

    private void OnDestroy() {
        EventAgregator.RemoveListener("RespawnTrain", OnCrash);
    }

    void OnCrash() {
        slider.value = 0f;
    }

    private void Start() {
        // Keys are read in Start, which runs before the first Update.
        speedUp = KeyboardSettings.GetKey(KeyType.SpeedUp);
        speedDown = KeyboardSettings.GetKey(KeyType.SpeedDown);
        keyCodes.Add(speedUp);
        keyCodes.Add(speedDown);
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
            slider.value = 0f;
            MoveHandle();
        } else {
            if (isActive) {
                // An axis reading of 5 adds 0.1 in one frame.
                slider.value += Input.GetAxis("Mouse Y") / 50f ;
                MoveHandle();
            }
        }
    }

    void MoveHandle() {
        // With StartHandle -30, EndHandle 30 and a value of 0.25, the angle is -15 about
        // InputAxis.
        float temp = Mathf.LerpUnclamped(StartHandle, EndHandle, slider.value);
        Vector3 vectorTemp = InputAxis * temp;
        HandleSpeed.transform.localRotation = Quaternion.Euler(vectorTemp);

    }

    void KeyMapBinding() {
        if (Input.GetKey(speedUp)) {
            // The key path rotates the lever even while its view is hidden.
            slider.value += 1f * Time.deltaTime;
            MoveHandle();
        }
        if (Input.GetKey(speedDown)) {
            slider.value -= 1f * Time.deltaTime;
            MoveHandle();
        }
    }
}
