/*
 * Gives a menu item hover feedback. OnEnter fades the highlight sprite in, turns the label black
 * and plays the cursor sound, OnExit reverses both fades, and OnEnable starts the item
 * unhighlighted.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CursorAnim : MonoBehaviour
{
    public Image Sprite;
    public Text TextButton;

    void OnEnable()
    {
        OnExit();
    }

    public void OnEnter()
    {
        Sprite.CrossFadeAlpha(1f, 0.2f, true);
        TextButton.CrossFadeColor(Color.black, 0.2f, true, false);
        SoundPlayer.Instance.Play("cursorSound", 1f);
    }

    public void OnExit()
    {
        Sprite.CrossFadeAlpha(0f, 0.2f, true);
        TextButton.CrossFadeColor(Color.white, 0.2f, true, false);
    }
}
