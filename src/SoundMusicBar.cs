/*
 * Drives one slider that sets both music and sound volume, and copies its value into additionalBar
 * every frame. It listens to the UserSettings toggles: turning a channel off saves the slider
 * value and zeroes that channel's volume, and turning it on again restores the saved value if the
 * slider sits at zero. prevValue is shared by both channels and starts at 0.5.
 */
using UnityEngine;

 public class SoundMusicBar : MonoBehaviour
   {
      public UIProgressBar additionalBar;

      private UIProgressBar bar;
      private float prevValue = 0.5f;

      void Start() 
      {
          bar = GetComponent<UIProgressBar>();
          bar.foregroundWidget.enabled = true;
          bar.foregroundWidget.ResetAndUpdateAnchors();
        
          bar.value = UserSettings.MusicVolume;
          // The handler is added only when the list is empty, so it is never registered twice.
          if (bar.onChange.Count == 0)
              bar.onChange.Add(new EventDelegate ( this, "OnValueChange" ));

          UserSettings.MusicChanged += HandleMusicChanged;
          UserSettings.SoundChanged += HandleSoundChanged;
      }

      /// <summary>
      /// Unsubscribing from the static events keeps them from calling into a destroyed bar.
      /// </summary>
      void OnDestroy()
      {
          UserSettings.MusicChanged -= HandleMusicChanged;
          UserSettings.SoundChanged -= HandleSoundChanged;
      }


      void HandleMusicChanged()
      {
          // Example: with the slider at 0.8, disabling music saves 0.8 and sets the volume and bar
          // to 0; enabling it again finds the bar at 0 and restores 0.8.
          if (UserSettings.MusicEnabled)
          {
              if (bar.value == 0)
              {
                  UserSettings.SetMusicVolume(prevValue);
                  bar.value = UserSettings.MusicVolume;
              }

          }
          else
          {
              if (bar.value > 0)
              {
                  prevValue = bar.value;

                  UserSettings.SetMusicVolume(0);
                  bar.value = UserSettings.MusicVolume;
              }
          }
      }

      void HandleSoundChanged()
      {
          if (UserSettings.SoundEnabled)
          {
              if (bar.value == 0)
              {
                  UserSettings.SetSoundVolume(prevValue);
                  bar.value = UserSettings.SoundVolume;
              }
              
          }
          else
          {
              if (bar.value > 0)
              {
                  prevValue = bar.value;

                  UserSettings.SetSoundVolume(0);
                  bar.value = UserSettings.SoundVolume;
              }
          }
      }

      /// <summary>
      /// Forcing the update every frame keeps the widget drawn in step with its value before that
      /// value is copied.
      /// </summary>
      void Update () 
      {
          bar.ForceUpdate();
          
          additionalBar.value = bar.value;
      }

      /// <summary>
      /// A single slider writes the same value to both channels.
      /// </summary>
      public void OnValueChange()
      {
          UserSettings.SetMusicVolume(bar.value);
          UserSettings.SetSoundVolume(bar.value);
      }
   }
