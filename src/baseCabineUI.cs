/*
 * Base for cabin controls. Subclasses override Activate and Deactivate, list their bound keys in
 * keyCodes for the key hints, and use the two tween helpers to animate the button.
 */
using System.Collections.Generic;
using UnityEngine;

public class baseCabineUI : MonoBehaviour {
    public UITweener tween;
    public string description = "Заполните Description";

    [HideInInspector]
    public List<KeyCode> keyCodes = new List<KeyCode>();
    /// <summary>
    /// True means the next SwitchTween plays forward.
    /// </summary>
    bool isOn = true;

    void OnEnable() {
        description = Localizator.Localize(description);
    }

    public virtual void Activate() { }
    public virtual void Deactivate() { }

    public void TweenButtonDownUP() {
        if (tween) {
            // One-shot handler: when the forward play finishes, it plays in reverse and removes
            // itself, giving a press-and-return motion.
            tween.onFinished.Add(new EventDelegate(() => {
                tween.PlayReverse();
                tween.onFinished.Clear();
            }));
            // Restarts from the beginning, so each press plays the full forward part.
            tween.ResetToBeginning();
            tween.Play();
        }
    }

    void TweenDown() {
    }

    void TweenUP() {
    }

    public void SwitchTween() {
        if (tween) {
            if (isOn) {
                tween.Play();
                isOn = false;
            }
            else {
                tween.PlayReverse();
                isOn = true;
            }


        }
    }
}
