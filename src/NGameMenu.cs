/*
 * Runs the in-level menu as a singleton state machine with five states (Normal, Pause, Win, Loss,
 * Loading). Every assignment to the private state property sets Time.timeScale and swaps which
 * buttons and labels are visible. A pause can come from the Escape key, the pause button, or
 * outside events: an app pause event, an interstitial impression, or a pause request left by
 * CustomLevelLoader. The outside events schedule ForcePause 0.1 s later, and the force_pause flag
 * holds off repeats for a while. Awake claims the instance and subscribes to events, and Start
 * then wires up the widgets and enters Normal. Level changes go through the Loading state before
 * CustomLevelLoader runs.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using AMEvents;

public class NGameMenu : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake. Any later copy removes its own component, so this keeps pointing at
    /// the first menu.
    /// </summary>
    public static NGameMenu Instance;

    /// <summary>
    /// Each state has one timeScale rule and one Show method, both applied in the state setter.
    /// </summary>
    public enum NGameMenuState
    {
        Normal,
        Pause,
        Win,
        Loss,
        Loading
    }

    [Header("Basic")]
    public bool DebugMode = true;
    public bool ShowPauseButtonInEditor = true;
    public bool CustomUI;
    public bool UseKeyboardEvents = true;
    public GameObject PauseWindow;
    /// <summary>
    /// Only when this is true is ResumeEvent subscribed, so an outside resume can lift a forced
    /// pause.
    /// </summary>
    public bool AutoResume;
    /// <summary>
    /// While true, any request to enter Pause resumes play instead (see the Pause case of the state
    /// setter).
    /// </summary>
    public bool winNow;

    [Header("Widgets")]
    public UIRoot TemplateRoot;
    public UIWidget TemplateWidget;
    public UIWidget UserWidget;
    public BannerSetup BannerSetter;

    [Header("Parameters")]
    public float winTimeScale = 0.5f;
    public float lossTimeScale = 0.5f;

    [Header("Pause Events")]
    public bool EventAppPause = true;
    public bool UnityAppPause = true;
    public bool EditorPause = true;
    public bool BannerClickPause = true;
    public bool FullscreenShowPause = true;

    /// <summary>
    /// Saved on entering Pause and restored on entering Normal. It starts at 1 so that the first
    /// Normal in Start runs at full speed.
    /// </summary>
    private float cachedTimeScale = 1f;
    private string _nextLevelName = string.Empty;
    private bool showPauseButton = true;
    /// <summary>
    /// Backing field for state. It holds the enum default, Normal, until Start assigns it through
    /// the setter.
    /// </summary>
    private NGameMenuState st;
    private bool hidden;

    /// <summary>
    /// True from a successful ForcePause until ForceResume or until force_pause_time seconds have
    /// been counted. While true, new outside pause events are ignored.
    /// </summary>
    private bool force_pause;
    /// <summary>
    /// Counted with Time.deltaTime, which scales with timeScale. It does not advance while paused
    /// at timeScale 0.
    /// </summary>
    private float force_pause_timer;
    private float force_pause_time = 1.5f;
    /// <summary>
    /// Copied from CustomLevelLoader.AppPause in Awake and cleared whenever a forced pause ends.
    /// </summary>
    private bool app_pause;

    public string LevelMode = "Standard";

    [Header("Components")]
    public GameObject pauseButton;
    public GameObject menuButton;
    public GameObject restartButton;
    public GameObject playBackButton;
    public GameObject nextLevelButton;
    public GameObject loadingLabel;
    public GameObject winLabel;
    public GameObject lossLabel;
    public GameObject controlWidget;
    public GameObject notifyWidget;
    public GameObject buttonBGSprite;

    private int _nextLevel;

    /// <summary>
    /// The setter runs its side effects on every assignment, even when the value is unchanged. It
    /// stores the new value first, so code called from a case already sees the new state.
    /// </summary>
    private NGameMenuState state
    {
        get
        {
            return st;
        }
        set
        {
            NGameMenuState prev = st;

            if (DebugMode)
                CDebug.Log("Change NGameMenu State to " + value + " (from " + st + ")");

            st = value;
            switch (st)
            {
                case NGameMenuState.Normal:
                    // Leaving Pause cancels any ForcePause still queued by Invoke, so play doesn't
                    // re-pause right after a resume.
                    if (prev == NGameMenuState.Pause)
                        CancelInvoke("ForcePause");

                    EventAgregator.Invoke("SpecialMusicOn");
  
                    Time.timeScale = cachedTimeScale;
                    if (DebugMode)
                        CDebug.Log("TimeScale changed to " + Time.timeScale);

                    ShowNormal();
                    break;
                case NGameMenuState.Pause:
                    if (!winNow)
                    {
                        // Example: Normal at 1.0 goes to Pause, which caches 1.0 and sets 0. Going
                        // back to Normal restores 1.0.
                        cachedTimeScale = Time.timeScale;
                        Time.timeScale = 0f;

                        EventAgregator.Invoke("SpecialMusicOff");
             
                        if (DebugMode)
                            CDebug.Log("TimeScale changed to " + Time.timeScale);

                        ShowPause();
                    }
                    else
                    {
                        // st is already Pause here, so OnPlayBackButton_Click passes its "not
                        // Normal" check and sets state to Normal. That re-enters this setter and
                        // restores cachedTimeScale.
                        Instance.OnPlayBackButton_Click();
                    }
                    break;
                case NGameMenuState.Win:
                    Time.timeScale = winTimeScale;
                    ShowWin();
                    break;
                case NGameMenuState.Loss:
                    Time.timeScale = lossTimeScale;
                    ShowLoss();
                    break;
                case NGameMenuState.Loading:
                    // Freezes time during a load. OnMenuButton_Click sets it back to 1 afterwards.
                    Time.timeScale = 0f;
                    ShowLoading();
                    break;
                default:
                    break;
            }
        }
    }

    public NGameMenuState State
    {
        get
        {
            return state;
        }
    }

    /// <summary>
    /// Accepts only a scene index the player can load. Otherwise it logs and keeps the previous
    /// value.
    /// </summary>
    public int NextLevel
    {
        get
        {
            return _nextLevel;
        }
        set
        {
            if (Application.CanStreamedLevelBeLoaded(value))
                _nextLevel = value;
            else
                CDebug.LogError(string.Format("Level {0} not found!", value));
        }
    }

    /// <summary>
    /// An empty string clears the name. A non-empty name is stored only if loadable.
    /// OnNextLevelButton_Click uses a stored name in preference to NextLevel.
    /// </summary>
    public string NextLevelName
    {
        get
        {
            return _nextLevelName;
        }
        set
        {
            if (value != string.Empty)
            {
                if (Application.CanStreamedLevelBeLoaded(value))
                    _nextLevelName = value;
                else
                    CDebug.LogError(string.Format("Level {0} not found!", value));
            }
            else
            {
                _nextLevelName = string.Empty;
            }
        }
    }

    /// <summary>
    /// True for desktop players, web players and editors on Windows or macOS.
    /// </summary>
    public bool IsStandalone
    {
        get
        {
            bool res = (Application.platform == RuntimePlatform.OSXWebPlayer ||
                        Application.platform == RuntimePlatform.OSXPlayer ||
                        Application.platform == RuntimePlatform.WindowsWebPlayer ||
                        Application.platform == RuntimePlatform.WindowsPlayer ||
                        Application.platform == RuntimePlatform.WindowsEditor ||
                        Application.platform == RuntimePlatform.OSXEditor);

            return res;
        }
    }

    /// <summary>
    /// Awake checks the editor case first, so IsStandalone only decides the pause button for built
    /// players. Other platforms keep the default true.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            if (Application.isEditor)
            {
                showPauseButton = ShowPauseButtonInEditor;
            }
            else if (IsStandalone)
            {
                showPauseButton = false;
            }

            Subscribe();

            // Runs after Subscribe so that a pause requested during loading is picked up when the
            // level opens.
            CheckBannerFromLoading();
        }
        else
        {
            // Removes only this component, not its GameObject.
            Destroy(this);
        }
    }

    /// <summary>
    /// Also runs on duplicates destroyed in Awake. Those never subscribed, and removing a delegate
    /// that was never added is harmless in C#.
    /// </summary>
    void OnDestroy()
    {
        Unsubscribe();
    }

    void OnApplicationPause(bool status)
    {
    }

    void Subscribe()
    {
        if(DebugMode)
            CDebug.Log("Set Handlers");

        if (EventAppPause)
        {
            AMEvents.AMEvents.PauseEvent += HandlePauseEvent;
            
            if (DebugMode)
                CDebug.Log("Set Pause Event Handler");
        }

        if (AutoResume)
        {
            AMEvents.AMEvents.ResumeEvent += HandleResumeEvent;

            if (DebugMode)
                CDebug.Log("Set Resume Event Handler");
        }

        if (BannerClickPause)
        {
            if (DebugMode)
                CDebug.Log("Set Banner Click Handler");
        }

        if (FullscreenShowPause)
        {
            AMEvents.Ad.Interstitial.Impression += HandleInterstitialImpression;

            if (DebugMode)
                CDebug.Log("Set Fullscreen Handler");
        }
    }

    void Unsubscribe()
    {
        if (EventAppPause)
        {
            AMEvents.AMEvents.PauseEvent -= HandlePauseEvent;

            if (DebugMode)
                CDebug.Log("Disable Pause Event Handler");
        }

        if (AutoResume)
        {
            AMEvents.AMEvents.ResumeEvent -= HandleResumeEvent;

            if (DebugMode)
                CDebug.Log("Disable Resume Event Handler");
        }

        if (BannerClickPause)
        {
            if (DebugMode)
                CDebug.Log("Disable Banner Click Handler");
        }

        if (FullscreenShowPause)
        {
            AMEvents.Ad.Interstitial.Impression -= HandleInterstitialImpression;

            if (DebugMode)
                CDebug.Log("Disable Fullscreen Handler");
        }
    }

    /// <summary>
    /// Defers the pause by 0.1 s through Invoke. ForcePause then acts only if the menu is still
    /// Normal at that moment.
    /// </summary>
    void HandlePauseEvent()
    {
        if (DebugMode)
            CDebug.Log("Handle Pause Event");

        if (!force_pause)
            Invoke("ForcePause", 0.1f);      
    }

    /// <summary>
    /// Acts only on a pause that ForcePause made, not on one the player chose.
    /// </summary>
    void HandleResumeEvent()
    {
        if (DebugMode)
            CDebug.Log("Handle Resume Event");

        if (force_pause)
            ForceResume();
    }

    void CheckBannerFromLoading()
    {
        app_pause = CustomLevelLoader.AppPause;

        if (CustomLevelLoader.NeedPause)
        {
            HandleBannerFromLoading();
        }
    }

    /// <summary>
    /// Clears NeedPause first, so the loader's request is used once.
    /// </summary>
    void HandleBannerFromLoading()
    {
        CustomLevelLoader.NeedPause = false;

        if (DebugMode)
            CDebug.Log("HandleBannerFromLoading");

        if (!force_pause)
            Invoke("ForcePause", 0.1f);
    }

    void HandleBannerClick()
    {
        if (DebugMode)
            CDebug.Log("HandleBannerClick");

        if (!force_pause)
            Invoke("ForcePause", 0.1f);
    }

    void HandleInterstitialImpression()
    {
        if (DebugMode)
            CDebug.Log("HandleInterstitialImpression");

        if (!force_pause)
            Invoke("ForcePause", 0.1f);
    }

    /// <summary>
    /// Goes through OnEscapeClick, so a forced pause takes the same Normal to Pause path as the
    /// Escape key.
    /// </summary>
    void ForcePause()
    {
        if (DebugMode)
            CDebug.Log("ForcePause try call");

        if (state == NGameMenuState.Normal)
        {
            if (!force_pause)
            {
                if (DebugMode)
                    CDebug.Log("ForcePause called");

                force_pause = true;
                force_pause_timer = 0f;
                OnEscapeClick();
            }
        }
    }

    void ForceResume()
    {
        if (DebugMode)
            CDebug.Log("ForceResume try call");

        // Only undoes a pause that is still showing. If the player already resumed, the state is
        // Normal and nothing happens.
        if(state == NGameMenuState.Pause)
        {          
            if (force_pause)
            {
                if (DebugMode)
                    CDebug.Log("ForceResume called");

                app_pause = false;
                force_pause = false;
                force_pause_timer = 0f;
                OnEscapeClick();
            }
        }
    }

    // Use this for initialization
    void Start () {
        // With CustomUI set, all setup below is skipped, including the initial state, the
        // analytics start and the banner.
        if (!CustomUI)
        {
            SetWidgets();
            // The parameter is inverted: false turns every control on. The Normal state below then
            // narrows them to the gameplay set.
            DisableAllControls(false);

            // In portrait the menu sprites keep their aspect from width, in landscape from height.
            if (Screen.height > Screen.width)
            {    
                foreach(UISprite spr in BannerSetter.menuWidget.GetComponentsInChildren<UISprite>())
                {
                    spr.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                }
            }
            else
            {    
                foreach (UISprite spr in BannerSetter.menuWidget.GetComponentsInChildren<UISprite>())
                {
                    spr.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                }
            }

            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            // Defaults the next level to the following build index when levels are unlocked or
            // auto-unlock is on. Otherwise _nextLevel keeps any value already set, 0 by default.
            if (NMenu.AutoUnlock || !NMenu.LockedLevels)
                _nextLevel = Application.loadedLevel + 1;

            // Goes through the setter: restores cachedTimeScale, fires SpecialMusicOn and shows
            // the Normal controls.
            state = NGameMenuState.Normal;

            SafeAnalytics.StartLevel(Application.loadedLevelName, LevelMode);

            BannerSetter.SetBanner();

            if (CustomUI)
                TemplateWidget.gameObject.SetActive(false);
        }
    }

    void SetWidgets()
    {
        if (!TemplateRoot)
        {
            // With more than one root it only logs, leaving TemplateRoot unset for
            // LoadChildWidget.
            if (UIRoot.list.Count > 1)
            {
                CDebug.LogError("Several UI Root found! Set TemplateRoot in Inspector.");
            }
            else
            {
                TemplateRoot = UIRoot.list[0];
            }
        }

        if (!TemplateWidget)
        {
            TemplateWidget = LoadChildWidget("TemplateWidget");
        }

        if (!UserWidget)
        {
            UserWidget = LoadChildWidget("UserWidget");
        }

        if (!BannerSetter)
        {
            // Falls back to a BannerSetup on this same GameObject.
            BannerSetter = GetComponent<BannerSetup>();
        }
    }

    /// <summary>
    /// Transform.Find looks for a child by name or path under the root. Returns null when there is
    /// no match.
    /// </summary>
    UIWidget LoadChildWidget(string name)
    {
        Transform widgetTransform = TemplateRoot.transform.Find(name);
        if (widgetTransform)
        {
            return widgetTransform.GetComponent<UIWidget>();
        }
        return null;
    }

    // Update is called once per frame
    void Update()
    {
        // The timer update runs before the Escape check each frame.
        UpdateForcePause();
        CheckEscape();
        CheckMusic();
    }

    /// <summary>
    /// Example: after a forced pause the timer stays at 0 while timeScale is 0. Once play resumes
    /// at 1.0, new outside pause events are accepted again about 1.5 s later.
    /// </summary>
    void UpdateForcePause()
    {
        if (force_pause)
        {
            if (force_pause_timer < force_pause_time)
            {
                force_pause_timer += Time.deltaTime;
            }
            else
            {
                app_pause = false;
                force_pause = false;
            }
        }
    }

    void CheckMusic()
    {
    }

    void CheckEscape()
    {
        // Hide and HideAll set hidden, which turns off Escape handling until Show or ShowAll.
        if (hidden)
            return;

        if (UseKeyboardEvents && Input.GetKeyDown(KeyCode.Escape))
        {
            OnEscapeClick();
        }
    }

    /// <summary>
    /// Escape toggles between Normal and Pause, and Win or Loss go to the menu scene. It is ignored
    /// during Loading.
    /// </summary>
    void OnEscapeClick()
    {
        if (state == NGameMenuState.Normal)
        {
            state = NGameMenuState.Pause;
        }
        else if (state == NGameMenuState.Pause)
        {
            state = NGameMenuState.Normal;
        }
        else if (state == NGameMenuState.Loss || state == NGameMenuState.Win)
        {
            OnMenuButton_Click();
        }
    }

    /// <summary>
    /// Clears every control, then turns on the pause button (when allowed), the control widget and
    /// the notify widget.
    /// </summary>
    void ShowNormal()
    {
        if (!CustomUI)
        {
            DisableAllControls(true);
            if (showPauseButton)
            {
                pauseButton.SetActive(true);
            }
            controlWidget.SetActive(true);
            notifyWidget.SetActive(true);
        }
    }

    void ShowPause()
    {
        if (!CustomUI)
        {
            DisableAllControls(true);
            menuButton.SetActive(true);
            restartButton.SetActive(true);
            playBackButton.SetActive(true);
            notifyWidget.SetActive(true);
            buttonBGSprite.SetActive(true);
        }
    }

    void ShowWin()
    {
        if (!CustomUI)
        {
            DisableAllControls(true);
            menuButton.SetActive(true);
            restartButton.SetActive(true);
            winLabel.SetActive(true);
            notifyWidget.SetActive(true);
            buttonBGSprite.SetActive(true);

            // Same as AutoUnlock or not LockedLevels. Example: index 3 with 5 levels gives 4 < 5,
            // so the button shows and level 4 is unlocked. On the last level the button stays
            // hidden.
            if ((NMenu.LockedLevels && NMenu.AutoUnlock) || !NMenu.LockedLevels)
                if (Application.loadedLevel + 1 < Application.levelCount)
                {
                    nextLevelButton.SetActive(true);

                    NMenu.UnlockLevel(Application.loadedLevel + 1);
                }
        }
    }

    void ShowLoss()
    {
        if (!CustomUI)
        {
            DisableAllControls(true);
            menuButton.SetActive(true);
            restartButton.SetActive(true);
            lossLabel.SetActive(true);
            notifyWidget.SetActive(true);
            buttonBGSprite.SetActive(true);
        }
    }

    void ShowLoading()
    {
        if (!CustomUI)
        {
            DisableAllControls(true);
        }
    }

    /// <summary>
    /// true hides every control and false shows them all. The pause button is forced off whenever
    /// showPauseButton is false.
    /// </summary>
    void DisableAllControls(bool enabled = true)
    {
        if (!CustomUI)
        {
            if (showPauseButton)
            {
                pauseButton.SetActive(!enabled);
            }
            else
            {
                pauseButton.SetActive(false);
            }
            menuButton.SetActive(!enabled);
            restartButton.SetActive(!enabled);
            playBackButton.SetActive(!enabled);
            winLabel.SetActive(!enabled);
            nextLevelButton.SetActive(!enabled);
            lossLabel.SetActive(!enabled);
            controlWidget.SetActive(!enabled);
            notifyWidget.SetActive(!enabled);
            buttonBGSprite.SetActive(!enabled);
        }
    }

    void LoadNewLevel(string levelName)
    {
        CustomLevelLoader.LoadLevel(levelName);
    }

    public void LoadNextLevel(string levelName)
    {
        // Entering Loading first freezes time and hides the controls before the loader starts.
        state = NGameMenuState.Loading;
        LoadNewLevel(levelName);
    }

    #region Buttons
    public void OnPauseButton_Click()
    {
        // Ignored once GameController reports the level finished, or when already paused.
        if (!GameController.Instance.FinishStatus && state != NGameMenuState.Pause)
        {
            SafeAnalytics.ButtonClick("Pause");
            state = NGameMenuState.Pause;
        }
    }

    public void OnMenuButton_Click()
    {
        SafeAnalytics.ButtonClick("MenuBtn");
        state = NGameMenuState.Loading;
        // timeScale is global and survives a scene load. It is set back to 1 after Loading froze
        // it to 0.
        Time.timeScale = 1f;
        LoadNewLevel("menu");
    }

    /// <summary>
    /// Reloads the current scene by name, after telling the resource manager, if present, that the
    /// app is inactive.
    /// </summary>
    public void OnRestartButton_Click()
    {
        if(CustomCode.CustomResourcesManager.Instance != null)
            CustomCode.CustomResourcesManager.Instance.OnApplicationInactive();

        SafeAnalytics.ButtonClick("Restart");
        state = NGameMenuState.Loading;
        AnalyticsGame.Replay();

        CustomLevelLoader.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Works from any non-Normal state, including Win and Loss. SpecialMusicOn fires here and again
    /// in the Normal case of the setter.
    /// </summary>
    public void OnPlayBackButton_Click()
    {
        if (state != NGameMenuState.Normal)
        {
            SafeAnalytics.ButtonClick("Resume");
            EventAgregator.Invoke("SpecialMusicOn");
            state = NGameMenuState.Normal;
        }
    }

    public void OnNextLevelButton_Click()
    {
        SafeAnalytics.ButtonClick("NextLevel");
        state = NGameMenuState.Loading;

        if (NextLevelName != string.Empty)
        {
            CustomLevelLoader.LoadLevel(NextLevelName);
        }
        else
        {
            CustomLevelLoader.LoadLevel(NextLevel);
        }
    }

    public void OnWon()
    {
        SafeAnalytics.LevelWin(Application.loadedLevelName, LevelMode);

        // Reports game over only on the last build index. For example, index 9 with 10 levels.
        if (Application.loadedLevel == Application.levelCount - 1)
        {
            SafeAnalytics.GameOver(LevelMode);
        }
        
        // Analytics are sent before the state change, which then applies winTimeScale and shows
        // the win screen.
        state = NGameMenuState.Win;
    }

    public void OnLost()
    {
        SafeAnalytics.LevelLose(Application.loadedLevelName, LevelMode);
        state = NGameMenuState.Loss;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Hides only the template widget. HideAll also hides the user widget.
    /// </summary>
    public void Hide()
    {
        if (!CustomUI)
        {
            TemplateWidget.gameObject.SetActive(false);
        }

        hidden = true;
    }

    public void HideAll()
    {
        if (!CustomUI)
        {
            TemplateWidget.gameObject.SetActive(false);
            UserWidget.gameObject.SetActive(false);
        }

        hidden = true;
    }

    public void Show()
    {
        if (!CustomUI)
        {
            TemplateWidget.gameObject.SetActive(true);
        }

        hidden = false;
    }

    /// <summary>
    /// The user widget is shown even with CustomUI, because that call is outside the check.
    /// </summary>
    public void ShowAll()
    {
        if (!CustomUI)
        {
            TemplateWidget.gameObject.SetActive(true);
        }

        UserWidget.gameObject.SetActive(true);
        hidden = false;
    }
    #endregion
}
