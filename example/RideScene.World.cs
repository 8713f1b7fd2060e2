// The world of the ride scenes, beside the core part's line: on the trains their projectors, rocking
// bodies, seats, riders' figures, reversed models and the 81-740's astronaut; on the platforms the
// stop markers, door marks, props and walking bots; at the first station the waiting passengers'
// benches and the party, at the last the scare and a worker; in the tunnels the light zones, a steam
// vent and one-shot markers; on the last leg (not in the tutorial) the oncoming-train event with its
// signal; on line "game" the carriages of the generated track. Art is left blank.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

public static partial class RideScene
{
    /// <summary>The world's parts, hung on the objects the other parts make.</summary>
    static partial void World(string name);

    static partial void World(string name)
    {
        Trains();
        var bot = Walker("Bot");
        Put<PassangerAutoControl>(bot, c => { c.animControl = bot.GetComponent<Animator>(); c.worker = bot.GetComponent<NavMeshAgent>(); });
        Put<Renderer>(bot);
        Put<RandomMaterialChooser>(bot, r => r.mats = new[] { new Material(new Shader()), new Material(new Shader()) });
        EngineHost.MakePrefab(bot);
        foreach (var station in Stations)
            Platform(station, bot);
        Benches(Stations[0]);
        Party(Stations[0]);
        Scare(Stations[Stations.Count - 1]);
        Tunnels();
        if (!(Spawn is TutorialTrainSpawner))
            OncomingTrain();
        if (name == "game")
            TrackCarriages();
    }

    /// <summary>
    /// On each head car its projectors (off in stations, TrainLights); on each car its rocking body,
    /// two seats that riders may take (canSit), its door for the platforms' marks; on each other car
    /// nine riders' figures and a model that turns round when the car is coupled reversed (the
    /// 81-740's last car); in the 81-740's cab the astronaut driver, shown with paint 3.
    /// </summary>
    static void Trains()
    {
        Passanger.canSit = true;
        for (int i = 0; i < TrainNames.Length; i++)
        {
            Train head = Spawn.mainPrefab[i], car = Spawn.vagonPrefab[i];
            Put<TrainLights>(head.gameObject, l => l.Projectors = new[] { SceneKit.Obj("Projector", head.transform) });
            foreach (var train in new[] { head, car })
            {
                Put<QuakeTrainItem>(train.gameObject, q => q.tR = Put<TweenRotation>(SceneKit.Obj("Body", train.transform)));
                foreach (float x in new[] { -0.9f, 0.9f })
                    Put<SitPoint>(Box(Place(SceneKit.Obj("Seat", train.transform).transform, x, -5), new Vector3(0.8f, 2, 4), true).gameObject);
                train.doorsPosition.Add(train.rightDoors[0].transform);
            }
            Put<PeopleInTrain>(car.gameObject, p =>
            {
                for (int f = 0; f < p.peopleInTrain.Length; f++)
                    p.peopleInTrain[f] = Place(SceneKit.Obj("Rider", car.transform).transform, 0, -2 - 2 * f).gameObject;
            });
            var model = SceneKit.Obj("Model", car.transform).transform;
            foreach (var doors in car.leftDoors.Concat(car.rightDoors))
                doors.transform.SetParent(model, false);
            Put<ReverseVagon>(car.gameObject, r => { r.Model = model.gameObject; r.NeedTranslate = true; r.Koef = 20; });
            if (TrainNames[i] == "81-740")
            {
                head.UnlockReverse = true;
                Put<AstronautGame>(Cabs[i].gameObject, a => { a.Astro = SceneKit.Obj("Astronaut", Cabs[i]); a.Machinist = SceneKit.Obj("Machinist", Cabs[i]); });
            }
            EngineHost.MakePrefab(head);
            EngineHost.MakePrefab(car);
        }
    }

    /// <summary>
    /// A platform: its stop marker pulses, marks on its edge show where the train's doors stand
    /// (from 80 m on, back along the train), a few props are put out at random, and walking bots
    /// come with the station's passengers (the same trigger, by the same PassDensity) and go once
    /// the train has left. Leaving the station re-arms its entry (CircleLineControl).
    /// </summary>
    static void Platform(Station station, GameObject bot)
    {
        Put<StationStopPointVizualizer>(station.stopPositionForward.gameObject, v =>
        {
            v.mat = new Material(new Shader());
            v.speed = 1;
            v.curve = new AnimationCurve(new Keyframe(0, 0.2f), new Keyframe(0.5f, 1), new Keyframe(1, 0.2f));
        });
        var marks = Place(SceneKit.Obj("DoorMarks", station.transform).transform, 3, 80);
        marks.localRotation = Quaternion.Euler(0, 90, 0);
        Put<StationDoorsLineSpawner>(marks.gameObject, s => s.linePrefab = EngineHost.MakePrefab(SceneKit.Obj("DoorMark")));
        Put<RandomActivator>(SceneKit.Obj("Props", station.transform), r =>
            r.Items = new[] { "Bench", "Poster", "Bin" }.Select((prop, i) => Place(SceneKit.Obj(prop, r.transform, false).transform, 5.5f, 15 + 30 * i).gameObject).ToArray());

        var walk = Put<PassengersAuto>(SceneKit.Obj("Walkers", station.transform), p =>
        {
            p.botPrefabs = new[] { bot };
            p.wayPoints = new[] { 10, 50, 90 }.Select(z => Place(SceneKit.Obj("Way", p.transform).transform, 5, z)).ToArray();
        });
        var triggers = Spawn.spawner.triggers;
        TTrigger Entry(bool enter) => triggers.Find(t => t.GetComponent<StationEnter>() is StationEnter e && e.station == station && e.enter == enter);
        triggers.Find(t => t.onTriggerEnter[0].target == station).onTriggerEnter.Add(new EventDelegate(walk, "GeneratePeoples"));
        Entry(false).onTriggerEnter.Add(new EventDelegate(walk, "DestroyPeoples"));
        Put<CircleLineControl>(Entry(false).gameObject, c => { c.se = c.GetComponent<StationEnter>(); c.trigger = Entry(true); });
    }

    /// <summary>A figure that walks: animator and agent.</summary>
    static GameObject Walker(string name, Transform parent = null)
    {
        var go = SceneKit.Obj(name, parent);
        Put<Animator>(go);
        Put<NavMeshAgent>(go, a => a.speed = 1);
        return go;
    }

    /// <summary>Two benches of three seats on the platform; three waiting passengers walk to the free ones (ManagerWay).</summary>
    static void Benches(Station station)
    {
        var way = Put<ManagerWay>(SceneKit.Obj("Benches", station.transform), w => w.GoToTrain = true);
        foreach (float z in new[] { 30, 60 })
        {
            var section = Put<SectionTrain>(Place(SceneKit.Obj("Bench", way.transform).transform, 6, z).gameObject);
            section.pointOut = Place(SceneKit.Obj("Out", section.transform).transform, -2, 0);
            section.pointIn = Place(SceneKit.Obj("In", section.transform).transform, -1, 0);
            section.itemP = new[] { -1, 0, 1 }.Select(s => Put<ItemSection>(Place(SceneKit.Obj("Place", section.transform).transform, 0, s).gameObject)).ToArray();
            way.SectionWay.Add(section);
        }
        foreach (float z in new[] { 26, 28, 32 })
        {
            var waiting = Walker("Waiting", station.transform);
            Place(waiting.transform, 4, z);
            Put<PassangerAI>(waiting, p => { p.animControl = waiting.GetComponent<Animator>(); p.Passanger = waiting.GetComponent<NavMeshAgent>(); p.distanceStop = 0.3f; });
        }
    }

    /// <summary>
    /// The party on the platform: shown with the station's ambience (while the train is in), it
    /// sets the dancers dancing and its lights blinking; the dancers' agents work only while the
    /// doors are open.
    /// </summary>
    static void Party(Station station)
    {
        var party = SceneKit.Obj("Party", station.ambience.transform);
        Put<PartyMaker>(party);
        Put<IntervalActivator>(party, a => { a.Objects = new[] { SceneKit.Obj("PartyLight", party.transform), SceneKit.Obj("PartyLight", party.transform) }; a.TimeBetween = 0.5f; });
        foreach (float z in new[] { 40, 43, 46 })
        {
            var dancer = Walker("Dancer", station.transform);
            Place(dancer.transform, 5, z);
            Put<PartySubscriber>(dancer);
            Put<DancePassanger>(dancer);
        }
    }

    /// <summary>
    /// The scare: shown with the station's ambience, a ghost may appear for 3 s with a scream
    /// (SpookyManager allows it), its rim glowing; a worker walks at the platform's far end.
    /// </summary>
    static void Scare(Station station)
    {
        Put<SpookyManager>(Managers.gameObject);
        var sounds = Managers.GetComponent<SoundPlayer>();
        sounds.Sounds = sounds.Sounds.Concat(new[] { Clip("string", 2), Clip("scream_female", 2), Clip("scream_male", 2) }).ToArray();
        var ghost = SceneKit.Obj("Ghost", station.ambience.transform);
        var apparition = Place(SceneKit.Obj("Apparition", ghost.transform, false).transform, 5, 50).gameObject;
        Put<RimPingPong>(apparition, r => r.rend = Put<Renderer>(apparition, m => m.sharedMaterial = new Material(new Shader())));
        Put<SpookyItem>(ghost, s => { s.ChanceBeAlive = 50; s.TimeSee = 3; s.MindFuck = apparition; });

        var worker = Walker("Worker", station.transform);
        Place(worker.transform, 6, 95);
        Put<WorkerController>(worker, w =>
        {
            w.animControl = worker.GetComponent<Animator>();
            w.worker = worker.GetComponent<NavMeshAgent>();
            w.points = new[] { 92, 98, 104 }.Select(z => Place(SceneKit.Obj("WorkPoint", station.transform).transform, 6, z)).ToArray();
        });
    }

    /// <summary>
    /// A light zone in each tunnel between stations (logs as the head car goes in and out, then is
    /// gone); a steam vent after the first station; a one-shot marker before it (EventSound), and one
    /// at the depot (LightsTrain).
    /// </summary>
    static void Tunnels()
    {
        for (int i = 0; i + 1 < Stations.Count; i++)
        {
            var zone = Put<LightZone>(Box(SceneKit.Obj("LightZone").transform, new Vector3(8, 8, 40), true).gameObject);
            zone.transform.position = new Vector3(0, 0, StationZ(i) + 200);
        }
        Put<ParticleLoop>(Place(SceneKit.Obj("Steam").transform, -3, StationZ(0) + 250).gameObject, p =>
        {
            p.items = new[] { Put<ParticleSystem>(SceneKit.Obj("Puff", p.transform)), Put<ParticleSystem>(SceneKit.Obj("Puff", p.transform)) };
            p.timeRate = 2;
            p.show = true;
        });
        var sound = Put<EventSound>(Box(SceneKit.Obj("EventSound").transform, new Vector3(8, 8, 1), true).gameObject);
        sound.transform.position = new Vector3(0, 0, 100);
        var depot = Put<LightsTrain>(Box(SceneKit.Obj("DepoLights").transform, new Vector3(8, 8, 1), true).gameObject, l => l.Depo = true);
        depot.transform.position = Game.depoPoint.First().position;
    }

    /// <summary>
    /// The oncoming-train event on the last leg: 130 m past the previous platform a trigger (while
    /// the ride's spawner is the active one) starts it: the signal 150 m before the last platform
    /// turns red and blinks, the minimap shows, and a bot train runs toward the player on the next
    /// track (x = -8); once it passes its trigger beside the previous station the path is clear
    /// (green, minimap hidden), and the player passing 50 m before the platform puts the signal out.
    /// </summary>
    static void OncomingTrain()
    {
        float from = StationZ(Stations.Count - 2), to = StationZ(Stations.Count - 1);
        var route = Add<Route>("Oncoming route");
        route.points = new List<Transform>();
        for (float z = to + 100; z >= to - 300; z -= 20)
            route.points.Add(Place(SceneKit.Obj("Point", route.transform).transform, -8, z));

        var signal = Add<Semaphore>("Oncoming signal");
        signal.transform.position = new Vector3(2, 0, to - 150);
        var stop = SceneKit.Obj("SignalStop", signal.transform);
        Put<RateChanger>(stop, r => { r.Obj = SceneKit.Obj("StopLamp", stop.transform); r.timeRate = 0.5f; });
        signal.Go = new[] { SceneKit.Obj("SignalGo", signal.transform) };
        signal.Stop = new[] { stop };

        var enemy = SceneKit.Obj("Oncoming train");
        Put<Rigidbody>(enemy);
        Box(enemy.transform, new Vector3(3, 3, 19), false).center = new Vector3(0, 1.5f, -10);
        var follower = Put<RouteFollower>(enemy, f => f.target = Place(SceneKit.Obj("Target", enemy.transform).transform, 0, 1));
        Put<Train>(enemy, t => t.NameTrain = "Oncoming");
        Put<TrainController>(enemy, c => { c.follower = follower; c.maxSpeed = 80; });
        Put<BotTrain>(enemy, b => { b.Speed = 20; b.AngularSpeed = 2; b.LerpRotation = true; b.follower = follower; });
        EngineHost.MakePrefab(enemy);

        var minimap = Object.FindObjectOfType<Minimap>();
        var oncoming = Add<EventTrain>("Oncoming", null, e =>
        {
            e.settings.route = route;
            e.settings.currentPoint = route.points[1];
            e.settings.forward = true;
            e.prefab = enemy;
            e.speed = 20;
            e.trainSpawner = route.points[0];
            // The minimap's camera (the HUD part's, when it holds one).
            e.minimap = minimap ? minimap.cam.gameObject : SceneKit.Obj("Minimap camera", null, false);
        });
        oncoming.trainSpawner.rotation = Quaternion.Euler(0, 180, 0);
        oncoming.enemyTrainTrigger = Trigger(SceneKit.Obj("Oncoming passed"), to - 250, oncoming, "PathCleared");
        oncoming.enemyTrainTrigger.isCriteriaPlayer = false;
        oncoming.enemyTrainTrigger.transform.position = new Vector3(-8, 0, to - 250);
        oncoming.triggers = new[] { oncoming.enemyTrainTrigger, Trigger("Oncoming end", to - 50, oncoming, "Deactivate") };

        var start = Put<TTrigger3st>(Box(SceneKit.Obj("Oncoming start").transform, new Vector3(8, 8, 1), true).gameObject, t =>
        {
            t.isCriteriaPlayer = true;
            t.criteria = Spawn.spawner;
            t.onTriggerEnter.Add(new EventDelegate(oncoming, "Activate"));
        });
        start.transform.position = new Vector3(0, 0, from + 130);
        Spawn.spawner.active = true;
        Spawn.spawner.triggers.Add(start);
    }

    /// <summary>
    /// Line "game": two carriages behind the generated track's train, each following the one ahead
    /// at the speed the train's throttle sets (SpeedController); the sky's day and night.
    /// </summary>
    static void TrackCarriages()
    {
        var engine = Object.FindObjectOfType<TrainEngine>();
        var track = engine.transform.parent;
        Put<SpeedController>(SceneKit.Obj("Track speed", track), s => { s.SliderSpeed = engine.speedUI; s.MaxSpeed = 80 / 3.6f; s.ForwardDirection = true; });
        VagonController ahead = null;
        for (int i = 1; i <= 2; i++)
        {
            var car = SceneKit.Obj("Track car", track);
            car.transform.position = engine.transform.position - new Vector3(0, 0, 20 * i);
            Put<Rigidbody>(car);
            var vagon = Put<VagonController>(car, v => v.ForwardVagon = ahead ? ahead.transform : engine.transform);
            if (ahead)
                ahead.BackVagon = car.transform;
            ahead = vagon;
        }
        Put<SkyBoxSetter>(track.gameObject, s => { s.day = new Material(new Shader()); s.night = new Material(new Shader()); });
    }
}
