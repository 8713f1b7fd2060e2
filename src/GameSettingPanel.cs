/*
 * Lets the settings screen toggle sound, music, speed control type, speed units, lighting mode and
 * informator voice, keeping each label and on/off animation in step with the value saved through
 * UserSettings or Stats. Each setting has a toggle path, called from buttons, which flips the
 * stored value. It also has a refresh path, called with change false, which only redraws the label
 * and re-broadcasts the current value through EventAgregator. Speed type and units go through
 * TypeSpeed.Instance when one exists, and otherwise through this panel's own ChangeType and
 * ChangeMetric.
 */
using System;
using System.Text;
using Random = UnityEngine.Random;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameSettingPanel : MonoBehaviour
{    
    public TweenAlphaCanvas SoundBgOn, MusicBgOn;
    public TweenTransform SoundTween, MusicTween;

    public Text Metric;
    public Text Speed;
    public Text Informator;
    public Text LightSettings;
    public GameObject MusicPanel;

    /// <summary>
    /// Passing false makes the labels reflect the saved values without flipping them or playing a
    /// click; the sound and music switches are restored separately by GetSound and GetMusic.
    /// </summary>
    void Start()
    {
        LoadMetric();
        LoadTypeSpeed();
        ChangeInformator(false);
        ChangeLighting(false);
    }

    /// <summary>
    /// Flips the saved sound flag and sets the volume to full or zero to match. The background and
    /// switch tweens play in reverse for on and forward for off, so the forward end is the off
    /// position.
    /// </summary>
    public void SetSoundVolume()
    {
        UserSettings.SetSoundEnabled(!UserSettings.SoundEnabled);
        if (UserSettings.SoundEnabled)
        {
            UserSettings.SetSoundVolume(1f);
            SoundBgOn.PlayReverse();
            SoundTween.PlayReverse();
        }
        else
        {
            UserSettings.SetSoundVolume(0f);
            SoundBgOn.PlayForward();
            SoundTween.PlayForward();
        }
        SoundPlayer.Instance.PlayClick();
    }

    public void SetMusicVolume()
    {
        UserSettings.SetMusicEnabled(!UserSettings.MusicEnabled);
        if (UserSettings.MusicEnabled)
        {
            UserSettings.SetMusicVolume(1f);
            MusicBgOn.PlayReverse();
            MusicTween.PlayReverse();
        }
        else
        {
            UserSettings.SetMusicVolume(0f);
            MusicBgOn.PlayForward();
            MusicTween.PlayForward();
        }
        SoundPlayer.Instance.PlayClick();

    }

    /// <summary>
    /// Gives the same visuals as SetSoundVolume without flipping the flag or clicking, so the
    /// switch matches the saved state.
    /// </summary>
    public void GetSound()
    {
        if (UserSettings.SoundEnabled)
        {
            UserSettings.SetSoundVolume(1f);
            SoundBgOn.PlayReverse();
            SoundTween.PlayReverse();
        }
        else
        {
            UserSettings.SetSoundVolume(0f);
            SoundBgOn.PlayForward();
            SoundTween.PlayForward();
        }
    }

    public void GetMusic()
    {
        if (UserSettings.MusicEnabled)
        {
            UserSettings.SetMusicVolume(1f);
            MusicBgOn.PlayReverse();
            MusicTween.PlayReverse();
        }
        else
        {
            UserSettings.SetMusicVolume(0f);
            MusicBgOn.PlayForward();
            MusicTween.PlayForward();
        }
        // When the game menu is present, the music panel is hidden 0.4 s later through CheckTrain.
        if (NGameMenu.Instance != null)
        { 
            Invoke("CheckTrain", 0.4f);
        }
    }
    void CheckTrain()
    {        
        MusicPanel.SetActive(false);
    }

    public void LoadMetric()
    {
        // A stored metric of exactly 1.65f selects the MPH label and any other value shows KPH.
        // The comparison is exact, so the stored value must be that same float.
        if (Stats.GetMetric() == 1.65f)
        {
            Metric.text = Localizator.GetString("MPHLoc");
        }
        else
        {
            Metric.text = Localizator.GetString("KPHLoc");
        }
    }

    /// <summary>
    /// Replays the fade on the speed label and lets TypeSpeed.Instance toggle the type when
    /// present. The label is then reread from Stats either way, so it matches whichever path ran.
    /// </summary>
    public void NextSpeed()
    {        
        Speed.GetComponent<TweenAlphaCanvas>().ResetToBeginning();
        Speed.GetComponent<TweenAlphaCanvas>().PlayForward();
        if (TypeSpeed.Instance != null)
        {
            TypeSpeed.Instance.ChangeType(true);
        }
        else
        {
            ChangeType(true);
        }

        LoadTypeSpeed();
        SoundPlayer.Instance.PlayClick();
    }

    public void NextMetric()
    {
        SoundPlayer.Instance.PlayClick();
        if (TypeSpeed.Instance != null)
        {
            TypeSpeed.Instance.ChangeMetric(true);
        }
        else
        {
            ChangeMetric(true);
        }
        LoadMetric();
    }

    void LoadTypeSpeed()
    {
        if (Stats.GetTypeSpeed() == "StandartSpeed")
        {
            Speed.text = Localizator.GetString("ss_controls1");
        }
        else
        {
            Speed.text = Localizator.GetString("ss_controls2");
        }
    }

    /// <summary>
    /// With change true the type alternates between StandartSpeed and GradSpeed, and the new name
    /// is broadcast. With false the current type is only re-broadcast so listeners resync to it.
    /// Any value other than StandartSpeed counts as GradSpeed.
    /// </summary>
    public void ChangeType(bool change)
    {
        if (change)
        {
            if (Stats.GetTypeSpeed() == "StandartSpeed")
            {
                Stats.SetTypeSpeed("GradSpeed");
                EventAgregator.Invoke("GradSpeed");
                Speed.text = Localizator.GetString("ss_controls2"); 
            }
            else
            {
                Stats.SetTypeSpeed("StandartSpeed");
                Speed.text = Localizator.GetString("ss_controls1");
                EventAgregator.Invoke("StandartSpeed");
            }
        } else
        {
            if (Stats.GetTypeSpeed() == "StandartSpeed")
            {                
                EventAgregator.Invoke("StandartSpeed");
                Speed.text = Localizator.GetString("ss_controls1");
            }
            else
            {                
                EventAgregator.Invoke("GradSpeed");
                Speed.text = Localizator.GetString("ss_controls2");
            }
        }
    }

    public void ChangeMetric(bool change)
    {
        if (change)
        {
            // SetMetric(true) is paired with the KPH label and event, and SetMetric(false) with
            // MPH, so true switches away from the 1.65f setting.
            if (Stats.GetMetric() == 1.65f)
            {
                Stats.SetMetric(true);
                Metric.text = Localizator.GetString("KPHLoc");
                EventAgregator.Invoke("KphActive");
            }
            else
            {
                Stats.SetMetric(false);
                Metric.text = Localizator.GetString("MPHLoc");
                EventAgregator.Invoke("MphActive");
            }
        }
        else
        {
            if (Stats.GetMetric() == 1.65f)
            {
                Metric.text = Localizator.GetString("MPHLoc"); ;
                EventAgregator.Invoke("MphActive");
            }
            else
            {
                Metric.text = Localizator.GetString("KPHLoc"); ;
                EventAgregator.Invoke("KphActive");
            }
        }
    }

    public void ChangeLighting(bool change)
    {
        if (change)
        {
            SoundPlayer.Instance.PlayClick();
            // Any stored mode other than Basic is treated as Dynamic, so toggling from an unknown
            // value sets Basic.
            if (Stats.GetLightingMode() == LighteningModes.Basic.ToString())
            {
                Stats.SetLightingMode(LighteningModes.Dynamic.ToString());
                LightSettings.text = "" + Localizator.GetString("ss_dynamic");
            }
            else
            {
                Stats.SetLightingMode(LighteningModes.Basic.ToString());
                LightSettings.text = "" + Localizator.GetString("ss_basic");
                Debug.Log("Test");
            }
        }
        else
        {
            if (Stats.GetLightingMode() == LighteningModes.Basic.ToString())
            {
                // Unity's object check skips the label update when the Text reference is missing
                // or destroyed.
                if (LightSettings == true)
                {
                    LightSettings.text = "" + Localizator.GetString("ss_basic");
                }
               
            }
            else
            {
                if (LightSettings == true)
                    LightSettings.text = "" + Localizator.GetString("ss_dynamic");
            }
        }
    }

    public void ChangeInformator(bool change)
    {
        if (change)
        {
            SoundPlayer.Instance.PlayClick();
            // Any voice other than female is treated as male, so toggling from an unknown value
            // sets female.
            if (Stats.GetInformatorVoice() == "female")
            {
                Stats.SetInformatorVoice("male");
                Informator.text = "" + Localizator.GetString("male");
            }
            else
            {
                Stats.SetInformatorVoice("female");
                Informator.text = "" + Localizator.GetString("female");

            }
        }
        else
        {
            if (Stats.GetInformatorVoice() == "female")
            {
                if (Informator == true)
                    Informator.text = "" + Localizator.GetString("female");
            }
            else
            {
                if (Informator == true)
                    Informator.text = "" + Localizator.GetString("male");
            }
        }
    }
}
