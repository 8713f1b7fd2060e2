// The ride scenes' views and sounds (JOBS.md R12-R16): the standard, panorama and VR camera sets with
// their mode buttons, the VR gaze buttons and end window; on line "game" the generated track and the
// train that runs on it; the achievements' re-sender; the music, the sound settings, the tunnel
// ambience and the train's running sounds. Art is left blank.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class RideScene
{
    /// <summary>The layer the VR gaze ray hits (named as in the project settings).</summary>
    public const int VRLayer = 10;
    /// <summary>The mode buttons: VR, standard and panorama camera sets.</summary>
    public static Button VRButton, StandartButton, PanoramaButton;
    /// <summary>The VR head: its camera looks where the player looks.</summary>
    public static Transform VRHead;

    static partial void Views(string name)
    {
        var views = SceneKit.Obj("Views");
        Put<UnlockerAll>(views, u => u.unlock = false);
        Put<BannerOptimization>(views);
        var settings = Sounds(views.transform);
        CameraSets(views.transform, settings);
        if (name == "game")
            GeneratedTrack();
    }

    /// <summary>
    /// R12: VRTrainItem shows one camera set by the saved mode (VR: the head with its gaze pointer, its
    /// indicators and the gaze buttons, 50 m above the line); the mode buttons switch the set, and in
    /// VR both hide the screen's sound settings. A gaze button acts once looked at for two seconds.
    /// </summary>
    static void CameraSets(Transform views, GameObject settings)
    {
        EngineHost.SetLayerName(VRLayer, "VRLayout");
        var sets = Put<VRTrainItem>(SceneKit.Obj("Cameras", views), v => v.ContainersStandart = new[] { settings });
        sets.StandartCam = SceneKit.Obj("Standart camera", sets.transform);
        Put<Camera>(sets.StandartCam);
        sets.TouchSystemFPS = Put<FPSController>(sets.StandartCam);
        sets.PanoramCam = SceneKit.Obj("Panorama camera", sets.transform, false);
        Put<Camera>(sets.PanoramCam);

        var rig = SceneKit.Obj("VR set", sets.transform, false).transform;
        rig.position = new Vector3(0, 50, 0);
        VRHead = Put<Camera>(SceneKit.Obj("Head", rig)).transform;
        Put<VRRaycaster>(SceneKit.Ui("Gaze", rig), r =>
        {
            r.Center = VRHead.gameObject;
            r.RayLenght = 20;
            r.duration = 2;
            r.Point = Picture("Point", r.transform);
            r.Select = Picture("Select", r.transform);
            r.FillProccess = Picture("Fill", r.transform);
            r.tags = new[] { SceneKit.Ui("Hints", r.transform) };
        });
        var speed = Gaze<VRSpeed>("Gaze speed", rig, -3, 0);
        speed.tutor = Picture("Tutor", speed.transform);
        var doors = Gaze<VRDoors>("Gaze doors", rig, 3, 0);
        doors.TutorIn = Picture("TutorIn", doors.transform);
        doors.TutorOut = Picture("TutorOut", doors.transform);
        doors.OutTrigger = doors.gameObject;
        doors.VRMain = SceneKit.Ui("Tunnel view", rig);
        doors.VRStation = SceneKit.Ui("Station view", rig, false);
        Put<VRIndicators>(rig.gameObject, i =>
        {
            var main = doors.VRMain.transform;
            i.CurrentSpeed = Label("VRSpeed", main);
            i.CurSpeedMark = Label("VRSpeedMark", main);
            i.LimitSpeed = Label("VRLimit", main);
            i.LimitSpeedMark = Label("VRLimitMark", main);
            i.Passangers = Label("VRPassangers", main);
            i.PassangersOut = Label("VRPassangersOut", doors.VRStation.transform);
        });
        var cab = SceneKit.Obj("Gaze cab", rig).transform;
        Gaze<VRHorn>("Gaze horn", cab, 0, 3);
        Gaze<VRLight>("Gaze light", cab, 0, -3);
        // The end window fills itself in as it opens (it is hidden until the end).
        var end = SceneKit.Ui("VR end", rig, false).transform;
        Put<VREndWindow>(end.gameObject, e =>
        {
            e.FillProgress = Picture("VREndProgress", end);
            e.Level = Label("VREndLevel", end);
            e.TimeSession = Label("VREndTime", end);
            e.Coins = Label("VREndCoins", end);
            e.Passangers = Label("VREndPassangers", end);
        });
        doors.EndWindow = end.gameObject;
        Gaze<VRResume>("Gaze continue", end, -1.5f, 1.5f);
        Gaze<VRDepo>("Gaze depot", end, 1.5f, 1.5f);
        sets.VRCam = new[] { rig.gameObject, speed.gameObject, doors.gameObject, cab.gameObject };

        Put<VREventItem>(views.gameObject, e => { e.TriggerSpeed = speed.gameObject; e.TriggerDoors = doors.gameObject; });
        // The helper's stop ramp (its U key) reads its start and end points: the first station's.
        Put<VRTrainHelper>(views.gameObject, h => { h.durationLerp = 2; h.StartPoint = Stations[0].transform; h.EndPoint = Stations[0].stopPositionForward; });
        var modes = Put<VRModes>(views.gameObject, m => m.StandartObjects = new[] { settings });
        var panel = SceneKit.Ui("Modes", Canvas).transform;
        VRButton = ModeButton("VR", panel, sets.SetVR, modes.VRBtn);
        StandartButton = ModeButton("Standart", panel, sets.SetStandart, modes.StandartBtn);
        PanoramaButton = ModeButton("Panorama", panel, sets.SetPanoram, modes.PanoramaBtn);
    }

    /// <summary>A gaze button: a 1 m box on the VR layer, 5 m in front of the head's start.</summary>
    static T Gaze<T>(string name, Transform parent, float x, float y) where T : VRCabine
    {
        var go = SceneKit.Obj(name, parent);
        go.layer = VRLayer;
        go.transform.localPosition = new Vector3(x, y, 5);
        Box(go.transform, new Vector3(1, 1, 0.2f), false);
        return Put<T>(go);
    }

    static Button ModeButton(string name, Transform parent, UnityAction cameras, UnityAction mode)
    {
        var button = Put<Button>(SceneKit.Ui(name, parent));
        button.onClick.AddListener(cameras);
        button.onClick.AddListener(mode);
        return button;
    }

    /// <summary>
    /// R16: the music (MusicPlayer's tracks), the sound settings' sliders, the tunnel ambience that
    /// pauses with the game and, on each head car, its running and knocking sounds.
    /// </summary>
    static GameObject Sounds(Transform views)
    {
        Put<MusicPlayer>(SceneKit.Obj("MusicPlayer", views), m => m.Tracks = new[] { Clip("Ride 1", 60), Clip("Ride 2", 60) });
        var ambience = SceneKit.Obj("Tunnel ambience", views);
        Put<AudioSource>(ambience, s => { s.clip = Clip("Tunnel", 10); s.loop = true; });
        Put<CustomAudioSource>(ambience, a => a.AutoPlay = true);
        var settings = Put<SoundSettings>(SceneKit.Ui("Sound settings", Canvas), s =>
        {
            s.soundSlider = Put<Slider>(SceneKit.Ui("Sound", s.transform));
            s.musicSlider = Put<Slider>(SceneKit.Ui("Music", s.transform));
        });
        var run = new[] { Clip("Run 1", 5), Clip("Run 2", 5), Clip("Run 3", 5), Clip("Run 4", 5) };
        var knock = new[] { Clip("Knock 1", 5), Clip("Knock 2", 5), Clip("Knock 3", 5), Clip("Knock 4", 5), Clip("Knock 5", 5) };
        foreach (var train in Spawn.mainPrefab)
        {
            Put<TrainSound>(train.gameObject, t => t.clip = run);
            Put<KnockTrainSound>(train.gameObject, k => k.clip = knock);
        }
        return settings.gameObject;
    }

    /// <summary>
    /// R13: beside the line (x = -100) WayController lays 40 m blocks from its pools (straights, a
    /// turn after every two, a station after four) ahead of a train that TrainEngine steers toward
    /// RouteController's target at the throttle the player drives with (the HUD's speed slider); a
    /// block the train has left goes back to its pool and one more is laid.
    /// </summary>
    static void GeneratedTrack()
    {
        var track = SceneKit.Obj("Generated track").transform;
        track.position = new Vector3(-100, 0, 0);
        var start = Place(Put<itemWay>(SceneKit.Obj("Start point", track)).transform, 0, 10);
        var route = Put<RouteController>(SceneKit.Obj("Track route", track), r =>
        {
            r.target = Place(SceneKit.Obj("Track target", track).transform, 0, 8);
            r.currentPoint = start;
            r.CurrentPoints.Add(start);
        });
        var train = SceneKit.Obj("Track train", track);
        Put<Rigidbody>(train);
        route.PivotTrain = Place(SceneKit.Obj("Nose", train.transform).transform, 0, 1);
        Put<TrainEngine>(train, e =>
        {
            e.follower = route;
            e.speedUI = Game.Handle.GetComponent<UISpeedLeveler>().slider;
            e.acceleration = 0.5f;
            e.fixY = true;
        });
        var way = Put<WayController>(SceneKit.Obj("Way", track), w =>
        {
            w.LastBlock = Place(SceneKit.Obj("Last start block", track).transform, 0, 10);
            w.EndBuild = SceneKit.Obj("End build", track).transform;
            w.LenghtTunnel = 4;
            w.StartBlocks = 4;
            w.LenghtStations = 2;
            w.LenghtLinear = 2;
        });
        var pool = SceneKit.Obj("Pool", track).transform;
        pool.localPosition = new Vector3(0, 0, -1000);
        for (int i = 0; i < 8; i++)
            way.frontTunnel.Add(Block(pool, TileBlock.TypeBlock.Linear, 0, train.transform));
        for (int i = 0; i < 2; i++)
        {
            way.turnTunnel.Add(Block(pool, TileBlock.TypeBlock.Turn, 10, train.transform));
            way.StationBlock.Add(Block(pool, TileBlock.TypeBlock.Station, 0, train.transform));
        }
    }

    /// <summary>A 40 m block: its model, its start and end (turned by the given angle) and two way points.</summary>
    static TileBlock Block(Transform pool, TileBlock.TypeBlock type, float turn, Transform train)
    {
        var block = Put<TileBlock>(SceneKit.Obj(type + " block", pool), b => { b.ItemType = type; b.player = train; });
        block.Model = SceneKit.Obj("Model", block.transform);
        block.StartPos = SceneKit.Obj("Start", block.transform).transform;
        block.EndPos = Place(SceneKit.Obj("End", block.transform).transform, 0, 40);
        block.EndPos.localRotation = Quaternion.Euler(0, turn, 0);
        foreach (int z in new[] { 20, 40 })
            block.WayPoints.Add(Put<itemWay>(Place(SceneKit.Obj("Point", block.transform).transform, 0, z).gameObject, p => { p.Last = z == 40; p.tb = block; }).transform);
        return block;
    }
}
