/*
 * Generic cabin button that raises a UnityEvent set in the Inspector and animates according to
 * ButtonType. An optional key binding triggers it the same way as a click.
 */
using UnityEngine;
using Rewired;
using g = Stats;
using UnityEngine.Events;

public class EmptyButtonUI : baseCabineUI {
    public enum ButtonType {
        OneClick,
        UpAndDown,
        Rotated
    }
    public KeyType buttonKey;

    public ButtonType buttonType;

    public UnityEvent uEvent;

    KeyCode key;

    private void Awake() {
        // KeyType.None leaves the button mouse-only: no key is cached or listed, and Update
        // returns early.
        if (buttonKey == KeyType.None)
            return;
        key = KeyboardSettings.GetKey(buttonKey);
        keyCodes.Add(key);
    }

    void Update() {
        if (buttonKey == KeyType.None)
            return;
        if (Input.GetKeyDown(key)) {
            Activate();
        }
    }

    public override void Activate() {
        uEvent.Invoke();
        // OneClick plays down and back up. The other types flip the tween, and only UpAndDown
        // flips it back on release, so Rotated keeps its new position until the next click.
        if (buttonType == ButtonType.OneClick) {

            TweenButtonDownUP();
        } else {
            SwitchTween();
        }
    }

    public override void Deactivate() {
        if (buttonType == ButtonType.UpAndDown) {
            SwitchTween();
        }

    }
}
