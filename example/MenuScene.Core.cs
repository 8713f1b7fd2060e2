// The menu scene's core (M1, M2, M15, M16): the start-up objects, the menu flow from the play
// button to a line, the window stack, the map picker, the loading screen, the settings window and
// the key-binding window, with the Inspector values their classes read. Art is left blank.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static partial class MenuScene
{
    /// <summary>
    /// Static handles filled by Core so the other builders of this class can reach the built
    /// objects; Parts reads MainWindow, Loading, NMenu, FirstLaunch, Menu and more from them, so
    /// Core has to run first or those reads find null.
    /// </summary>
    public static NMenu NMenu;
    public static MenuController Menu;
    public static FirstLaunchManager FirstLaunch;
    public static StateMenu Windows;
    public static MenuScores Scores;
    public static StatisticPlayer Statistic;
    public static TrainsManagerInterface TrainsManager;
    public static ColorChangerController ColorChanger;
    public static SoundPlayer Sound;
    /// <summary>Windows of the stack, shown by the event of their name.</summary>
    public static GameObject MainWindow, SettingsWindow, KeysWindow, ResolutionWindow;
    /// <summary>The loading screen (LoadProgressBar), shown when a line is chosen.</summary>
    public static GameObject Loading;
    /// <summary>The train choice panel of MenuController.</summary>
    public static GameObject TrainsPanel;
    /// <summary>
    /// Set in BuildSettings to the same sliders SoundSettings is given.
    /// </summary>
    public static Slider SoundSlider, MusicSlider;
    /// <summary>
    /// Set in BuildSettings; ResolutionSettings gets this dropdown through its private dropdown
    /// field.
    /// </summary>
    public static Dropdown Resolution;
    /// <summary>The key-binding fields, one per action.</summary>
    public static RFKeyboardSettings[] Keys;

    /// <summary>
    /// Windows must be created before the first OnEvent call, since every receiver goes on its
    /// object. SettingsWindow, KeysWindow and ResolutionWindow must exist before BuildSettings and
    /// BuildKeys place their parts in them.
    /// </summary>
    static partial void Core()
    {
        // The first object the menu wakes: the build's config and the localizer.
        Obj("ProjectInfo").AddComponent<ProjectInfo>();
        Obj("FileBasedPrefsQuitListener").AddComponent<FileBasedPrefsQuitListener>();
        // Added only when DDDStoreManager.Instance is not set, so building the scene again does
        // not put a second manager beside the one kept across loads by DontDestroyOnLoad.
        if (!DDDStoreManager.Instance) Object.DontDestroyOnLoad(Obj("DDDStoreManager").AddComponent<DDDStoreManager>());
        Obj("EventSystem").AddComponent<EventSystem>();
        Sound = Obj("SoundPlayer").AddComponent<SoundPlayer>();
        // Both clips use Clip's default of one second: 44100 silent mono samples at 44100 Hz.
        Sound.Sounds = new[] { Clip("click"), Clip("cursorSound") };
        // 180 seconds here gives 44100 × 180 = 7,938,000 samples.
        Obj("MusicPlayer").AddComponent<MusicPlayer>().Tracks = new[] { Clip("menu", 180) };
        // The special music goes on from the menu into the rides, whose play and pause it follows.
        if (!NYMusic.Instance)
        {
            // Same guard as the store manager: NYMusic is built only when no instance exists yet.
            var special = Obj("NYMusic");
            var source = special.AddComponent<AudioSource>();
            source.clip = Clip("special", 120);
            // Looping makes the 120-second clip repeat instead of stopping after one play.
            source.loop = true;
            Object.DontDestroyOnLoad(special.AddComponent<NYMusic>());
        }
        var skill = Obj("UtilSkill").AddComponent<UtilSkill>();
        skill.Check(); // the level table, as its context menu fills it in the Inspector

        // Cameras: the main one (moved by the menu, with the quality effects) and the front view.
        var cam = Obj("MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<ScreenSpaceAmbientOcclusion>();
        // AddComponent returns the component it adds, so the behaviour in EffectsGame's array is
        // the one on this camera.
        cam.AddComponent<EffectsGame>().Effect = new MonoBehaviour[] { cam.AddComponent<PostProcessingBehaviour>() };
        cam.AddComponent<PostprocessingSettings>();
        // Both camera tweens start disabled (see Tween) and are handed to MenuController below as
        // tweenCam and rotationCam.
        var tweenCam = Tween<TweenPosition>(cam);
        var rotationCam = Tween<TweenRotation>(cam);
        // The front camera object starts inactive. FrontCamera receives it, the main camera and a
        // single front position.
        var frontCam = Obj("FrontCamera", null, false);
        Tween<TweenPosition>(frontCam);
        var front = Obj("FrontCameraControl").AddComponent<FrontCamera>();
        front.MainCam = cam;
        front.FrontCam = frontCam;
        front.frontCamPos = new[] { Obj("FrontPos").transform };
        var cutScenes = Obj("CutScenesMenu").AddComponent<CutScenesMenu>();

        // The window stack: a window's event shows it; Escape or a back button goes one back.
        MainWindow = Ui("MainMenu", Canvas);
        // The three stack windows start hidden, so only MainWindow is active at start.
        SettingsWindow = Ui("Settings", Canvas, false);
        KeysWindow = Ui("Keys", Canvas, false);
        ResolutionWindow = Ui("ResolutionConfirm", Canvas, false);
        // This must come before the OnEvent calls below, because each one adds its receiver to
        // this object.
        Windows = Obj("StateMenu").AddComponent<StateMenu>();
        // Show(null) hides all three stack windows, which leaves the main screen alone.
        OnEvent("MainMenu", () => Show(null));
        OnEvent("Settings", () => Show(SettingsWindow));
        OnEvent("Keys", () => Show(KeysWindow));
        // This event does not go through Show. It activates the confirm window only, so Settings
        // stays open beneath it.
        OnEvent("ResolutionConfirm", () => ResolutionWindow.SetActive(true));

        // The template menu: its states, with the custom menu's own UI (no template widgets).
        var nmenuObj = Obj("NMenu");
        var banner = nmenuObj.AddComponent<BannerSetup>();
        banner.CustomUI = true;
        NMenu = nmenuObj.AddComponent<NMenu>();
        NMenu.CustomUI = true;
        NMenu.BannerSetter = banner;
        // NMenu's settings panel is the same object that the stack's Settings event shows.
        NMenu.SettingsPanel = SettingsWindow;

        // The main screen.
        BuildLoading();
        // The girl's disabled tween is kept for MenuController.Girl below.
        var girl = Tween<TweenTransform>(Obj("Girl", MainWindow.transform));
        var playBtn = Btn("PlayBtn", MainWindow.transform);
        // The settings button both raises the Settings signal on the stack and calls NMenu's own
        // handler.
        var settingsBtn = SignalBtn("SettingsBtn", MainWindow.transform, "Settings");
        settingsBtn.onClick.AddListener(NMenu.OnSettingsButton_Click);
        NMenu.settingsButton = settingsBtn.gameObject;
        // A null id makes this an escape signal (see Signal), so the button steps one window back
        // and also tells NMenu.
        var backSettings = SignalBtn("BackSettings", SettingsWindow.transform, null);
        backSettings.onClick.AddListener(NMenu.OnBackButton_Click);
        NMenu.backButton = backSettings.gameObject;
        // KeysBtn opens the key window from settings. BackKeys has a null id, so it steps back
        // from the key window.
        SignalBtn("KeysBtn", SettingsWindow.transform, "Keys");
        SignalBtn("BackKeys", KeysWindow.transform, null);

        // First start: the tutorial's cut-scene with its button, and the trains by language.
        var tutorialCut = Ui("TutorialCut", Canvas, false);
        FirstLaunch = Obj("FirstLaunchManager").AddComponent<FirstLaunchManager>();
        FirstLaunch.KeyPrefs = "FirstTutorial";
        // These are empty arrays, so the manager gets no content to block or show at start.
        FirstLaunch.BlockContent = new GameObject[0];
        FirstLaunch.StartContent = new GameObject[0];
        FirstLaunch.StartCutTutorial = new[] { tutorialCut };
        // This is the same pair of buttons that goes to MenuController.StartBtns below.
        FirstLaunch.BlockAfterClick = new[] { playBtn.gameObject, settingsBtn.gameObject };
        // Only the standard train starts active; the tutorial, German and China trains start
        // hidden.
        FirstLaunch.TrainStandart = Obj("TrainStandart");
        FirstLaunch.TutorTrain = Obj("TutorTrain", null, false);
        FirstLaunch.GermanTrain = Obj("GermanTrain", null, false);
        FirstLaunch.ChinaTrain = Obj("ChinaTrain", null, false);
        // The lambda reads the static Loading field at click time, so Loading only needs to be set
        // by then. The button shows the loading screen and also calls LoadTutorial.
        Btn("TutorialBtn", tutorialCut.transform, () => Loading.SetActive(true)).onClick.AddListener(FirstLaunch.LoadTutorial);

        // The train choice, the map choice and the mode window of MenuController.
        var lockWindow = Ui("LockWindow", Canvas, false);
        // The train panel and its children start hidden; the PlayBtn event at the end of Core
        // shows the panel.
        TrainsPanel = Ui("CanvasSelectTrains", Canvas, false);
        var trainsUI = Ui("TrainsUI", TrainsPanel.transform, false);
        TrainsManager = trainsUI.AddComponent<TrainsManagerInterface>();
        // This is the same train name the depot train's paint gets in MainScreenParts.
        TrainsManager.NameTrain = "81-722";
        var colorPanel = Ui("ColorChanger", TrainsPanel.transform, false);
        ColorChanger = colorPanel.AddComponent<ColorChangerController>();
        var infoBtn = Ui("InfoBtn", TrainsPanel.transform, false);
        var nextBtn = Btn("NextBtn", TrainsPanel.transform);
        // The next buttons are created and then hidden, so MenuController has objects it can
        // switch on later.
        nextBtn.gameObject.SetActive(false);
        var mapsCanvas = Ui("CanvasSelectMaps", Canvas, false);
        var mapsPanel = Ui("MapsContainer", mapsCanvas.transform, false);
        var modeWindow = Ui("SelectWindow", Canvas, false);
        var nextBtnMap = Btn("NextBtnMap", mapsCanvas.transform);
        nextBtnMap.gameObject.SetActive(false);
        // Scores, statistics and line data put their labels under the map canvas. Scores must
        // exist before MenuController, which takes it as scoresController.
        Scores = BuildScores(mapsCanvas.transform);
        Statistic = BuildStatistic();
        BuildLinesData(mapsCanvas.transform);

        var menuObj = Obj("MenuController");
        Menu = menuObj.AddComponent<MenuController>();
        Menu.levelPointFrom = Obj("LevelPointFrom").transform;
        Menu.levelPointTo = Obj("LevelPointTo").transform;
        Menu.posCam = new[] { Obj("CamPos0").transform };
        Menu.CutSceneScript = cutScenes;
        Menu.gpB = Obj("GirlPlayButton").AddComponent<GirlPlayButtonControl>();
        Menu.BackTween = Tween<TweenTransform>(Obj("LevelPanel"));
        Menu.Girl = girl;
        Menu.rotationCam = rotationCam;
        Menu.LogoGame = Tween<TweenAlphaCanvas>(Ui("Logo", MainWindow.transform));
        Menu.tweenCam = tweenCam;
        Menu.CameraTransform = cam.transform;
        Menu.CanvasSelectTrains = TrainsPanel;
        Menu.CanvasSelectMaps = mapsCanvas;
        Menu.InfoBtn = infoBtn;
        Menu.NextButton = nextBtn.gameObject;
        Menu.scoresController = Scores;
        Menu.TrainsUI = trainsUI;
        Menu.MapsContainer = mapsPanel;
        Menu.NextBtnMap = nextBtnMap.gameObject;
        Menu.BioContainer = Ui("BioContainer", TrainsPanel.transform, false);
        Menu.ColorController = ColorChanger;
        Menu.SelectWindow = modeWindow;
        // These are the same two buttons FirstLaunch blocks after its click.
        Menu.StartBtns = new[] { playBtn.gameObject, settingsBtn.gameObject };
        Menu.LockWindow = lockWindow;
        // The flow: PlayBtn opens the train choice, NextBtn goes to the map choice, NextBtnMap
        // opens the mode window, and ModeStandard shows Loading and calls SelectMode.
        playBtn.onClick.AddListener(Menu.PlayBtn);
        nextBtn.onClick.AddListener(Menu.GoToMapSelect);
        nextBtnMap.onClick.AddListener(Menu.OpenSelectMode);
        Btn("PrevMapBtn", mapsCanvas.transform, Menu.PrevMap);
        Btn("NextMapBtn", mapsCanvas.transform, Menu.NextMap);
        Btn("BackBtn", Canvas, Menu.BackBtn);
        Btn("ModeStandard", modeWindow.transform, () => Loading.SetActive(true)).onClick.AddListener(Menu.SelectMode);
        // Besides MenuController's click handler, the PlayBtn event shows the train panel.
        OnEvent("PlayBtn", () => TrainsPanel.SetActive(true));

        // These three use mapsPanel and the windows built above, so they come last.
        BuildMap(mapsPanel.transform);
        BuildSettings();
        BuildKeys();
    }

    /// <summary>The loading screen: hidden until a line is chosen; its bar starts empty.</summary>
    static void BuildLoading()
    {
        // Loading starts inactive; the tutorial and ModeStandard buttons show it.
        Loading = Ui("Loading", Canvas, false);
        var bar = Loading.AddComponent<LoadProgressBar>();
        bar.Timer = Label("Timer", Loading.transform);
        bar.loadIm = Img("LoadBar", Loading.transform);
        bar.loadIm.fillAmount = 0f;
        bar.Clock = Img("Clock", Loading.transform);
        bar.Girl = Img("LoadGirl", Loading.transform);
        // Two fields that differ only in case: StartScreen takes an Image, startScreen an object.
        bar.StartScreen = Img("StartScreenImage", Loading.transform);
        bar.startScreen = Ui("StartScreen", Loading.transform);
        bar.TapContinue = Ui("TapContinue", Loading.transform);
        bar.ProgressBar = Ui("ProgressBar", Loading.transform);
    }

    /// <summary>The score and the map locks (scores 0, 15, 30, 60 open the four lines).</summary>
    static MenuScores BuildScores(Transform parent)
    {
        // The MenuScores object hangs under Canvas, while its labels and logos go under the given
        // parent, which Core passes as the map canvas.
        var s = Ui("MenuScores", Canvas).AddComponent<MenuScores>();
        s.BlockText = Label("BlockText", parent);
        s.ScoresText = Label("ScoresText", parent);
        // Three paid logos are made, against four entries in each per-map array below.
        s.logosPaidMaps = new[] { Ui("PaidLogo1", parent), Ui("PaidLogo2", parent), Ui("PaidLogo3", parent) };
        s.logosMap = new GameObject[4];
        s.tweenMap = new TweenScale[4];
        s.alphaMap = new GameObject[4];
        // For each of the four maps, the logo and alpha object start hidden and the scale tween
        // starts disabled.
        for (int i = 0; i < 4; i++)
        {
            s.logosMap[i] = Ui("MapLogo" + i, parent, false);
            s.tweenMap[i] = Tween<TweenScale>(s.logosMap[i]);
            s.alphaMap[i] = Ui("MapAlpha" + i, parent, false);
        }
        s.PlayMapButton = Ui("PlayMapButton", parent);
        s.LockMaps = Ui("LockMaps", parent, false);
        s.LockImage = Ui("LockImage", parent, false);
        return s;
    }

    /// <summary>The player's statistics (MenuScores reads the level from it).</summary>
    static StatisticPlayer BuildStatistic()
    {
        var root = Ui("Statistic", Canvas);
        var s = root.AddComponent<StatisticPlayer>();
        // The statistic gets a new UserProfile instance of its own.
        s.user = new UserProfile();
        s.MainLevel = Label("MainLevel", root.transform);
        s.Trips = Label("Trips", root.transform);
        s.Passengers = Label("Passengers", root.transform);
        s.Tickets = Label("Tickets", root.transform);
        // Imgs makes four images each, named with the suffixes 0 to 3.
        s.Pers = Imgs("Pers", root.transform);
        s.ZvanieStatisticWindow = Imgs("ZvanieWindow", root.transform);
        s.ZvanieMain = Imgs("ZvanieMain", root.transform);
        s.Avatar = Imgs("Avatar", root.transform);
        s.FillLevel = Img("FillLevel", root.transform);
        s.FillMainScreen = Img("FillMainScreen", root.transform);
        return s;
    }

    static void BuildLinesData(Transform parent)
    {
        // The object hangs under Canvas while its four labels go under the map canvas.
        var d = Ui("LinesData", Canvas).AddComponent<LinesData>();
        d.NameLine = Label("NameLine", parent);
        d.NumStations = Label("NumStations", parent);
        d.Distance = Label("Distance", parent);
        d.Peoples = Label("Peoples", parent);
    }

    /// <summary>The route picker: four lines, opened by level, each loading its scene.</summary>
    static void BuildMap(Transform parent)
    {
        var m = Ui("MapController", parent).AddComponent<MapController>();
        m.name = Label("MapName", parent);
        m.distance = Label("MapDistance", parent);
        m.station = Label("MapStations", parent);
        m.passangers = Label("MapPassangers", parent);
        m.playBtn = Btn("MapPlayBtn", parent);
        Label("Text", m.playBtn.transform);
        m.activeColor = Color.green;
        m.lockedColor = Color.gray;
        // Index i ties each line's values together. For example, i = 2 gives line_red, distance 9,
        // 3 stations, 90 passengers, needed level 30 and scene game2.
        string[] keys = { "line_green", "line_blue", "line_red", "line_purple" };
        int[] distance = { 7, 8, 9, 14 }, stations = { 3, 3, 3, 4 }, passangers = { 60, 70, 90, 130 }, level = { 0, 15, 30, 60 };
        m.maps = new MapController.Map[4];
        m.selectedBtn = new MapController.MapSelectedBtn[4];
        for (int i = 0; i < 4; i++)
        {
            m.maps[i] = new MapController.Map { img = Ui("MapImage" + i, parent, false), nameKey = keys[i], distance = distance[i],
                station = stations[i], passangers = passangers[i], needLevel = level[i], sceneName = "game" + i };
            // Each line gets its own open, closed and selected images.
            m.selectedBtn[i] = new MapController.MapSelectedBtn { openImg = Img("Open" + i, parent), closedImg = Img("Closed" + i, parent), selectedImg = Img("Selected" + i, parent) };
        }
    }

    /// <summary>Sound, music, quality, passengers, speed control and units, lighting, announcer,
    /// on/off settings and resolution.</summary>
    static void BuildSettings()
    {
        var t = SettingsWindow.transform;
        var sound = SettingsWindow.AddComponent<SoundSettings>();
        // Chained assignment: the same slider goes to SoundSettings and to the static field.
        sound.soundSlider = SoundSlider = Ui("SoundSlider", t).AddComponent<Slider>();
        sound.musicSlider = MusicSlider = Ui("MusicSlider", t).AddComponent<Slider>();

        var panel = Ui("GameSettingPanel", t).AddComponent<GameSettingPanel>();
        panel.SoundBgOn = Tween<TweenAlphaCanvas>(Ui("SoundBgOn", t));
        panel.MusicBgOn = Tween<TweenAlphaCanvas>(Ui("MusicBgOn", t));
        panel.SoundTween = Tween<TweenTransform>(Ui("SoundHandle", t));
        panel.MusicTween = Tween<TweenTransform>(Ui("MusicHandle", t));
        panel.Metric = Label("Metric", t);
        panel.Speed = Label("Speed", t);
        Tween<TweenAlphaCanvas>(panel.Speed.gameObject);
        panel.Informator = Label("Informator", t);
        panel.LightSettings = Label("LightSettings", t);
        panel.MusicPanel = Ui("MusicPanel", t);
        Btn("SoundBtn", t, panel.SetSoundVolume);
        Btn("MusicBtn", t, panel.SetMusicVolume);
        Btn("NextSpeed", t, panel.NextSpeed);
        Btn("NextMetric", t, panel.NextMetric);
        // The lambdas call ChangeLighting and ChangeInformator with true.
        Btn("LightingBtn", t, () => panel.ChangeLighting(true));
        Btn("InformatorBtn", t, () => panel.ChangeInformator(true));

        var typeSpeed = Ui("TypeSpeed", t).AddComponent<TypeSpeed>();
        typeSpeed.StandartSpeed = Ui("StandartSpeedIcon", t);
        typeSpeed.GradSpeed = Ui("GradSpeedIcon", t);

        var soundButton = Ui("UISoundButton", t).AddComponent<UISoundButton>();
        soundButton.on = Ui("SoundOn", t).AddComponent<UISprite>();
        soundButton.off = Ui("SoundOff", t).AddComponent<UISprite>();
        Btn("SoundSwitch", t, soundButton.SwitchSound);

        var quality = Ui("Quality", t).AddComponent<Quality>();
        quality.nowQualityText = Label("QualityText", t);
        quality.nowPassangerText = Label("PassangerText", t);
        Btn("NextQuality", t, quality.NextQuality);
        Btn("PreviosQuality", t, quality.PreviosQuality);
        Btn("NextPass", t, quality.NextPass);
        Btn("PreviousPass", t, quality.PreviousPass);

        // Each key names its ItemSettings object, its "Text" label and its "Btn" button, and is
        // stored as the item's Key.
        foreach (string key in new[] { "Autopilot", "Tutorialassist", "MoodMode", "PlatformMode" })
        {
            var item = Ui(key, t).AddComponent<ItemSettings>();
            item.Key = key;
            item.setting = Label(key + "Text", item.transform);
            Btn(key + "Btn", t, item.SaveData);
        }

        // Resolution: a pick opens the confirm window; it goes back by itself after 10 s.
        var resolution = Ui("ResolutionSettings", t).AddComponent<ResolutionSettings>();
        // Picking from the dropdown raises the ResolutionConfirm signal, which Core's event
        // answers by showing the confirm window.
        Resolution = Ui("ResolutionDropdown", t).AddComponent<Dropdown>();
        Signal(Resolution.gameObject, "ResolutionConfirm");
        // Cancel runs CancelResolution and, through a second listener, an escape signal that steps
        // back one window.
        var cancel = Btn("CancelResolution", ResolutionWindow.transform, resolution.CancelResolution);
        cancel.onClick.AddListener(Signal(cancel.gameObject, null).ClickSignal);
        // Apply also steps back one window and calls ApplyResolution.
        SignalBtn("ApplyResolution", ResolutionWindow.transform, null).onClick.AddListener(resolution.ApplyResolution);
        // These fields are private, so SetField writes them by reflection. A misspelled name makes
        // GetField return null, and the SetValue call then throws.
        SetField(resolution, "dropdown", Resolution);
        SetField(resolution, "warningTimer", Label("WarningTimer", ResolutionWindow.transform));
        SetField(resolution, "cancelResolutionBtn", cancel);
    }

    /// <summary>The key-binding window: one field per action of the cab.</summary>
    static void BuildKeys()
    {
        // Fifteen cab actions; each gets its own key field, in this order.
        KeyType[] types = { KeyType.SpeedUp, KeyType.SpeedDown, KeyType.BreakDown, KeyType.BreakUp, KeyType.BreakStop, KeyType.Horn,
            KeyType.OpenCloseDoors, KeyType.Informator, KeyType.CabineLight, KeyType.OutLight, KeyType.Autopilot,
            KeyType.Camera1, KeyType.Camera2, KeyType.Camera3, KeyType.Camera4 };
        // The array length follows types, so adding an action to types also adds a field.
        Keys = new RFKeyboardSettings[types.Length];
        for (int i = 0; i < types.Length; i++)
        {
            // The enum converts to its name, so the object is named like "Key SpeedUp".
            var field = Label("Key " + types[i], KeysWindow.transform).gameObject;
            var image = Img("Frame", field.transform);
            var key = Keys[i] = field.AddComponent<RFKeyboardSettings>();
            SetField(key, "m_KeyType", types[i]);
            SetField(key, "Img", image);
            // The Active marker starts hidden.
            SetField(key, "ActiveObj", Ui("Active", field.transform, false));
        }
    }

    /// <summary>
    /// Thin wrappers over SceneKit with this file's defaults: no parent and active.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true) => SceneKit.Obj(name, parent, active);
    static GameObject Ui(string name, Transform parent, bool active = true) => SceneKit.Ui(name, parent, active);

    static Text Label(string name, Transform parent) => Ui(name, parent).AddComponent<Text>();
    static Image Img(string name, Transform parent) => Ui(name, parent).AddComponent<Image>();
    /// <summary>
    /// String plus int concatenation: Imgs("Pers", ...) makes Pers0, Pers1, Pers2 and Pers3.
    /// </summary>
    static Image[] Imgs(string name, Transform parent) => new[] { Img(name + 0, parent), Img(name + 1, parent), Img(name + 2, parent), Img(name + 3, parent) };
    /// <summary>
    /// A silent mono clip at 44100 Hz with 44100 × seconds samples.
    /// </summary>
    static AudioClip Clip(string name, int seconds = 1) => AudioClip.Create(name, 44100 * seconds, 1, 44100, false);

    static Button Btn(string name, Transform parent, UnityAction onClick = null) => SceneKit.Button(name, parent, onClick);

    /// <summary>A tween that waits to be played, as NGUI's tweens are placed disabled.</summary>
    static T Tween<T>(GameObject go) where T : UITweener
    {
        var tween = go.AddComponent<T>();
        // Disabled so the tween does not run as soon as it is added; its owner starts it.
        tween.enabled = false;
        return tween;
    }

    /// <summary>Opens the window of that id on the stack; no id: goes one window back.</summary>
    static SignalWindow Signal(GameObject go, string id)
    {
        var signal = go.AddComponent<SignalWindow>();
        signal.idWindow = id;
        // A null id turns the signal into an escape that goes one window back instead of opening
        // one.
        signal.escapeSignal = id == null;
        return signal;
    }

    /// <summary>
    /// A button that raises its window signal on click; pass a null id for a back button.
    /// </summary>
    static Button SignalBtn(string name, Transform parent, string id)
    {
        var button = Btn(name, parent);
        button.onClick.AddListener(Signal(button.gameObject, id).ClickSignal);
        return button;
    }

    /// <summary>Shows the window of the stack (none: the main screen alone).</summary>
    static void Show(GameObject window)
    {
        // Each window is made active only if it is the one asked for, so at most one of the three
        // is shown. Showing Keys, for example, hides Settings.
        foreach (var w in new[] { SettingsWindow, KeysWindow, ResolutionWindow }) w.SetActive(w == window);
    }

    /// <summary>
    /// Each call adds a separate RecieveEvent to the StateMenu object, so Windows must be set
    /// first. The receiver's new UnityEvent holds only this action.
    /// </summary>
    static void OnEvent(string id, UnityAction action)
    {
        var receiver = Windows.gameObject.AddComponent<RecieveEvent>();
        receiver.IdEvent = id;
        receiver.Events = new UnityEvent();
        receiver.Events.AddListener(action);
    }

    /// <summary>Sets a private [SerializeField] field, as the Inspector does.</summary>
    static void SetField(object target, string name, object value)
        => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
