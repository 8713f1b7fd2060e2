/*
 * Toggles the cabin light through SwitchCabine on each click or key press and flips the button
 * tween to show the new state; releasing does nothing.
 */
using UnityEngine;
using Rewired;
using g = Stats;
public class InsideLightCabineButton : baseCabineUI
{
    KeyCode cabineLight;
    void Start()
    {
        cabineLight = KeyboardSettings.GetKey(KeyType.CabineLight);
        keyCodes.Add(cabineLight);
    }

    public override void Activate()
    {
        SwitchCabine.Instance.ActionCabineLight();
        SwitchTween();
    }

    public override void Deactivate()
    {
        
    }

    void Update()
    {
        KeyMapBinding();
    }


    void KeyMapBinding()
    {

        if (Input.GetKeyDown(cabineLight))
        {
            Activate();
        }

    
    }
}
