// The start: plays the Unity player's part. It builds the first scene of the build out of the game's
// own classes, runs the engine stand-in's frame loop, feeds typed lines to Input and prints what the
// game logs. Typed lines: a key name (Escape, W, Space, Alpha1...) taps it; "hold W" / "release W";
// "wait 2.5" runs 2.5 s of game time; "click Name" clicks the active object of that name; "show" prints the texts on screen; "load Name" loads that scene of the build, as a scene opened in the editor (the older menus and the garage, which nothing in the game loads by name); "quit" ends. Data folder: --data <dir> (default: a temp folder).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Path.GetTempPath(), "train-game");
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--data") data = args[i + 1];
        EngineHost.Output = (type, text) => Console.WriteLine(type == LogType.Log ? text : $"[{type}] {text}");
        Player.Start(data);
        UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("Scene loaded: " + scene.name);
        EngineHost.Frame(); // the first frame comes before any input
        Console.WriteLine($"Started; data in {data}. Type a key name, 'hold K', 'release K', 'wait S', 'click Name', 'show' or 'quit'.");

        var lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
        bool realTime = !Console.IsInputRedirected;
        while (!EngineHost.QuitRequested)
        {
            if (lines.TryTake(out var line)) { if (!Command(line.Trim())) break; continue; }
            if (lines.IsCompleted) break;
            EngineHost.Frame();
            if (realTime) Thread.Sleep(16);
        }
        Player.Quit();
        Console.WriteLine("Quit.");
        return 0;
    }

    static bool Command(string line)
    {
        var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) { EngineHost.Frame(); return true; }
        try
        {
            switch (parts[0].ToLowerInvariant())
            {
                case "quit": return false;
                case "wait": EngineHost.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "hold": EngineHost.KeyDown(Input.Parse(parts[1])); EngineHost.Frame(); break;
                case "release": EngineHost.KeyUp(Input.Parse(parts[1])); EngineHost.Frame(); break;
                case "click": Click(parts[1]); break;
                case "load": UnityEngine.SceneManagement.SceneManager.LoadScene(parts[1]); EngineHost.Frame(); EngineHost.Frame(); break; // the load, then its first frame
                case "show": foreach (var t in EngineHost.FindAll<Text>(false)) if (t.text != "") Console.WriteLine($"  {t.name}: {t.text}"); break;
                default: EngineHost.Tap(Input.Parse(line)); break;
            }
        }
        catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
        {
            Console.WriteLine("? " + ex.Message);
        }
        return true;
    }

    /// <summary>The mouse: presses on the active object of that name and clicks its button.</summary>
    static void Click(string name)
    {
        var go = EngineHost.FindAll<GameObject>(false).FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no active object " + name);
        foreach (var handler in go.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData(EventSystem.current));
        try { go.GetComponent<Button>()?.onClick.Invoke(); }
        catch (Exception ex) { Debug.LogException(ex); }
        EngineHost.Frame();
    }
}
