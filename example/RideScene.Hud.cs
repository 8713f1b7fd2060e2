// The ride scenes' remaining screen parts (issue 17): on each head car the first-person cab (its
// camera looks round with the mouse, its crosshair picks a control of the cab's desk, the mouse
// button works it, key hints name its keys), the cab's gauges, handle models, switches, radio,
// monitors and sounds; on the HUD the route bar, the speed bar, the minimap, the station-camera
// buttons and the warning popups; the station cameras; the end of a ride's stars, time and sounds;
// the tutorial's one-lever hints. It hangs its objects on the other parts' line,
// HUD, windows and train prefabs. Art and sounds are blank.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class RideScene
{
    /// <summary>The layer of the cab's controls, the only one the cab's crosshair looks at (named as in the project settings).</summary>
    public const int TrainLayer = 8;
    /// <summary>The minimap's camera (hidden at the start).</summary>
    public static Camera MinimapCamera;
    /// <summary>The HUD's route bar.</summary>
    public static UIRouteLine RouteBar;

    static partial void Parts(string name)
    {
        EngineHost.SetLayerName(TrainLayer, "Train");
        var hint = KeyHint();
        for (int i = 0; i < Cabs.Count; i++)
            FirstPersonCab(Spawn.mainPrefab[i], Cabs[i], hint);
        HudParts();
        LineParts();
        EndParts();
        if (Canvas.GetComponentInChildren<TutorialGame>(true))
            TutorialParts();
    }

    /// <summary>The key-hint label that the cab's crosshair shows for each key of a control.</summary>
    static KeyTutorItem KeyHint()
    {
        var item = Put<KeyTutorItem>(SceneKit.Ui("KeyHint", null));
        typeof(KeyTutorItem).GetField("tutor", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(item, Label("Key", item.transform));
        return EngineHost.MakePrefab(item);
    }

    /// <summary>
    /// The head car's first-person cab: the cab view (camera 0) 2 m up and 2.5 m behind the front,
    /// looking ahead, with the crosshair, its text and key hints; the cab's controls on two rows of
    /// its desk, 1 m ahead and below the eyes, on the layer the crosshair looks at; the switches,
    /// radio and monitors that no other class handles; the gauges, handle models and sounds.
    /// </summary>
    static void FirstPersonCab(Train car, Transform cab, KeyTutorItem hint)
    {
        var view = car.transform.Find("Camera 0");
        view.localPosition = new Vector3(0, 2, -2.5f);
        var head = SceneKit.Obj("Head", view);
        var camera = Put<Camera>(head);
        var look = Put<FPSController>(head);
        Put<FOVSpeed>(head);
        Put<QuakeSpeed>(view.gameObject, q => q.tP = Put<TweenPosition>(head));
        var aim = SceneKit.Ui("Aim", head.transform, false);
        Put<Image>(aim);
        Put<baseCabineControlls>(view.gameObject, b =>
        {
            b.cam = camera;
            b.aimImage = aim;
            b.aimDescription = Label("Aim description", aim.transform);
            b.fpsController = look;
            b.keyboardTutorPrefab = hint;
            b.keyboardTutorParent = SceneKit.Ui("Keys", aim.transform);
        });

        // The switches that only fire their event: conditioner and radio (a tumbler each), the door
        // signal, and the four monitor channels.
        var fan = SceneKit.Obj("Conditioner on", cab, false);
        Switch(cab, "Conditioner", KeyType.Condicioner, EmptyButtonUI.ButtonType.Rotated, Put<ChangeObject>(SceneKit.Obj("Conditioner tumbler", cab), c => c.Obj = fan).Change);
        var radio = SceneKit.Obj("Radio on", cab, false);
        Put<AudioSource>(radio, s => { s.clip = Clip("Radio", 30); s.loop = true; });
        Put<DontPlayOnPause>(radio);
        Switch(cab, "Radio", KeyType.Radio, EmptyButtonUI.ButtonType.Rotated, Put<ChangeObject>(SceneKit.Obj("Radio tumbler", cab), c => c.Obj = radio).Change);
        Switch(cab, "Door signal", KeyType.SignalDoors, EmptyButtonUI.ButtonType.OneClick, Put<SoundItem>(SceneKit.Obj("Door signal sound", cab), s => s.idSound = "signal_doors").Play);
        var monitor = SceneKit.Obj("Monitor", cab);
        for (int i = 1; i <= 4; i++)
        {
            var channel = Put<MultipleEvent>(SceneKit.Obj("Monitor channel " + i, cab), m => { m.idEvent = "Monitor"; m.KeyInEvent = i; });
            Switch(cab, "Monitor " + i, KeyType.Monitor1 + i - 1, EmptyButtonUI.ButtonType.OneClick, channel.SendParam);
            var screen = Label("Monitor screen " + i, monitor.transform);
            screen.text = "Channel " + i;
            screen.gameObject.SetActive(i == 1);
            Put<RecieveMultipleEvent>(monitor, r =>
            {
                r.IdEvent = "Monitor";
                r.KeyObject = i;
                UnityEventTools.AddBoolPersistentListener(r.EventsEqual, screen.gameObject.SetActive, true);
                UnityEventTools.AddBoolPersistentListener(r.EventsNotEqual, screen.gameObject.SetActive, false);
            });
        }

        var descriptions = new Dictionary<string, string>
        {
            ["SpeedLever"] = "Throttle", ["BrakeLever"] = "Brake", ["Lever"] = "Controller", ["CabDoors"] = "Doors",
            ["CabAutopilot"] = "Autopilot", ["CabEmergencyBrake"] = "Emergency brake", ["Horn"] = "Horn",
            ["CabineLight"] = "Cab light", ["OutLight"] = "Headlamps", ["Informator"] = "Announcer",
        };
        var controls = cab.GetComponentsInChildren<baseCabineUI>(true);
        for (int i = 0; i < controls.Length; i++)
        {
            var control = controls[i];
            if (descriptions.TryGetValue(control.name, out var text))
                control.description = text;
            control.gameObject.layer = TrainLayer;
            control.transform.localPosition = new Vector3(-0.875f + 0.25f * (i % 8), i < 8 ? 1.4f : 1.1f, -1.5f);
            Box(control.transform, new Vector3(0.15f, 0.15f, 0.15f), false);
        }
        var doors = cab.GetComponentInChildren<DoorsCabineButton>(true);
        doors.descriptionOn = "Close the doors";
        doors.descriptionOff = "Open the doors";
        doors.descriptionUnavable = "Doors: stop at a platform first";

        // The gauges: speedometer figures and needle, voltmeter needles, the dials' fills.
        Put<Speedometer>(SceneKit.Obj("Speedometer", cab), s => Put<TextMesh>(s.gameObject));
        Put<SpeedometerCircle>(cab.gameObject, s => { s.HandleSpeed = SceneKit.Obj("Speed needle", cab).transform; s.EndHandle = -240; s.InputAxis = Vector3.forward; });
        Put<CabineVoltage>(cab.gameObject, v => { v.Param1 = SceneKit.Obj("Voltage needle 1", cab).transform; v.Param2 = SceneKit.Obj("Voltage needle 2", cab).transform; v.EndHandle = -120; v.InputAxis = Vector3.forward; });
        var dials = SceneKit.Ui("Dials", cab);
        Put<CabineInteractive>(dials, d => { d.SpeedLeft = Picture("Speed dial", dials.transform); d.Voltage = Picture("Voltage dial", dials.transform); d.Route = Picture("Route dial", dials.transform); });
        // The levers' models follow the throttle and brake values.
        Put<AmpSpeed>(cab.gameObject, a => { a.HandleSpeed = SceneKit.Obj("Throttle model", cab).transform; a.EndHandle = 40; a.InputAxis = Vector3.right; });
        Put<BreakSpeed>(cab.gameObject, b => { b.HandleSpeed = SceneKit.Obj("Brake model", cab).transform; b.EndHandle = 40; b.InputAxis = Vector3.right; });
        // The idle hum fades as the train speeds up; the running loop grows with speed.
        var idle = SceneKit.Obj("Idle sound", cab);
        Put<AudioSource>(idle, s => { s.clip = Clip("Idle", 5); s.loop = true; });
        Put<LoopSoundGame>(idle, l => l.isEngineTrain = true);
        Put<MaxSpeedTrain>(SceneKit.Obj("Speed sound", cab), m => m.clip = new[] { Clip("Speed 1", 5), Clip("Speed 2", 5) });
        EngineHost.MakePrefab(car);
    }

    /// <summary>A cab switch: its key or the mouse on it fires the target's method.</summary>
    static void Switch(Transform cab, string name, KeyType key, EmptyButtonUI.ButtonType type, UnityAction action) => Put<EmptyButtonUI>(SceneKit.Obj(name, cab), b =>
    {
        b.description = name;
        b.buttonKey = key;
        b.buttonType = type;
        UnityEventTools.AddPersistentListener(b.uEvent, action);
    });

    /// <summary>
    /// The HUD: the route bar with its station and signal marks (shown when the ride starts, or by the
    /// tutorial's route step), the speed bar against the throttle, the minimap, the direction arrow,
    /// the station shade, the station cameras' buttons, the NGUI warning popup, the warning windows'
    /// fade, blink, sound and timeout, captions and counters.
    /// </summary>
    static void HudParts()
    {
        var hud = Hud;
        var tutorialLine = Canvas.GetComponentInChildren<Tutorial6_RouteLine>(true);
        var bar = tutorialLine ? tutorialLine.RouteLine : SceneKit.Ui("RouteLine", hud, false);
        if (!tutorialLine)
        {
            var tumbler = Tumblers[0].GetComponentInParent<Tumbler>();
            tumbler.ItemsGamePlay = tumbler.ItemsGamePlay.Append(bar).ToArray();
        }
        var handle = Picture("Handle", SceneKit.Ui("Handle area", bar.transform).transform);
        Put<Slider>(bar, s => s.handleRect = handle.GetComponent<RectTransform>());
        RouteBar = Put<UIRouteLine>(bar, r => { r.stationPointImage = new Sprite { name = "Station" }; r.semaphorPointImage = new Sprite { name = "Signal" }; r.ItemColor = Color.white; });

        var leveler = Game.Handle.GetComponentInChildren<UISpeedLeveler>(true);
        Put<UITrainSpeedSlider>(SceneKit.Ui("SpeedBar", leveler.transform), s =>
        {
            s.controlSlider = leveler.slider;
            s.slider = Put<Slider>(s.gameObject);
            s.texture = Put<Image>(s.gameObject);
            s.green = Color.green;
            s.red = Color.red;
            s.pale = Color.gray;
        });
        MinimapCamera = Put<Camera>(SceneKit.Obj("Minimap camera", Managers));
        MinimapCamera.transform.position = new Vector3(0, 200, StationZ(Stations.Count / 2));
        MinimapCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
        Put<Minimap>(hud.gameObject, m => { m.cam = MinimapCamera; m.position = new Vector2(0.2f, 0.2f); m.size = 0.3f; });
        var arrow = Picture("DirectionArrow", hud);
        arrow.material = new Material((Shader)null);
        Put<MovementArrowDirect>(arrow.gameObject);
        Put<UIFade>(Picture("StationShade", hud).gameObject);

        var stationCamera = Put<StationCamBtn>(hud.gameObject, s => s.Cam = SceneKit.Ui("StationCamera", hud));
        HudButton("NextStationCamera", stationCamera.Cam.transform, stationCamera.ChangeCamBtn);
        HudButton("StationDoors", stationCamera.Cam.transform, Put<CameraButtonGUIButtonAutoAssigner>(stationCamera.Cam).DoorsAction);
        var cameraButton = hud.GetComponent<CameraButton>().Button;
        Put<UIWidget>(cameraButton);
        Put<UICameraButton>(cameraButton);

        Put<WarningManager>(hud.gameObject, w =>
        {
            w.defaultLifeTime = 3;
            w.warningWindow = SceneKit.Ui("Popup", hud, false);
            w.warningLabel = Put<UILabel>(SceneKit.Ui("Text", w.warningWindow.transform));
            w.help = SceneKit.Ui("Help", w.warningWindow.transform);
            w.warning = SceneKit.Ui("Warning", w.warningWindow.transform);
        });
        // A warning window fades in with a sound, its icon blinks, and it goes after 3 s (WarningWindow
        // only fills a window that is not showing).
        foreach (var window in hud.GetComponent<WarningWindow>().WarningWindows)
        {
            Put<UTweenAlpha>(window, t => { t.From = 0; t.To = 1; t.Duration = 0.3f; t.unscaledTime = true; });
            Put<RateChanger>(window, r => { r.Obj = window.transform.Find("Icon").gameObject; r.timeRate = 0.5f; });
            Put<SoundOnEnable>(window, s => s.NameSound = "warning");
            Put<Deactivator>(window, d => d.TimeDisable = 3);
        }
        Put<UICanvasColorer>(hud.GetComponent<UIPassangersCount>().Passangers.gameObject);
        foreach (var caption in new[] { "Passangers", "Tickets" })
            Put<TextLoc>(Label(caption + "Caption", hud).gameObject, t => t.key = caption);
        var stop = Canvas.GetComponent<StationStopTrain_MiniGame>().PopUpStop;
        Put<UTweenScale>(stop, t => { t.From = new Vector2(0.5f, 0.5f); t.To = Vector2.one; t.Duration = 0.3f; t.unscaledTime = true; });
        // The ride opens from black.
        Put<TweenCanvas>(Picture("BlackScreen", Canvas).gameObject, t => { t.start = Color.black; t.final = Color.clear; });
    }

    /// <summary>
    /// On the line: the stop and signal marks of the route bar on the route's points, the station
    /// cameras (each station's two platform cameras, in turn), the stretch in the open between the
    /// first two stations (rain, camera switching) and the cut-scene's view round the train.
    /// </summary>
    static void LineParts()
    {
        for (int i = 0; i < Stations.Count; i++)
        {
            float z = StationZ(i);
            Put<StationStopPoint>(Line.points.Find(p => p.position.z >= z + 90).gameObject, s => s.forward = true);
            var station = Stations[i];
            Put<StationCam>(station.stationCamera, c => c.Cams = new[] { PlatformCamera(station, 1), PlatformCamera(station, 2) });
        }
        for (int i = 0; i <= Stations.Count; i++)
        {
            float z = StationZ(i) - 100;
            Put<SemaphorPoint>(Line.points.Find(p => p.position.z >= z).gameObject, s => s.forward = true);
        }
        var rain = SceneKit.Obj("Rain", null, false);
        foreach (bool open in new[] { true, false })
        {
            var edge = SceneKit.Obj(open ? "Portal out" : "Portal in");
            Box(edge.transform, new Vector3(8, 8, 1), true);
            edge.transform.position = new Vector3(0, 0, StationZ(0) + (open ? 150 : 250));
            Put<CameraSwitcher>(edge, c => { c.setState = open; c.rain = rain; });
        }
        Add<CutSceneAround>("AroundCamera", Tumblers[0].GetComponentInParent<StartCutScene>().transform);
    }

    static GameObject PlatformCamera(Station station, int i)
    {
        var go = SceneKit.Obj("Platform camera " + i, station.stationCamera.transform);
        go.transform.localPosition = new Vector3(4, 4, i * 30);
        Put<Camera>(go);
        Put<CamFixFPS>(go);
        return go;
    }

    /// <summary>
    /// The end of a ride: the stars (by passengers carried, against the line's marks) and the ride's
    /// time are given when the win text shows, and the game menu reaches its Win state, as the fail
    /// window reaches Loss; the end windows hold the ride (no slow motion behind them). The win and
    /// loss sounds, the counters' colours, captions, the pause window's tweens, the free cursor on
    /// the windows, the cab's ambience kept only while driving.
    /// </summary>
    static void EndParts()
    {
        var ui = Canvas.gameObject;
        var managers = Managers.gameObject;
        var menu = managers.GetComponent<NGameMenu>();
        menu.winTimeScale = menu.lossTimeScale = 0;
        var coins = ui.GetComponent<UICoinCounter>();
        var scores = coins.ScoresWindow.transform;
        var time = Put<TimeGame>(managers);
        var stars = Put<StarsLevel>(ui, s => s.Star = Enumerable.Range(1, 3).Select(i => Put<TweenAlpha>(Picture("Star " + i, scores).gameObject, t => { t.from = 0; t.enabled = false; })).ToArray());
        Put<EventOnEnable>(coins.winText, e =>
        {
            e.EventActivate.AddListener(menu.OnWon);
            e.EventActivate.AddListener(() => time.SaveTime(true));
            e.EventActivate.AddListener(() => stars.GetFinalStars(GameController.Instance.passangersTransfered));
        });
        Put<EventOnEnable>(coins.FailWindow, e =>
        {
            e.EventActivate.AddListener(menu.OnLost);
            e.EventActivate.AddListener(() => time.SaveTime(false));
        });
        Put<WinLooseSounds>(managers, w =>
        {
            w.win = Put<AudioSource>(SceneKit.Obj("Win sound", Managers, false), s => s.clip = Clip("Win", 3));
            w.loose = Put<AudioSource>(SceneKit.Obj("Loose sound", Managers, false), s => s.clip = Clip("Loose", 3));
        });
        Put<UICoinsLabelColorer>(coins.passangersCount.gameObject);
        Put<UICoinsLabelColorer>(coins.ticketsCount.gameObject);
        // The end windows show with the ride stopped (time scale 0): their captions localize each frame.
        foreach (var caption in new[] { "Passangers", "Tickets" })
        {
            var label = Label(caption + "Caption", scores);
            label.text = "[" + caption + "]";
            Put<LocalizeUIText>(label.gameObject);
        }
        Put<UTweenPosition>(coins.ChooseCanvas, t => { t.From = new Vector3(0, -200, 0); t.RePosition = UTweenPosition.PositionStyle.anchor; t.Duration = 0.3f; t.unscaledTime = true; });
        Put<UTweenColor>(coins.FailWindow, t => { t.From = Color.clear; t.To = Color.white; t.Duration = 0.3f; t.unscaledTime = true; });

        var pause = Resume.transform.parent.gameObject;
        Put<PauseAnimation>(pause, p => p.tweenAnim = new UITweener[] { Put<TweenScale>(pause, t => { t.from = new Vector3(0.9f, 0.9f, 1); t.duration = 0.2f; t.enabled = false; }) });
        foreach (var window in new[] { pause, coins.ChooseCanvas, coins.ScoresWindow, coins.FailWindow })
            Put<CursorHelper>(window);
        var ambience = SceneKit.Obj("Cab ambience", Managers);
        Put<AudioSource>(ambience, s => { s.clip = Clip("Cab ambience", 10); s.loop = true; });
        Put<AudioCostyl>(managers, a => a.s = ambience);
    }

    /// <summary>The tutorial: the one-lever hints beside the assistant's others.</summary>
    static void TutorialParts()
    {
        var cab = Cabs[0];
        var assist = cab.GetComponent<TutorialUserAssist>();
        var speed = cab.GetComponent<TwoHandleControlls>().speedSlider;
        assist.overSpeedOneHandleTutorial = Put<OverSpeedOneHandleTutorial>(cab.gameObject, h => { h.overSpeedTutorialCanvas = SceneKit.Obj("OverSpeedLeverHint", cab, false); h.speedHudPoint = speed.transform; });
        assist.stopInStationOneHandleTutorial = Put<StopInStationOneHandleTutorial>(cab.gameObject, h => { h.speedTutorialCanvas = SceneKit.Obj("StationLeverHint", cab, false); h.speedHudPoint = speed.transform; h.speedSlider = speed; });
        EngineHost.MakePrefab(Spawn.mainPrefab[0]);
    }
}
