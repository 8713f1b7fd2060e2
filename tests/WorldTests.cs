/*
 * Each test starts a ride through RideTests.Ride, advances the engine until a condition holds,
 * then checks scene state and that no exceptions were logged. Head is the player's train and Z its
 * current position along the line. Run fails the test if its condition isn't met within the time
 * limit. xUnit makes a new instance for every test and disposes it afterwards, so Player.Quit runs
 * after each one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>The ride's world (issue 17): the line, the platforms, the oncoming train, the cars and the generated track's carriages.</summary>
public class WorldTests : IDisposable
{
    public void Dispose() => Player.Quit();

    static Train Head => Train.player;
    /// <summary>
    /// Head is a property, so every read of Z takes the train's position at that moment, which lets
    /// Run lambdas watch it change.
    /// </summary>
    static float Z => Head.transform.position.z;

    static void Ride(string train = "81-714.1", string line = "game1", Action earlier = null) => RideTests.Ride(train, line, earlier);

    static void Run(Func<bool> until, float seconds = 120) => Assert.True(EngineHost.RunUntil(until, seconds));

    /// <summary>
    /// Lets 1.5 seconds of engine time pass before tapping U; the tests call it after Ride and
    /// their own setup.
    /// </summary>
    static void Autopilot()
    {
        EngineHost.Run(1.5f);
        EngineHost.Tap(KeyCode.U);
    }

    [Fact]
    public void AlongTheLineTheProjectorsGoOutInStationsAndTheOneShotPartsGoOnce()
    {
        Ride();
        var projector = Head.GetComponent<TrainLights>().Projectors[0];
        // Taken before the ride moves on so its activated flag can be checked once the train is
        // past the station.
        var entry = RideScene.Spawn.spawner.triggers.First(t => t.name == "Enter");
        Autopilot();
        Run(() => DoorsController.Instance.isOpenDoors());
        Assert.False(projector.activeSelf);
        // At the first stop no EventSound exists yet.
        Assert.Empty(EngineHost.FindAll<EventSound>());
        Run(() => Z > RideScene.StationZ(0) + 250);
        Assert.True(projector.activeSelf);
        Assert.True(entry.activated);
        // Only the "on!" and "off!" log lines are kept; the first must be "on!" and the last
        // "off!".
        var lights = EngineHost.Logs.Where(l => l == "on!" || l == "off!").ToList();
        Assert.Equal("on!", lights.First());
        Assert.Equal("off!", lights.Last());
        // Once the train is 250 past station 0, any light zone left must lie at or beyond station
        // 1.
        Assert.DoesNotContain(EngineHost.FindAll<LightZone>(), zone => zone.transform.position.z < RideScene.StationZ(1));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AtAPlatformBotsWalkByDensityTillTheTrainLeavesAndMarksShowItsDoors()
    {
        // The earlier callback sets the density before the ride is built.
        Ride(earlier: () => PlayerPrefsHelper.SetInt("PassDensity", 1));
        var station = RideScene.Stations[0];
        var walkers = station.GetComponentInChildren<PassengersAuto>();
        var dancers = station.GetComponentsInChildren<NavMeshAgent>().Where(a => a.GetComponent<DancePassanger>()).ToList();
        // Seeded after Ride and before the autopilot, so the walker count and destinations checked
        // below repeat from run to run.
        UnityEngine.Random.InitState(1);
        Autopilot();
        // The door marks' local x values are rounded before comparing, so 19.98 would count as 20.
        Assert.Equal(new[] { 20f, 40f, 60f }, station.GetComponentInChildren<StationDoorsLineSpawner>().transform.Cast<Transform>().Select(m => Mathf.Round(m.localPosition.x)));
        Run(() => DoorsController.Instance.isOpenDoors());
        Assert.InRange(walkers.peepsFreeWalk.Count, 5, 14);
        // Each way point may be the next one, the last too.
        Assert.Contains(walkers.peepsFreeWalk, w => w.GetComponent<NavMeshAgent>().destination == walkers.wayPoints[2].position);
        Assert.All(dancers, a => Assert.True(a.enabled));
        Run(() => !DoorsController.Instance.isOpenDoors());
        Assert.All(dancers, a => Assert.False(a.enabled));
        // After the train is 110 past the station, one more frame runs before the walkers are
        // checked, because Unity removes destroyed objects only at the end of a frame.
        Run(() => Z > RideScene.StationZ(0) + 110);
        EngineHost.Frame();
        Assert.Empty(walkers.GetComponentsInChildren<PassangerAutoControl>());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void WaitingPassangersEachTakeASeatOfTheirOwn()
    {
        Ride();
        EngineHost.Run(30);
        var seats = RideScene.Stations[0].GetComponentsInChildren<ItemSection>().Where(s => s.BusySeat).ToList();
        var waiting = RideScene.Stations[0].GetComponentsInChildren<PassangerAI>();
        Assert.Equal(3, seats.Count);
        // Single throws unless each waiting passenger is within its distanceStop of exactly one
        // busy seat. Three distinct results then mean no two passengers share a seat.
        var taken = waiting.Select(p => seats.Single(s => Vector3.Distance(s.transform.position, p.transform.position) <= p.distanceStop));
        Assert.Equal(3, taken.Distinct().Count());
    }

    [Fact]
    public void TheOncomingTrainHoldsTheSignalAtRedUntilItHasPassed()
    {
        Ride();
        Play.Levers(1, 0);
        // Full lever until speed passes 9.5, then 0.3 to hold the approach.
        Run(() => Head.trainController.speed > 9.5f);
        Play.Levers(0.3f, 0);
        var oncoming = UnityEngine.Object.FindObjectOfType<EventTrain>();
        var signal = Semaphore.Instance;
        Run(() => oncoming.minimap.activeSelf, 200);
        Assert.True(signal.Stop[0].activeSelf);
        Assert.False(signal.Go[0].activeSelf);
        Play.Levers(0, 1);
        var bot = EngineHost.FindAll<BotTrain>(false).Single().GetComponent<Train>();
        // !bot relies on Unity's null check, which turns true once the bot's Train has been
        // destroyed.
        Run(() => !bot, 30);
        Assert.True(signal.Go[0].activeSelf);
        Assert.False(signal.Stop[0].activeSelf);
        Assert.False(oncoming.minimap.activeSelf);
        Assert.Same(Head.trainController, TrainController.Instance);
        // The player's train has stopped short of the signal.
        Assert.True(Z < signal.transform.position.z);
        Play.Levers(0.3f, 0);
        Run(() => !signal.Go[0].activeSelf, 60);
        // The signal's Go light goes off again before the train is 50 short of station 2.
        Assert.True(Z > RideScene.StationZ(2) - 50);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void The81_740sLastCarIsCoupledTurnedRoundWithItsDoorsOnThePlatformSide()
    {
        Ride("81-740", earlier: () => Stats.SetColorTrain("81-740", 3));
        var last = GameController.Instance.trains.Last();
        Assert.True(last.GetComponent<ReverseVagon>().Reversed);
        Assert.All(last.rightDoors, d => Assert.True(d.transform.position.x > 0));
        // With the car reversed, its first right door sits 10 behind the car's origin in z.
        Assert.Equal(last.transform.position.z - 10, last.rightDoors[0].transform.position.z, 0.01f);
        Assert.False(GameController.Instance.trains[1].GetComponent<ReverseVagon>().Reversed);
        Assert.True(Head.transform.Find("Cab/Astronaut").gameObject.activeSelf);
        Assert.False(Head.transform.Find("Cab/Machinist").gameObject.activeSelf);
    }

    [Fact]
    public void TheGeneratedTracksCarriagesFollowTheTrainAtItsThrottle()
    {
        Ride(line: "game");
        var engine = UnityEngine.Object.FindObjectOfType<TrainEngine>();
        // Sorted by z descending, so cars[0] is the car nearest the engine.
        var cars = UnityEngine.Object.FindObjectsOfType<VagonController>().OrderByDescending(c => c.transform.position.z).ToArray();
        foreach (var line in new[] { "hold A", "wait 1", "release A", "hold W", "wait 0.3", "release W", "wait 20" }) Play.Command(line);
        Assert.All(cars, c => Assert.Equal(SpeedController.Instance.speed, c.speed, 0.01f));
        Assert.True(cars[0].speed > 1);
        Assert.True(engine.transform.position.z > cars[0].transform.position.z && cars[0].transform.position.z > cars[1].transform.position.z);
        foreach (var line in new[] { "hold S", "wait 1", "release S", "hold D", "wait 1", "release D" }) Play.Command(line);
        // Waits up to 30 seconds for every car's speed to reach exactly zero.
        Run(() => cars.All(c => c.speed == 0), 30);
        Assert.Empty(EngineHost.Exceptions);
    }
}
