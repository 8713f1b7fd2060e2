/*
 * Toggles the exterior light through SwitchCabine on a click or key press and flips the button
 * tween to match; releasing does nothing.
 */
using UnityEngine;
using Rewired;
using g = Stats;

public class ExteriorLightCabineButton : baseCabineUI {
    KeyCode outLight;

    void Start() {
        outLight = KeyboardSettings.GetKey(KeyType.OutLight);
        keyCodes.Add(outLight);
    }

    public override void Activate() {
        SwitchCabine.Instance.ActionLight();
        SwitchTween();
    }
    public override void Deactivate() {
    }

    void Update() {
        KeyMapBinding();
    }

    void KeyMapBinding() {
        if (Input.GetKeyDown(outLight)) {
            Activate();
        }
    }
}
