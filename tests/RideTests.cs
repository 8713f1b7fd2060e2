/*
 * Drives ride scenes through the engine host. Ride starts a fresh player profile, picks the train,
 * marks the daily missions done, runs an optional setup, loads the line and skips the cut-scene.
 * Each test then steers with levers, keys or UI buttons and runs simulated time until a condition
 * holds. Head, Z and Speed read the current lead train on every call, and Stop and StopAt place
 * and halt the train relative to a station. Dispose quits the player after each test, and Ride
 * also quits any player still running, so a test never starts on a leftover scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs R1-R6: a ride (on line 1, "game1", unless named), loaded as the menu loads it; each test quits its player.</summary>
public class RideTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, so this quit runs
    /// after every test, including one whose assertion failed.
    /// </summary>
    public void Dispose() => Player.Quit();

    /// <summary>
    /// This is read from Train.player on every call, so after a reload it refers to the newly
    /// spawned lead train rather than a destroyed one.
    /// </summary>
    static Train Head => Train.player;
    static float Z => Head.transform.position.z;
    static float Speed => Head.trainController.speed;
    /// <summary>
    /// The stop point lies 90 past the station's z. For a station at z 500 it is 590, and the tests
    /// stand a few metres short of it.
    /// </summary>
    static float Stop(int station) => RideScene.StationZ(station) + 90;

    /// <summary>Starts a fresh player, chooses the train (and sets what an earlier ride left) and loads the line.</summary>
    internal static void Ride(string train, string line = "game1", Action earlier = null)
    {
        // A player left running by another test still holds the game's event listeners: quit it first.
        if (EngineHost.FindAll<GameObject>().Any())
            Player.Quit();
        // The order matters. The profile is made first, then the train and the mission flags are
        // written. Earlier runs last, so what it sets (damage, units) overrides the fresh values
        // before the line reads them on load.
        Play.Fresh();
        Stats.SetGameTrain(train);
        // Without this, a mission reached during the ride could add silver and spoil the exact
        // silver checks below.
        MissionsDone();
        earlier?.Invoke();
        CustomLevelLoader.LoadLevel(line);
        // Head is false while no train exists or it has been destroyed. The scene-name check waits
        // for the train of this line, not one from a scene still unloading. The wait gives up
        // after 5 s.
        Assert.True(EngineHost.RunUntil(() => Head && Head.gameObject.scene.name == line, 5));
        // The opening cut-scene holds the train until it is skipped.
        RideScene.Skip.onClick.Invoke();
    }

    /// <summary>Today's daily missions are done, so they pay no silver in these rides.</summary>
    internal static void MissionsDone()
    {
        // Ids 0 to 6 cover seven missions, the same count the missions list in the menu test
        // shows.
        for (int id = 0; id < 7; id++) PlayerPrefsHelper.SetBool("Mission" + id + "Done", true);
        // Stamping today's date makes the done flags count for today, so a start on the same day
        // keeps them. The daily-reset test checks this with daysAgo 0.
        PlayerPrefsHelper.SetString("MissionsDay", System.DateTime.Now.ToString("yyyy-MM-dd"));
    }

    /// <summary>
    /// Unlike a bare RunUntil, an unmet condition fails the test. The default limit is 120 s.
    /// </summary>
    static void Run(Func<bool> until, float seconds = 120) => Assert.True(EngineHost.RunUntil(until, seconds));

    /// <summary>Drives at about 35 km/h (under the first limit) and brakes to stand with the cab at z.</summary>
    internal static void StopAt(float z)
    {
        // Full power until speed passes 9.5 m/s, which is 34.2 km/h.
        Play.Levers(1, 0);
        Run(() => Speed > 9.5f);
        Play.Levers(0.3f, 0);
        // Braking starts once the cab plus two seconds of travel at the current speed reaches z.
        // At 9.6 m/s that is 19.2 m before z.
        Run(() => Z + 2 * Speed >= z);
        Play.Levers(0, 1);
        // The wait needs the controller to reach exactly 0, not merely a small speed.
        Run(() => Speed == 0);
    }

    /// <summary>
    /// Each case names a train, its line and the number of cars behind the lead train.
    /// </summary>
    [Theory]
    [InlineData("F76", "game3", 3)]
    [InlineData("81-740", "game", 2)]
    public void TheChosenTrainIsSpawnedWithItsCarsOnTheRoute(string train, string line, int cars)
    {
        Ride(train, line);
        var trains = GameController.Instance.trains;
        Assert.Equal(train, Head.NameTrain);
        Assert.Same(Head, trains[0]);
        // The lead train plus its cars: F76 with 3 cars gives 4 entries.
        Assert.Equal(cars + 1, trains.Length);
        // Index i counts from 0 over the cars after the head. Car i stands at -20(i+1): -20, -40,
        // -60 for three cars.
        Assert.All(trains.Skip(1), (car, i) => Assert.Equal(-20 * (i + 1), car.transform.position.z, 0.01f));
        Assert.All(trains, t => Assert.Same(RideScene.Line, t.trainController.follower.currentRoute));
        Assert.Equal(cars + 1, DoorsController.Instance.rightDoors.Count);
        // The host collects exceptions raised while it runs frames; none may occur during
        // spawning.
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void BoundKeysDriveAndBrakeAlongTheRoute()
    {
        Ride("81-714.1");
        EngineHost.KeyDown(KeyCode.A);
        EngineHost.KeyDown(KeyCode.W);
        EngineHost.Run(10);
        // After 10 s with A and W held, speed must be between 8 and 9 m/s.
        Assert.InRange(Speed, 8, 9);
        // The metric readout rounds speed × 3.6. For example, 8.5 m/s gives 30.6, shown as "31".
        Assert.Equal(Mathf.RoundToInt(Speed * 3.6f).ToString(), UISpeedometer.Instance.Speed.text);
        Assert.True(Z > 40);
        // The route keeps the train on x 0 for this stretch.
        Assert.Equal(0, Head.transform.position.x, 0.01f);
        // Each driving key is released and its counterpart pressed. The train must then come to a
        // stand within 15 s.
        EngineHost.KeyUp(KeyCode.W);
        EngineHost.KeyDown(KeyCode.S);
        EngineHost.KeyUp(KeyCode.A);
        EngineHost.KeyDown(KeyCode.D);
        Run(() => Speed == 0, 15);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DamageLowersTheTopSpeedAndTheSpeedometerShowsMph()
    {
        // The setup runs after the fresh profile and before the load, so the damage of 20 and the
        // non-metric units are in force when the train spawns.
        Ride("81-714.1", earlier: () => { Stats.SetDamageTrain("81-714.1", 20); Stats.SetMetric(false); });
        Play.Levers(1, 0);
        EngineHost.Run(20);
        // With damage 20 the top speed is 60 km/h, which is 16.67 m/s.
        Assert.Equal(60 / 3.6f, Head.trainController.maxSpeed, 0.01f);
        Assert.InRange(Speed, 10, 11);
        // This readout divides the km/h value by 1.65 before rounding. For example, 10.5 m/s gives
        // 37.8, then 22.9, shown as "23".
        Assert.Equal(Mathf.RoundToInt(Speed * 3.6f / 1.65f).ToString(), UISpeedometer.Instance.Speed.text);
    }

    [Fact]
    public void TheOneHandleLeverMovesByNotches()
    {
        Ride("81-722");
        // Each tap of W moves the single handle one notch, so two taps reach X2.
        EngineHost.Tap(KeyCode.W);
        EngineHost.Tap(KeyCode.W);
        EngineHost.Run(10);
        Assert.Equal(TrainController.StateSpeed.X2, Head.trainController.SpeedState);
        Assert.InRange(Speed, 8, 9);
        // The test expects four taps of S, starting from X2, to leave the handle on T2.
        for (int i = 0; i < 4; i++)
            EngineHost.Tap(KeyCode.S);
        // Half a second lets the controller take up the new notch before its state is read.
        EngineHost.Run(0.5f);
        Assert.Equal(TrainController.StateSpeed.T2, Head.trainController.SpeedState);
        Run(() => Speed == 0, 15);
    }

    [Fact]
    public void OverSpeedingGivesTicketsAndWarningsAndTheLastTicketOpensTheFailWindow()
    {
        Ride("81-714.1");
        Play.Levers(1, 0);
        // Full power is held until the first ticket, with a 30 s limit.
        Run(() => GameController.Instance.tickets == 1, 30);
        // When the first ticket comes, speed is above 40 km/h, which is 11.1 m/s.
        Assert.True(Speed > 40 / 3.6f);
        Assert.Equal("1/5", UITickets.Instance.Tickets.text);
        Assert.Equal(Localizator.GetString("SpeedTick"), WarningWindow.Instance.Descriptions[0].text);
        // Power stays full, so tickets keep coming until the fifth opens the fail window.
        Run(() => UICoinCounter.Instance.FailWindow.activeSelf, 20);
        Assert.Equal(5, FailContainer.Instance.OverSpeed);
        Assert.Equal("5", FailContainer.Instance.OverSpeedCount.text);
        // The fail window pauses the game by setting the time scale to 0.
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void OverSpeedingWithRidersAboardLowersTheirMood()
    {
        Ride("81-714.1");
        EngineHost.Run(1.5f);
        // U turns the autopilot on. It boards riders at the first stop, and the wait below holds
        // until some have transferred.
        EngineHost.Tap(KeyCode.U);
        Run(() => GameController.Instance.passangersTransfered > 0);
        // The second tap comes before the levers take over, so the speeding is done by hand with
        // riders aboard.
        EngineHost.Tap(KeyCode.U);
        Play.Levers(1, 0);
        Run(() => GameController.Instance.tickets == 1, 40);
        // 1.5 s after the ticket the mood has dropped to 95.
        EngineHost.Run(1.5f);
        Assert.Equal(95, MoodManager.Instance.MoodPercent);
    }

    /// <summary>
    /// Cases as distance short of the stop point, then silver and tickets. Standing 4 m short pays
    /// 50 and 10 m short pays 10. Standing 25 m short pays nothing and gives a wrong-stop ticket.
    /// </summary>
    [Theory]
    [InlineData(4, 50, 0)]
    [InlineData(10, 10, 0)]
    [InlineData(25, 0, 1)]
    public void AStationStopIsPaidByHowNearTheStopPointTheTrainStands(float shortOfStop, int silver, int tickets)
    {
        Ride("81-714.1");
        // The baseline is read after Ride, so only the stop's pay is counted.
        int before = Stats.Silver;
        StopAt(Stop(0) - shortOfStop);
        EngineHost.Run(1.5f);
        // Tapping O at a stand brings up the stop mini-game, whose pop-up pays silver by the
        // distance.
        EngineHost.Tap(KeyCode.O);
        Assert.True(StationStopTrain_MiniGame.Instance.PopUpStop.activeSelf);
        Assert.Equal(before + silver, Stats.Silver);
        Assert.Equal(tickets, GameController.Instance.tickets);
        Assert.Equal(tickets, FailContainer.Instance.WrongStop);
    }

    [Fact]
    public void OnTheWayThroughAStationTheSlowSignShowsAndNotStoppingIsFined()
    {
        Ride("81-714.1");
        Play.Levers(1, 0);
        Run(() => Speed > 9.5f);
        Play.Levers(0.3f, 0);
        // At 50 before the station's z the slow sign must already be showing.
        Run(() => Z > RideScene.StationZ(0) - 50);
        Assert.True(SignsVizualizer.Instance.slow.activeSelf);
        // The stop marker pulses over its curve's span (a second) while it shows.
        var marker = RideScene.Stations[0].stopPositionForward.GetComponent<StationStopPointVizualizer>();
        Run(() => marker.gameObject.activeSelf);
        for (int i = 0; i < 3; i++)
        {
            float peak = 0;
            // The condition always returns false, so each call runs a full second while it records
            // the highest alpha. Its result is ignored on purpose.
            EngineHost.RunUntil(() => { peak = Math.Max(peak, marker.mat.color.a); return false; }, 1);
            Assert.True(peak > 0.9f);
        }
        // 110 past the station's z is 20 past the stop point, where the missed stop has been
        // fined.
        Run(() => Z > RideScene.StationZ(0) + 110);
        Assert.Equal(1, FailContainer.Instance.MissStation);
        Assert.Equal(1, GameController.Instance.tickets);
        Assert.Equal(Localizator.GetString("StationMiss"), WarningWindow.Instance.Descriptions[0].text);
    }

    [Fact]
    public void PassangersBoardAndLeaveThroughTheOpenDoors()
    {
        Ride("81-714.1");
        // 4 m short of the stop point is the best-paying case of the stop test.
        StopAt(Stop(0) - 4);
        EngineHost.Run(1.5f);
        Assert.True(RideScene.DoorsOpen.gameObject.activeInHierarchy);
        // Each waiting passenger boards, and each rider leaves, by its chance (75 in 100): some stay.
        UnityEngine.Random.InitState(1);
        RideScene.DoorsOpen.onClick.Invoke();
        var waiting = RideScene.Stations[0].passangers.ToList();
        // 2.1 s lets each waiting passenger's roll decide whether it starts toward the doors.
        EngineHost.Run(2.1f);
        var boarding = waiting.Where(p => p.state != PassangerController.PState.outside).ToList();
        Assert.InRange(boarding.Count, 1, waiting.Count - 1);
        Run(() => GameController.Instance.passangersInTrain == boarding.Count, 20);
        Assert.True(RideScene.DoorsClose.gameObject.activeInHierarchy);
        // The passenger-fill bar must reach full within 6 s after boarding.
        Run(() => CalculatePassFiller.Instance.Filler.fillAmount == 1, 6);
        Assert.Equal(MoodManager.State.Activated, MoodManager.Instance.MoodState);
        RideScene.DoorsClose.onClick.Invoke();
        EngineHost.Run(2);
        var riders = GameController.Instance.trains.SelectMany(t => t.passangersInTrain).ToList();
        // Ordering both lists by hash code makes the check ignore order: the riders in all units
        // are exactly the passengers who boarded.
        Assert.Equal(boarding.OrderBy(p => p.GetHashCode()), riders.OrderBy(p => p.GetHashCode()));
        Assert.Equal(boarding.Count, GameController.Instance.passangersTransfered);
        // Those who stayed remain at the station, in their original order.
        Assert.Equal(waiting.Except(boarding), RideScene.Stations[0].passangers);

        StopAt(Stop(1) - 4);
        EngineHost.Run(1.5f);
        RideScene.DoorsOpen.onClick.Invoke();
        waiting = RideScene.Stations[1].passangers.ToList();
        EngineHost.Run(2.1f);
        var leaving = riders.Where(p => p.state == PassangerController.PState.goExit).ToList();
        Assert.InRange(leaving.Count, 1, riders.Count - 1);
        boarding = waiting.Where(p => p.state != PassangerController.PState.outside).ToList();
        // For example, 5 riders, 2 leaving and 3 boarding must settle at 6 aboard.
        Run(() => GameController.Instance.passangersInTrain == riders.Count - leaving.Count + boarding.Count, 20);
        // Riders who leave are reparented to the second station.
        Assert.All(leaving, p => Assert.Same(RideScene.Stations[1].transform, p.transform.parent));
        Assert.Equal(0, GameController.Instance.tickets);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DoorsStayShutWhileTheTrainMoves()
    {
        Ride("81-714.1");
        Play.Levers(1, 0);
        Run(() => Speed > 9.5f);
        Play.Levers(0.3f, 0);
        // The lever stays at 0.3, so the train is still moving when the UI enables the doors near
        // the station.
        Run(() => UIDoorsButton.enableDoors);
        EngineHost.Tap(KeyCode.O);
        EngineHost.Run(3);
        // Three seconds after tapping O while moving, the doors are still closed and the open
        // button is hidden.
        Assert.False(DoorsController.Instance.isOpenDoors());
        Assert.False(RideScene.DoorsOpen.gameObject.activeInHierarchy);
    }

    [Fact]
    public void TheAutopilotStopsInTheZoneLetsPassangersOnAndLeaves()
    {
        Ride("81-714.1");
        int silver = Stats.Silver;
        EngineHost.Run(1.5f);
        EngineHost.Tap(KeyCode.U);
        Run(() => DoorsController.Instance.isOpenDoors());
        // The distance left to the stop point must lie inside the mini-game's green zone, between
        // GreenZone2 and GreenZone1.
        float distance = Stop(0) - Z;
        Assert.InRange(distance, StationStopTrain_MiniGame.Instance.GreenZone2, StationStopTrain_MiniGame.Instance.GreenZone1);
        // The doors stay open for at least 10 s before the autopilot moves off.
        EngineHost.Run(10);
        Assert.True(DoorsController.Instance.isOpenDoors());
        Run(() => Speed > 0, 10);
        Assert.True(GameController.Instance.passangersTransfered > 0);
        Run(() => Z > RideScene.StationZ(0) + 110, 30);
        Assert.False(DoorsController.Instance.isOpenDoors());
        Assert.Equal(0, GameController.Instance.tickets);
        // A stop made by the autopilot pays no silver.
        Assert.Equal(silver, Stats.Silver);
        Assert.Empty(EngineHost.Exceptions);
        // Besides exceptions, no log line may contain "Error".
        Assert.DoesNotContain(EngineHost.Logs, l => l.Contains("Error"));
    }

    [Fact]
    public void TheAutopilotIsOnAgainInTheNextRide()
    {
        Ride("81-714.1");
        EngineHost.Run(1.5f);
        var first = AutopilotV1.Instance;
        first.autopilotBtn.onClick.Invoke();
        Assert.True(first.enable);
        // The line is reloaded without quitting, as the next ride starts from a running game.
        CustomLevelLoader.LoadLevel("game1");
        // The wait needs both a new autopilot instance and 1.5 s since load, so the old instance
        // is not the one read.
        Run(() => AutopilotV1.Instance != first && Time.timeSinceLevelLoad > 1.5f, 5);
        // It waits for the opening cut-scene's end (skipped here).
        RideScene.Skip.onClick.Invoke();
        // The new instance picks up the enabled state left by the previous ride.
        Assert.True(AutopilotV1.Instance.enable);
    }
}
