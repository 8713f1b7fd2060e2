/*
 * Fills the attached UI Text with the localized string for key, 0.2 seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Syroza;

public class TextLoc : MonoBehaviour
{
    public string key;
    Text text;
    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
        Invoke("Loc", 0.2f);
    }

    void Loc()
    {
        // Joining with string.Empty turns a null lookup result into an empty string.
        text.text = string.Empty + Localizator.GetString(key);
    }
}
