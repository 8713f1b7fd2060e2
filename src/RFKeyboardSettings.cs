/*
 * Turns a UI element into a key-binding field for one action. Selecting it blanks the label and
 * starts KeyDetect, which polls every KeyCode each frame until a key other than Escape or the left
 * mouse button goes down. OnChange then saves that key through KeyboardSettings.SetKeyCodes,
 * deselects the field and raises the static OnKeyChange event. Every live instance listens to that
 * event, so a field whose action just lost its key to another field shows None.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RFKeyboardSettings : MonoBehaviour, ISelectHandler, IDeselectHandler, IPointerDownHandler
{
    [SerializeField]
    private KeyType m_KeyType;

    [Space (10), SerializeField]
    private Image Img;
    [SerializeField]
    private Text BindText;

    [Space(10), SerializeField]
    private Sprite ActiveSprite;

    [SerializeField]
    private GameObject ActiveObj;
    [SerializeField]
    private Sprite InactiveSprite;
    
    private string prevKey;
    private KeyCode pressedKey;
    private Coroutine keyDetectRoutine;

    private static event Action OnKeyChange;

    private void Awake()
    {
        BindText = GetComponent<Text>();

        OnKeyChange += CleanKey;

        pressedKey = KeyboardSettings.GetKey(m_KeyType, KeyboardSettingsType.Default);
        BindText.text = pressedKey.ToString();
    }

    private void OnDestroy()
    {
        OnKeyChange -= CleanKey;
    }

    private void OnChange()
    {
        string finalKey = pressedKey.ToString();

        // Pressing the key already shown ends the edit without saving.
        if (finalKey == prevKey)
        {
            EventSystem.current.SetSelectedGameObject(null);
            return;
        }

        if ((finalKey.Length == 1) && (char.IsLower(finalKey.ToCharArray()[0])))
        {
            BindText.text = finalKey.ToUpper();
        }
        else
        {
            BindText.text = finalKey;
        }

        if (!string.IsNullOrEmpty(finalKey))
        {
            try
            {
                KeyboardSettings.SetKeyCodes(m_KeyType, pressedKey);
                // Deselecting here runs OnDeselect; the label is no longer empty, so the new key
                // stays shown.
                EventSystem.current.SetSelectedGameObject(null);
                OnKeyChange();
            }
            catch (ArgumentException)
            {
                // If the save throws ArgumentException, detection restarts and waits for another
                // key.
                keyDetectRoutine = StartCoroutine(KeyDetect());
            }
        }
    }

    private void CleanKey()
    {
        if (KeyboardSettings.GetKey(m_KeyType) == KeyCode.None)
        {
            BindText.text = KeyCode.None.ToString();
        }
    }

    public void OnSelect(BaseEventData eventData)
    {
        // prevKey lets OnDeselect restore the label and lets OnChange spot an unchanged key.
        prevKey = BindText.text;
        BindText.text = string.Empty;

        if (ActiveSprite)
            Img.sprite = ActiveSprite;
        if (ActiveObj)
            ActiveObj.SetActive(true);

        keyDetectRoutine = StartCoroutine(KeyDetect());
    }

    public void OnDeselect(BaseEventData eventData)
    {
        // An empty label means no key was taken, so the old text comes back and detection stops.
        // After a successful change the label holds the new key and is kept.
        if (string.IsNullOrEmpty(BindText.text))
        {
            BindText.text = prevKey;
            if (keyDetectRoutine != null)
            {
                StopCoroutine(keyDetectRoutine);
                keyDetectRoutine = null;
            }
        }
        if (InactiveSprite)
            Img.sprite = InactiveSprite;
        if (ActiveObj)
            ActiveObj.SetActive(false);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        EventSystem.current.SetSelectedGameObject(gameObject, eventData);
    }

    private IEnumerator KeyDetect()
    {
        pressedKey = KeyCode.None;

        while (pressedKey == KeyCode.None)
        {
            yield return null;
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
            {
                if (Input.GetKeyDown(key))
                {
                    // Escape cancels through OnDeselect, which restores the old label; Escape is
                    // never taken as the new key.
                    if (Input.GetKeyDown(KeyCode.Escape))
                    {
                        OnDeselect(null);
                        continue;
                    }
                    else if (Input.GetKeyDown(KeyCode.Mouse0))
                    {
                        // A left click, such as the one that selected this field, is not taken as
                        // a binding.
                        continue;
                    }

                    pressedKey = key;
                    break;
                }
            }
        }

        OnChange();
    }

    private void OnDisable()
    {
        // Disabling the field in the middle of an edit cancels it the same way a deselect does.
        OnDeselect(null);
    }
}
