/*
 * Fills the name field from the saved player name, or shows a localized prompt when none is saved,
 * and stores the typed text into Stats.NamePlayer when SetInfo runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputName : MonoBehaviour {

    public Text inputName;
    public Text placeHolder;
    public InputField inputParam;

    void Start()
    {
        if (PlayerPrefsHelper.HasKey("namePlayer"))
        {
            placeHolder.text = "" + Stats.NamePlayer;
            inputName.text = "" + Stats.NamePlayer;
        }
        else
        {
            placeHolder.text = "" + Localizator.GetString("EnterName") + "...";
        }
        AnalyticsGame.ProfileNameSet();
    }
    
    public void SetInfo()
    {
        Stats.NamePlayer = inputName.text;
        AnalyticsGame.ProfileNameSet();
    }
}
