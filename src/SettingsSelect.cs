/*
 * Builds and applies the settings screen: localizes labels and quality names, picks a starting
 * resolution and quality, and applies them at Start. Resolution choices are matched by their "WxH"
 * text against Resolutions.items, and the chosen index is saved under the Resolution pref and used
 * to index WidthResolution and HeightResolution, so those arrays must line up with the popup
 * items. ApplySettings reads the popups and saves; Back only resets what the popups show.
 */
using UnityEngine;

public class SettingsSelect : MonoBehaviour {
	public UILabel SettingsTitle;
	public UILabel VolumeTitle;
	public UILabel MusicLabel;
    public UILabel SoundLabel;
	public UILabel GraphicsTitle;
	public UILabel ResolutionLabel;
	public UILabel QualityLabel;
	public UIPopupList Qualitys;
	public UIPopupList Resolutions;
	int curResolutions, curQuality;
    bool hasResolution;
    int saveRes;
    /// <summary>
    /// The last slot is used at Start for the native-size entry, e.g. index 9 with the default ten
    /// slots.
    /// </summary>
    public int[] WidthResolution = new int[10];
    public int[] HeightResolution = new int[10];

	// Use this for initialization
	void Start () {
        hasResolution = false;
        SettingsTitle.text = Localizator.GetString("Settings");
        VolumeTitle.text = Localizator.GetString("Volume");
        MusicLabel.text = Localizator.GetString("Music");
        SoundLabel.text = Localizator.GetString("Sound");
        GraphicsTitle.text = Localizator.GetString("Graphics");
        ResolutionLabel.text = Localizator.GetString("Resolution");
        QualityLabel.text = Localizator.GetString("Quality level");
        // Needs at least six popup items; quality level i is shown as items[i].
        Qualitys.items[0] = Localizator.GetString("Fastest");
        Qualitys.items[1] = Localizator.GetString("Fast");
        Qualitys.items[2] = Localizator.GetString("Simple");
        Qualitys.items[3] = Localizator.GetString("Good");
        Qualitys.items[4] = Localizator.GetString("Beautiful");
        Qualitys.items[5] = Localizator.GetString("Fantastic");

        // First run: look for the screen's native size among the items; with several matches the
        // last one is saved.
        if (!PlayerPrefs.HasKey("Resolution"))
        {
            // не установлен
            for (int i = 0; i < Resolutions.items.Count; i++)
            {
                if (Screen.currentResolution.width + "x" + Screen.currentResolution.height == Resolutions.items[i])
                {
                    ///есть такое разрешение как родное
                    hasResolution = true;
                    saveRes = i;
                    PlayerPrefs.SetInt("Resolution", i);
                    PlayerPrefs.Save();
                }
                else
                {
                }
            }
        }
        else
        {
            hasResolution = true;
            // A native size stored on an earlier run is added again as an entry, with its size in
            // the last array slot.
            if (PlayerPrefs.HasKey("DefoultResWidht"))
            {
                //1920x1080
                Resolutions.AddItem(PlayerPrefs.GetInt("DefoultResWidht") + "x" + PlayerPrefs.GetInt("DefoultResHeight"), 0);
                WidthResolution[WidthResolution.Length - 1] = PlayerPrefs.GetInt("DefoultResWidht");
                HeightResolution[WidthResolution.Length - 1] = PlayerPrefs.GetInt("DefoultResHeight");
            }
            else
            {
            }


        }
        // No stored index and no matching item: store the native size once, add it as an entry and
        // save the last array slot as the chosen index.
        if (!hasResolution)
        {
            if (PlayerPrefs.HasKey("DefoultResWidht"))
            {
            }
            else
            {
                
                PlayerPrefs.SetInt("DefoultResWidht", Screen.currentResolution.width);
                PlayerPrefs.SetInt("DefoultResHeight", Screen.currentResolution.height);
                PlayerPrefs.Save();
            }
            Resolutions.AddItem(PlayerPrefs.GetInt("DefoultResWidht") + "x" + PlayerPrefs.GetInt("DefoultResHeight"), 0);
            WidthResolution[WidthResolution.Length - 1] = PlayerPrefs.GetInt("DefoultResWidht");
            HeightResolution[WidthResolution.Length - 1] = PlayerPrefs.GetInt("DefoultResHeight");
            PlayerPrefs.SetInt("Resolution", WidthResolution.Length - 1);
            PlayerPrefs.Save();
        }
        else
        {
        }
        saveRes = PlayerPrefs.GetInt("Resolution");
        // Applies the saved index, e.g. 9 sets WidthResolution[9] by HeightResolution[9] in the
        // current fullscreen mode.
        Screen.SetResolution(WidthResolution[ PlayerPrefs.GetInt("Resolution")], HeightResolution[PlayerPrefs.GetInt("Resolution")], Screen.fullScreen);
        Resolutions.value = Resolutions.items[PlayerPrefs.GetInt("Resolution")];
        // Quality goes through PlayerPrefsHelper while resolution uses PlayerPrefs directly;
        // without a saved quality the popup just shows the current level.
        if (PlayerPrefsHelper.HasKey("Quality"))
        {
            QualitySettings.SetQualityLevel(PlayerPrefsHelper.GetInt("Quality", 0), true);
            Qualitys.value = Qualitys.items[PlayerPrefsHelper.GetInt("Quality", 0)];
        }
        else
        {
            Qualitys.value = Qualitys.items[QualitySettings.GetQualityLevel()];
        }
		
	}

	// Update is called once per frame
	void Update () {
		
	}

	public void ApplySettings () {
		// Acts only while the menu is in its Settings state.
		if (NMenu.Instance.State == NMenu.NMenuState.Settings) {

            // Indices come from matching the popup text; if nothing matches, the previous
            // curResolutions and curQuality stay.
            for (int i = 0; i < Resolutions.items.Count; i++)
            {
                if (Resolutions.value == Resolutions.items[i])
                {
                    curResolutions = i;
                    saveRes = i;
                }
            }
            for (int i = 0; i < Qualitys.items.Count; i++)
            {
                if (Qualitys.value == Qualitys.items[i])
                {
                    curQuality = i;
                }
            }	
			QualitySettings.SetQualityLevel(curQuality,true);
			Screen.SetResolution(WidthResolution[curResolutions], HeightResolution[curResolutions], Screen.fullScreen);
			
		 	PlayerPrefsHelper.SetInt("Quality", curQuality);
		    PlayerPrefs.SetInt("Resolution", curResolutions);
		    PlayerPrefs.Save();
		}
	}

	public void Back () {
		// Reverts only what the popups display to the last saved resolution and the current
		// quality level, without applying anything.
		Resolutions.value = Resolutions.items[saveRes];
		Qualitys.value = Qualitys.items[QualitySettings.GetQualityLevel()];
	}
}
