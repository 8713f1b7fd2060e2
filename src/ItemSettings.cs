/*
 * Keeps one on/off setting, stored as a bool under Key, and shows it as a localized ON or OFF
 * label. Start writes DefaultValue when the key is missing. SaveData flips and saves the value,
 * reloads it to refresh the label, and broadcasts Key with the new state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSettings : MonoBehaviour {

    [Header("Ключ по которому загружается и сохраняется настройка:")]
    public string Key;

    [Header("Анимации Handle:")]
    public Text setting;

    private bool On;

    public bool DefaultValue;

    void Start () {        
        if (!PlayerPrefsHelper.HasKey(Key))
        {
            PlayerPrefsHelper.SetBool(Key, DefaultValue);
        }
        LoadData();
    }

    void LoadData()
    {
        if (PlayerPrefsHelper.GetBool(Key, false))
        {
            On = true;
        }
        else
        {
            On = false;
        }
        ChangerView();
    }

    public void SaveData() {                
        if (On)
        { On = false; }
        else { On = true; }
        PlayerPrefsHelper.SetBool(Key, On);
        LoadData();
        SoundPlayer.Instance.PlayClick();
        EventAgregator.Invoke(Key, On);
    }

    public void ChangerView()
    {
        if (On) {            
            setting.text = Localizator.Localize("[ON]");
        }
        else
        {            
            setting.text = Localizator.Localize("[OFF]");
        }
    }
}
