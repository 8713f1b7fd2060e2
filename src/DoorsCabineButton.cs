/*
 * Door control in the cabin: a click or its bound key toggles the train doors when they may be
 * used, then blocks further toggles for three seconds. Each frame it also picks the hover text:
 * one string for open doors, one for closed doors, and a third when the doors cannot be used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using g = Stats;

public class DoorsCabineButton : baseCabineUI {
    public string descriptionOn;
    public string descriptionOff;
    public string descriptionUnavable;

    string standartDescription;
    KeyCode openBtn;
    bool isOpenDoors;

    bool avaible = true;

    void Start() {
        standartDescription = description;
        CashedKeyType();
        // The three texts are localized once here; the base class localizes description in
        // OnEnable, which runs before Start.
        descriptionOff = Localizator.Localize(descriptionOff);
        descriptionOn = Localizator.Localize(descriptionOn);
        descriptionUnavable = Localizator.Localize(descriptionUnavable);

    }

    void CashedKeyType() {
        openBtn = KeyboardSettings.GetKey(KeyType.OpenCloseDoors);
        keyCodes.Add(openBtn);
    }

    public override void Activate() {
        // avaible is cleared here and set back by WaitCostil, so further clicks or key presses
        // within three seconds do nothing.
        if (CanOpenDoors() && avaible) {
            Train.player.trainUserController.SwitchDoors();
            // Read after SwitchDoors, so it holds the state that follows the toggle.
            isOpenDoors = DoorsController.Instance.isOpenDoors();
            TweenButtonDownUP();
            avaible = false;
            StartCoroutine(WaitCostil());
        }
    }

    IEnumerator WaitCostil() {
        yield return new WaitForSeconds(3f);
        avaible = true;
    }

    public override void Deactivate() {
    }

    void Update() {
        KeyMapBinding();
        if (CanOpenDoors()) {
            description = Description();
        } else {
            description = descriptionUnavable;
        }
    }

    string Description() {
        if (DoorsController.Instance.isOpenDoors()) {
            return descriptionOn;
        } else {
            return descriptionOff;
        }
    }

    /// <summary>
    /// Doors are usable only when enabled, not locked, and the speed is exactly 0; any nonzero
    /// speed counts as moving.
    /// </summary>
    bool CanOpenDoors() {
        if (UIDoorsButton.enableDoors && !UIDoorsButton.lockedDoors) {
            if (Train.player.trainController.speed == 0) {
                return true;
            } else {
                return false;
            }
        } else {
            return false;
        }
    }

    void KeyMapBinding() {
        if (Input.GetKeyDown(openBtn)) {
            Activate();
        }
    }
}
