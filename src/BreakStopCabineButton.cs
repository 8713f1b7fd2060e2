/*
 * Holds the train's stop for as long as its key or the mouse button is held. Activate asks
 * BrakeTrain to play its clip, flips the button tween, and saves the controller's acceleration
 * before replacing it with 0.5. Deactivate flips the tween back, restores the saved value and
 * releases BrakeTrain.
 */
using UnityEngine;
using Rewired;
using g = Stats;
public class BreakStopCabineButton : baseCabineUI
{

    bool isActive;
    float tempAcceleration;
    KeyCode breakStop;

    public void Awake() {
        CashedKeyType();
    }

    public override void Activate()
    {
        BrakeTrain.Instance.PlayClip();
        SwitchTween();
        // Activate and Deactivate must alternate: a second Activate would save 0.5 as the value to
        // restore, and a Deactivate with no prior Activate writes back the default 0.
        tempAcceleration = Train.player.trainController.acceleration;
        Train.player.trainController.acceleration = 0.5f;
    }

    void CashedKeyType() {
        breakStop = KeyboardSettings.GetKey(KeyType.BreakStop);
        keyCodes.Add(breakStop);
    }

    public override void Deactivate()
    {
        SwitchTween();
        Train.player.trainController.acceleration = tempAcceleration;
        BrakeTrain.Instance.Release();
    }

    void Update()
    {
        KeyMapBinding();
    }

    void KeyMapBinding()
    {

        if (Input.GetKeyDown(breakStop))
        {
            Activate();
        }
        if (Input.GetKeyUp(breakStop))
        {
            Deactivate();
        }
    }
}
