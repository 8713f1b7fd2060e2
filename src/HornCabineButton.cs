/*
 * Sounds the horn for as long as its key or the mouse button is held. Pressing plays the clip and
 * flips the tween; releasing stops it and flips the tween back.
 */
using UnityEngine;
using Rewired;
using g = Stats;
public class HornCabineButton : baseCabineUI
{
    KeyCode horn;
    void Start()
    {
        horn = KeyboardSettings.GetKey(KeyType.Horn);
        keyCodes.Add(horn);
    }

    public override void Activate()
    {
        Horn.Instance.PlayClip();
        SwitchTween();
    }

    public override void Deactivate()
    {
        Horn.Instance.Release();
        SwitchTween();
    }

    void Update()
    {
        KeyMapBinding();
    }

    void KeyMapBinding()
    {

        if (Input.GetKeyDown(horn))
        {
            Activate();
        }
        if (Input.GetKeyUp(horn))
        {
            Deactivate();
        }
    }
}
