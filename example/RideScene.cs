// The ride scenes ("game0".."game3", "game"): built in parts, one per group of jobs.
using UnityEngine;

public static partial class RideScene
{
    public static void Build(string name)
    {
        Core(name);
        Cab(name);
        Views(name);
        Parts(name);
        World(name);
    }

    /// <summary>The line, the train and the HUD: spawn, drive, signals, stations, doors, autopilot (R1-R6).</summary>
    static partial void Core(string name);
    /// <summary>Cab equipment, crash, end of run, cut-scene, tutorial line (R7-R11).</summary>
    static partial void Cab(string name);
    /// <summary>VR views, generated track, achievements, sharing, music (R12-R16).</summary>
    static partial void Views(string name);
    /// <summary>The first-person cab, the HUD's and cameras' remaining parts, the end of a ride's stars, time and sounds.</summary>
    static partial void Parts(string name);
}
