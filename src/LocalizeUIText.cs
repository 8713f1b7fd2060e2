/*
 * Hides a UI Text until Localizator is ready, then replaces the text with Localizator.Localize of
 * its current value, shows it and removes this component, so each label is translated once. Start
 * tries right away, Update retries every frame, and ForceUpdate lets callers trigger the same
 * step.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeUIText : MonoBehaviour
{
    Text text;

    void Awake()
    {
        if (!text)
        {
            text = this.GetComponent<Text>();
            // The text stays hidden so its untranslated value is not shown.
            text.enabled = false;
        }

        if (!text)
        {
            // Without a Text component there is nothing to localize, so the component removes
            // itself.
            Destroy(this);
        }
    }

    void Start()
    {
        if (Localizator.isInited)
            MakeLocalized();
    }

    public void ForceUpdate()
    {
        MakeLocalized();
    }

    void Update()
    {
        if (text)
        {
            MakeLocalized();
        }
    }

    private void MakeLocalized()
    {
        if (Application.isPlaying)
        {
            if (Localizator.isInited)
            {
                if (!text)
                {
                    text = this.GetComponent<Text>();
                }
                text.text = Localizator.Localize(text.text);
                text.enabled = true;
                Destroy(this);
            }
            else
            {
                // In the editor during play, an uninitialised Localizator is forced to initialise
                // instead of waiting for it.
                if (Application.isEditor)
                {
                    if (!text)
                    {
                        text = this.GetComponent<Text>();
                    }
                    Localizator.ForceInit();
                    text.text = Localizator.Localize(text.text);
                    text.enabled = true;
                    Destroy(this);
                }
            }
        }
    }
}
