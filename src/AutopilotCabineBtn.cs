/*
 * Cabin button that calls AutopilotV1's AutoPilotClick and plays a press animation, either when
 * clicked or when its bound key is pressed.
 */
using UnityEngine;



public class AutopilotCabineBtn : baseCabineUI
{
    private KeyCode autopilot;

	// Use this for initialization
	void Start () {
        CashedKeyType();
	}

    private void CashedKeyType()
    {
        // The key is cached once at Start, so a later rebinding is not picked up here.
        autopilot = KeyboardSettings.GetKey(KeyType.Autopilot, KeyboardSettingsType.Default);
        keyCodes.Add(autopilot);
    }

    public override void Activate()
    {
        AutopilotV1.Instance.AutoPilotClick();
        TweenButtonDownUP();
    }

    public override void Deactivate()
    {

    }

    void KeyMapBinding()
    {
        if (Input.GetKeyDown(autopilot))
            Activate();
    }

    // Update is called once per frame
    void Update()
    {
        KeyMapBinding();
    }
}
