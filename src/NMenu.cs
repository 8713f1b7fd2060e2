/*
 * Runs a Unity main menu as a small state machine. Setting the private state property resets
 * Time.timeScale and calls the matching Show method, and each Show method first hides every
 * control through DisableAllControls and then reveals its own set. On the first scene run, Start
 * enters Loading and waits for CustomCode and the Localizator before switching to Normal; the
 * static InitComplete flag sends later runs straight to ContinueLoad. Button and Escape handlers
 * move between states, and Play picks the next scene from NextLevelName or NextLevel. Level unlock
 * flags are stored as ints through PlayerPrefsHelper.
 */
using System.Collections;
using UnityEngine;

public class NMenu : MonoBehaviour
{
    /// <summary>
    /// Offset added to Application.loadedLevel when NextLevelName is empty; with the default 1 and
    /// the menu at build index 0, Play loads scene 1.
    /// </summary>
    static int _nextLevel = 1;
    /// <summary>
    /// Empty means use the numeric offset; a non-empty name takes priority in both loading paths.
    /// </summary>
    static string _nextLevelName = string.Empty;

    public delegate void InitEvent();
    /// <summary>
    /// Starts with an empty delegate so OnCustomCodeLoaded can raise it without a null check even
    /// when nobody subscribed.
    /// </summary>
    public event InitEvent OnInitComplete = delegate { };

    /// <summary>
    /// Taken by the first NMenu to run Awake; later instances remove their own component.
    /// </summary>
    public static NMenu Instance = null;
    public bool DebugMode = false;
    public bool HasSelectLevelMenu = false;
    public bool HasStatisticMenu = false;
    public bool UseKeyboardEvents = true;

    [Header("Basic")]
    public bool CustomUI = false;
    public bool ShowExitButton = false;

    bool NeedToCheckBuildParams = false;

    /// <summary>
    /// Static, so it keeps its value across scene loads; once true, Start skips waiting for
    /// CustomCode and the localizer and calls ContinueLoad(false).
    /// </summary>
    public static bool InitComplete = false;

    /// <summary>
    /// Set by Hide and HideAll, cleared by Show and ShowAll; while true, CheckEscape ignores the
    /// Escape key.
    /// </summary>
    private bool hidden = false;

    private string loadingText;

    public enum NMenuState
    {
        Normal,
        Settings,
        Select, Statistic,
        Loading,
        Exit
    }

    NMenuState st = NMenuState.Normal;

    [Header("Widgets")]
    public UIRoot TemplateRoot;
    public UIWidget TemplateWidget;
    public UIWidget UserWidget;
    public BannerSetup BannerSetter;

    #region Components
    [Header("Components")]
    public GameObject playButton = null;
    public GameObject exitButton = null;
    public GameObject backButton = null;
    public GameObject settingsButton;

    public GameObject soundEnabledButton;
    public GameObject musicEnabledButton;
    public GameObject soundDisabledButton;
    public GameObject musicDisabledButton;
    public GameObject LoadingLabel;
    public GameObject LoadingIndicator;

    public GameObject SettingsPanel;

    [Header("SelectMenu")]
    public GameObject SelectLevelPanel;
    [Header("StatisticMenu")]
    public GameObject StatisticButton;
    public GameObject StatisticPanel;
    #endregion

    /// <summary>
    /// The only place the state changes. Time.timeScale is reset to 1 on every change so the menu
    /// runs at normal speed. Exit has no view, so setting it only stores the value.
    /// </summary>
    NMenuState state
    {
        get { return st; }
        set
        {
            Time.timeScale = 1;
            st = value;
            switch (st)
            {
                case NMenuState.Normal:
                    ShowNormal();
                    break;
                case NMenuState.Settings:
                    ShowSettings();
                    break;
                case NMenuState.Select:
                    ShowSelect(); break;
                case NMenuState.Statistic:
                    ShowStatistic();
                    break;
                case NMenuState.Loading:
                    ShowLoading();
                    break;
                default: break;
            }
        }
    }

    public NMenuState State
    {
        get { return this.state; }
    }

    public static int NextLevel
    {
        get { return _nextLevel; }
        set
        {
            // A value that cannot be loaded is only logged, and the previous offset stays.
            if (Application.CanStreamedLevelBeLoaded(value))
                _nextLevel = value;
            else CDebug.LogError(string.Format("Level {0} not found!", value));
        }
    }

    public static string NextLevelName
    {
        get { return _nextLevelName; }
        set
        {
            // The empty string is stored without a scene check, which switches loading back to the
            // numeric offset.
            if (value != string.Empty)
            {
                if (Application.CanStreamedLevelBeLoaded(value))
                    _nextLevelName = value;
                else CDebug.LogError(string.Format("Level {0} not found!", value));
            }
            else
            {
                _nextLevelName = string.Empty;
            }
        }
    }

    public static bool LockedLevels { get; set; }

    public static bool AutoUnlock { get; set; }

    /// <summary>
    /// Returns true while the stored unlock flag is zero, i.e. until UnlockLevel has been called
    /// for this number.
    /// </summary>
    public static bool isLevelLocked(int number)
    {
        return PlayerPrefsHelper.GetInt("Level_unlocked_" + number.ToString(), 0) == 0;
    }

    /// <summary>
    /// Uses the same key prefix as the int overload, so isLevelLocked("3") and isLevelLocked(3)
    /// both read "Level_unlocked_3".
    /// </summary>
    public static bool isLevelLocked(string name)
    {
        return PlayerPrefsHelper.GetInt("Level_unlocked_" + name, 0) == 0;
    }

    /// <summary>
    /// Stores 1 under the key isLevelLocked reads; any nonzero value counts as unlocked.
    /// </summary>
    public static void UnlockLevel(int number)
    {
        PlayerPrefsHelper.SetInt("Level_unlocked_" + number.ToString(), 1);
    }

    public static void UnlockLevel(string name)
    {
        PlayerPrefsHelper.SetInt("Level_unlocked_" + name, 1);
    }

    void Awake()
    {
        // Destroy(this) removes only this component, so the duplicate's GameObject stays in the
        // scene.
        if (Instance == null)
            Instance = this;
        else Destroy(this);
    }

    void Start()
    {
        if (!CustomUI)
        {
            if (HasStatisticMenu)
            {
                if (StatisticButton != null) StatisticButton.SetActive(true);
            }
            else
            {
               if (StatisticButton != null) StatisticButton.SetActive(true);
            }

            // Must run before the next lines, because it fills TemplateWidget, UserWidget and
            // BannerSetter, which they dereference.
            SetWidgets();
            BannerSetter.menuWidget.parent.gameObject.SetActive(true);
            // hide controls parent
            DisableAllControls(false);

            UISprite[] sprites = BannerSetter.menuWidget.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < sprites.Length; i++)
            {
                // A portrait screen such as 1080x1920 scales sprites from width; landscape and
                // square screens scale from height.
                sprites[i].keepAspectRatio = (Screen.height > Screen.width) ? UIWidget.AspectRatioSource.BasedOnWidth : UIWidget.AspectRatioSource.BasedOnHeight;
            }
        }

        UserSettings.ReadPrefs();

        // Loading shows the indicator until ContinueLoad or WaitingForLocalizator switches to
        // Normal.
        state = NMenuState.Loading;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // On the first run, the coroutine and the CustomCode callback both lead to Normal, and
        // whichever sees Localizator.isInited first sets it.
        if (!InitComplete)
        {
            StartCoroutine(WaitingForLocalizator());
            WaitForCustomCode();
        }
        else ContinueLoad(false);
    }

    void WaitForCustomCode()
    {
        if (DebugMode)
            CDebug.Log("NMenu: Wait for CustomCode");
        CustomCode.CustomResourcesManager.isInitPlugin(OnCustomCodeLoaded);
    }
    
    void OnCustomCodeLoaded()
    {
        if (DebugMode) CDebug.Log("NMenu: CustomCode loaded");

        if (NeedToCheckBuildParams) CheckBuildParams();

        // Init comes before ContinueLoad, which checks Localizator.isInited; if it is not set yet,
        // WaitingForLocalizator still switches the state later.
        Localizator.Init();

        ContinueLoad();

        // Subscribers run while InitComplete is still false.
        OnInitComplete();
        InitComplete = true;
    }

    void CheckBuildParams()
    {
        // Trimmed and lowercased, so case and stray spaces do not affect the comparison.
        string bundle = AMConfigsParser.AMBuildParamsInside.bundle.Trim().ToLower();
        if (bundle == "mobi.dallator.template" || bundle == "test.test.test")
        {
            CDebug.LogError("FATAL ERROR: You need to provide valid am_builds.txt!");
        }
    }

    void SetWidgets()
    {
        // Without an assigned root, exactly one UIRoot is expected. With more than one it only
        // logs, and with none list[0] throws.
        if (!TemplateRoot) 
        {
            if (UIRoot.list.Count > 1) CDebug.LogError("Several UI Root found! Set TemplateRoot in Inspector.");
            else TemplateRoot = UIRoot.list[0];
        }
        // Looked up by child name under TemplateRoot; a missing child leaves the field null.
        if (!TemplateWidget) TemplateWidget = LoadChildWidget("TemplateWidget");
        if (!UserWidget) UserWidget = LoadChildWidget("UserWidget");
        if (!BannerSetter) BannerSetter = GetComponent<BannerSetup>();

        if (SettingsPanel)
        {
            SettingsPanel.SetActive(false);
        }
        else
        {
            if (!CustomUI)
                CDebug.LogError("Settings panel not assigned!");
        }
    }

    UIWidget LoadChildWidget(string name)
    {
        // With a plain name, Transform.Find checks direct children only.
        Transform ts = TemplateRoot.transform.Find(name);
        if (ts)
        {
            return ts.GetComponent<UIWidget>();
        }
        return null;
    }

    /// <summary>
    /// first is false only when Start finds InitComplete already set, and it only changes the debug
    /// message.
    /// </summary>
    void ContinueLoad(bool first = true)
    {
        if (DebugMode)
        {
            if(first)
                CDebug.Log("NMenu: Continue First Load");
            else CDebug.Log("NMenu: Continue Next Load");
        }

        bool hasBanner = AMConfigsParser.AMBuildParamsInside.hasBanner;

        if (DebugMode) CDebug.Log("NMenu: Set banner to " + hasBanner);
        // Applied on every menu run, not just the first.
        BannerSetter.SetBanner(hasBanner);

        // Switches only when the localizer is already up; on a first run, WaitingForLocalizator
        // covers the other case.
        if (Localizator.isInited) state = NMenuState.Normal;

        if (!CustomUI)
        {
            UserWidget.gameObject.SetActive(true);
            TemplateWidget.gameObject.SetActive(true);
        }

    }

    IEnumerator WaitingForLocalizator()
    {
        // yield return null resumes on the next frame, so this polls once per frame.
        while (!Localizator.isInited)
        {
            yield return null; 
        }
        state = NMenuState.Normal;
    }

    void Update()
    {
        CheckEscape();
        CheckMusic();
    }

    void CheckMusic()
    {

    }

    void CheckEscape()
    {
        if (hidden) return;

        // With UseKeyboardEvents off this does nothing, but OnEscapeClick can still be called
        // directly.
        if (UseKeyboardEvents && Input.GetKeyDown(KeyCode.Escape))
        {
            OnEscapeClick();
        }
    }

    public void OnEscapeClick()
    {
        // In Normal, any platform other than iPhone goes to the exit handler. Settings, Select and
        // Statistic return to Normal, and Loading ignores Escape.
        if (state == NMenuState.Normal)
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
                OnExitButton_Click();
        }
        else if (state == NMenuState.Settings)
        {
            state = NMenuState.Normal;
            SafeAnalytics.ButtonClick("backButton.name");
        }
        else if (state == NMenuState.Select)
        {
            state = NMenuState.Normal;
            SafeAnalytics.ButtonClick("backButton.name");
        }
        else if (state == NMenuState.Statistic)
        {
            state = NMenuState.Normal;
            SafeAnalytics.ButtonClick("backButton.name");
        }
    }

    void ShowNormal()
    {
        if (!CustomUI)
        {
            DisableAllControls(true);
            // DisableAllControls above already hid StatisticPanel and SelectLevelPanel; the panels
            // are hidden again here only when SettingsPanel is assigned.
            if (SettingsPanel)
            {
                SettingsPanel.SetActive(false);
                if (StatisticPanel != null) StatisticPanel.SetActive(false);
                if (SelectLevelPanel != null) SelectLevelPanel.SetActive(false);
            }

            // Shows only the Normal-state controls: play, settings, statistic when
            // HasStatisticMenu is set, and exit on a platform other than iPhone when
            // ShowExitButton is set.
            playButton.SetActive(true);

            if (HasStatisticMenu && StatisticButton != null)
            {
                StatisticButton.SetActive(true);
            }

            if (Application.platform != RuntimePlatform.IPhonePlayer && ShowExitButton)
            {
                exitButton.SetActive(true);
            }

            settingsButton.SetActive(true);
        }
    }

    void ShowSelect()
    {

        DisableAllControls(true);

        if (SelectLevelPanel != null)
        {
            SelectLevelPanel.SetActive(true);
        }
        // Not guarded by CustomUI, so backButton must be assigned whenever Select is used.
        backButton.SetActive(true);
    }

    void ShowStatistic()
    {
        DisableAllControls(true);

        // No null check, so StatisticPanel must be assigned before the Statistic state is entered.
        StatisticPanel.SetActive(true);
        backButton.SetActive(true);
    }

    void ShowSettings()
    {
        DisableAllControls(true);

        if (SettingsPanel)
        {
            SettingsPanel.SetActive(true);
        }
        backButton.SetActive(true);
        // Refreshes the sound and music pairs after DisableAllControls turned all four off.
        SwitchSoundButton();
        SwitchMusicButton();
    }

    void ShowLoading()
    {
        // LoadingLabel stays hidden here; only the indicator is shown.
        DisableAllControls(true);

        if (LoadingIndicator)
        {
            LoadingIndicator.SetActive(true);
        }
    }

    void SwitchSoundButton()
    {
        if (!CustomUI)
        {
            // Exactly one button of each pair is active: the enabled one while the setting is on.
            soundEnabledButton.SetActive(UserSettings.SoundEnabled);
            soundDisabledButton.SetActive(!UserSettings.SoundEnabled);
        }
    }

    void SwitchMusicButton()
    {
        if (!CustomUI)
        {
            musicEnabledButton.SetActive(UserSettings.MusicEnabled);
            musicDisabledButton.SetActive(!UserSettings.MusicEnabled);
        }
    }

    /// <summary>
    /// enable is inverted: true hides every listed control, and false shows them all, as Start does
    /// before the first state change.
    /// </summary>
    void DisableAllControls(bool enable = true)
    {
        if (!CustomUI)
        {
            playButton.SetActive(!enable);

            // exitButton is touched only when ShowExitButton is set. Play, back, settings and the
            // four sound and music buttons have no null checks.
            if (ShowExitButton)
            {
                exitButton.SetActive(!enable);
            }

            if (StatisticButton != null)
            {
                StatisticButton.SetActive(!enable);
            }

            if (StatisticPanel != null)
            {
                StatisticPanel.SetActive(!enable);
            }

            if (SelectLevelPanel != null)
            {
                SelectLevelPanel.SetActive(!enable);
            }

            backButton.SetActive(!enable);

            settingsButton.SetActive(!enable);

            soundEnabledButton.SetActive(!enable);

            musicEnabledButton.SetActive(!enable);

            soundDisabledButton.SetActive(!enable);

            musicDisabledButton.SetActive(!enable);

            if (LoadingLabel)
            {
                LoadingLabel.SetActive(!enable);
            }

            if (LoadingIndicator)
            {
                LoadingIndicator.SetActive(!enable);
            }
        }
    }

    void LoadNewLevel()
    {
        // Loads the named scene first; otherwise the current build index plus NextLevel, e.g.
        // index 2 with NextLevel 1 loads scene 3.
        if (NextLevelName != string.Empty)
            CustomLevelLoader.LoadLevel(NextLevelName);
        else
            CustomLevelLoader.LoadLevel(Application.loadedLevel + NextLevel);
    }

    #region Gui Listeners
    public void OnPlayButton_Click()
    {
        // With a level-select menu, a Play press from Normal opens Select. A press in any other
        // state, or without that menu, loads the next scene.
        if (HasSelectLevelMenu && state == NMenuState.Normal)
        {
            if (SelectLevelPanel != null)
            {
                SafeAnalytics.ButtonClick(SelectLevelPanel.name);
            }
            state = NMenuState.Select;
        }
        else
        {
            SafeAnalytics.ButtonClick(playButton.name);
            // Set before the load call so the indicator shows while CustomLevelLoader works.
            state = NMenuState.Loading;


            if (NextLevelName != string.Empty)
                CustomLevelLoader.LoadLevel(NextLevelName);
            else
                CustomLevelLoader.LoadLevel(Application.loadedLevel + NextLevel);
        }
    }

    public void OnSettingsButton_Click()
    {
        SafeAnalytics.ButtonClick(settingsButton.name);
        state = NMenuState.Settings;
    }

    public void OnExitButton_Click()
    {
        // Uses a fixed name when exitButton is unassigned, which ShowExitButton allows.
        SafeAnalytics.ButtonClick(exitButton ? exitButton.name : "ExitButton");
    }

    public void OnBackButton_Click()
    {
        SafeAnalytics.ButtonClick("backButton.name");
        state = NMenuState.Normal;
    }

    public void OnStatisticButton_Click()
    {
        SafeAnalytics.ButtonClick("StatisticButton.name");
        state = NMenuState.Statistic;
    }

    public void OnSoundEnabledButton_Click()
    {
        SafeAnalytics.ButtonClick("soundEnabledButton.name");
        // The enabled button is visible while sound is on, so clicking it turns sound off;
        // SwitchSoundButton then swaps the pair.
        UserSettings.SetSoundEnabled(false);
        SwitchSoundButton();
    }

    public void OnMusicEnabledButton_Click()
    {
        SafeAnalytics.ButtonClick("musicEnabledButton.name");
        UserSettings.SetMusicEnabled(false);
        SwitchMusicButton();
    }

    public void OnSoundDisabledButton_Click()
    {
        SafeAnalytics.ButtonClick("soundDisabledButton.name");
        // Mirror of OnSoundEnabledButton_Click: turns sound back on.
        UserSettings.SetSoundEnabled(true);
        SwitchSoundButton();
    }

    public void OnMusicDisabledButton_Click()
    {
        SafeAnalytics.ButtonClick("musicDisabledButton.name");
        UserSettings.SetMusicEnabled(true);
        SwitchMusicButton();
    }
    #endregion

    /// <summary>
    /// Hides both widgets and blocks Escape; ShowAll undoes both.
    /// </summary>
    public void HideAll()
    {
        TemplateWidget.gameObject.SetActive(false);
        UserWidget.gameObject.SetActive(false);
        hidden = true;
    }

    /// <summary>
    /// Hides only the template part; UserWidget stays as it is.
    /// </summary>
    public void Hide()
    {
        TemplateWidget.gameObject.SetActive(false);
        hidden = true;
    }

    public void ShowAll()
    {
        // With CustomUI on, only UserWidget is turned back on.
        if(!CustomUI)
            TemplateWidget.gameObject.SetActive(true);
        UserWidget.gameObject.SetActive(true);
        hidden = false;
    }

    public void Show()
    {
        if (!CustomUI)
            TemplateWidget.gameObject.SetActive(true);
        hidden = false;
    }
}
