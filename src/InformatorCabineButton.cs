/*
 * Raises the "InformatorClick" event on each click or key press and plays a press-and-return
 * button animation; releasing does nothing.
 */
using UnityEngine;
using Rewired;
using g = Stats;

public class InformatorCabineButton : baseCabineUI {
    KeyCode informator;
    void Start() {
        informator = KeyboardSettings.GetKey(KeyType.Informator);
        keyCodes.Add(informator);
    }

    public override void Activate() {
        EventAgregator.Invoke("InformatorClick");
        TweenButtonDownUP();
    }

    public override void Deactivate() {
    }

    void Update() {
        KeyMapBinding();
    }

    void KeyMapBinding() {
        if (Input.GetKeyDown(informator)) {
            Activate();
        }
    }
}
