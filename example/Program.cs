// The start: plays the Unity player's part. It builds the first scene of the build out of the game's
// own classes, runs the engine stand-in's frame loop, feeds typed lines to Input and prints what the
// game logs. Typed lines: a key name (Escape, W, Space, Alpha1...) taps it; "hold W" / "release W";
// "wait 2.5" runs 2.5 s of game time; "click Name" clicks the active object of that name; "type Name text" types the text into that input field and ends the typing (no text: an empty field); "set Name value" drags that slider to the value, picks that dropdown's option (its number or text) or picks a colour (#RRGGBB) in that colour picker; "swipe Name dx dy" puts the pointer down on that object and lifts it dx, dy pixels away; "look Name" / "look yaw pitch" turns the VR headset toward that object or to those degrees from straight ahead; "mouse dx dy" moves the mouse for a frame (the Mouse X and Mouse Y axes); "show" prints the texts on screen (and the dropdowns' options, the chosen one in brackets); "load Name" loads that scene of the build, as a scene opened in the editor (the older menus and the garage, which nothing in the game loads by name); "quit" ends. Data folder: --data <dir> (default: a temp folder).
using System;
using System.Collections.Concurrent;
using System.Globalization;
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
        Console.WriteLine($"Started; data in {data}. Type a key name, 'hold K', 'release K', 'wait S', 'click Name', 'type Name text', 'set Name value', 'swipe Name dx dy', 'look Name', 'mouse dx dy', 'show' or 'quit'.");

        var lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
        bool realTime = !Console.IsInputRedirected;
        while (!EngineHost.QuitRequested)
        {
            if (lines.TryTake(out var line)) { if (!Typed(line.Trim())) break; continue; }
            if (lines.IsCompleted) break;
            EngineHost.Frame();
            if (realTime) Thread.Sleep(16);
        }
        Player.Quit();
        Console.WriteLine("Quit.");
        return 0;
    }

    /// <summary>A typed line; a mistyped one is answered with "?" and the player goes on.</summary>
    static bool Typed(string line)
    {
        try { return Command(line); }
        catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is IndexOutOfRangeException)
        {
            Console.WriteLine("? " + ex.Message);
            return true;
        }
    }

    /// <summary>Plays one typed line (see the top of this file); false once it is "quit". A mistyped line throws.</summary>
    public static bool Command(string line)
    {
        var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) { EngineHost.Frame(); return true; }
        switch (parts[0].ToLowerInvariant())
        {
            case "quit": return false;
            case "wait": EngineHost.Run(float.Parse(parts[1], CultureInfo.InvariantCulture)); break;
            case "hold": EngineHost.KeyDown(Input.Parse(parts[1])); EngineHost.Frame(); break;
            case "release": EngineHost.KeyUp(Input.Parse(parts[1])); EngineHost.Frame(); break;
            case "click": Click(parts[1]); break;
            case "type": Type(parts[1]); break;
            case "set": Set(parts[1]); break;
            case "swipe": Swipe(parts[1]); break;
            case "look": Look(parts[1]); break;
            case "mouse": Mouse(Pair(parts[1])); break;
            case "load": UnityEngine.SceneManagement.SceneManager.LoadScene(parts[1]); EngineHost.Frame(); EngineHost.Frame(); break; // the load, then its first frame
            case "show":
                foreach (var t in EngineHost.FindAll<Text>(false)) if (t.text != "") Console.WriteLine($"  {t.name}: {t.text}");
                foreach (var d in EngineHost.FindAll<Dropdown>(false)) Console.WriteLine($"  {d.name}: " + string.Join(" | ", d.options.Select((o, i) => i == d.value ? $"[{o.text}]" : o.text)));
                break;
            default: EngineHost.Tap(Input.Parse(line)); break;
        }
        return true;
    }

    /// <summary>The mouse: presses on the active object of that name that takes a click (a button or a
    /// pointer handler) and clicks its button, as Unity's button only when enabled and interactable.</summary>
    static void Click(string name)
    {
        var go = EngineHost.FindAll<GameObject>(false).FirstOrDefault(g => g.name == name && (g.GetComponent<Button>() != null || g.GetComponent<IPointerDownHandler>() != null))
            ?? throw new ArgumentException("nothing to click named " + name);
        EngineHost.Send(() =>
        {
            foreach (var handler in go.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData(EventSystem.current));
            if (go.GetComponent<Button>() is Button button && button.enabled && button.interactable) button.onClick.Invoke();
        });
        EngineHost.Frame();
    }

    /// <summary>The keyboard: selects the input field, types the text (none: the field left empty) and
    /// ends the typing with Enter.</summary>
    static void Type(string words)
    {
        var (field, text) = Named<InputField>(words);
        EventSystem.current?.SetSelectedGameObject(field.gameObject);
        field.text = text;
        EngineHost.Send(() => field.onEndEdit.Invoke(field.text));
    }

    /// <summary>The mouse on a control: drags a slider to the value, picks a dropdown's option (by its
    /// number or its text) or picks a colour (#RRGGBB) in a colour picker.</summary>
    static void Set(string words)
    {
        var (control, value) = Named<Component>(words, c => c is Slider || c is Dropdown || c is CUIColorPicker);
        switch (control)
        {
            case Slider slider:
                float number = float.Parse(value, CultureInfo.InvariantCulture);
                EngineHost.Send(() => slider.value = number);
                break;
            case Dropdown dropdown:
                int option = int.TryParse(value, out int index) ? index : dropdown.options.FindIndex(o => o.text == value);
                if (option < 0 || option >= dropdown.options.Count) throw new ArgumentException("no option " + value);
                EngineHost.Send(() => dropdown.value = option);
                break;
            case CUIColorPicker picker:
                if (value.Length != 7 || value[0] != '#' || !int.TryParse(value.Substring(1), NumberStyles.HexNumber, null, out int rgb))
                    throw new FormatException("a colour is #RRGGBB, not " + value);
                EngineHost.Send(() => picker.Color = new Color32((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb, 255));
                break;
        }
    }

    /// <summary>The pointer: down on the object, then up again dx, dy pixels away.</summary>
    static void Swipe(string words)
    {
        var (target, rest) = Named<Transform>(words);
        Vector2 from = target.position, to = from + Pair(rest);
        var go = target.gameObject;
        EngineHost.Send(() => { foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(new PointerEventData(EventSystem.current) { position = from }); });
        EngineHost.Frame();
        EngineHost.Send(() => { foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(new PointerEventData(EventSystem.current) { position = to }); });
    }

    /// <summary>The VR headset: the head camera turns toward the active object of that name, or to yaw
    /// and pitch degrees from straight ahead.</summary>
    static void Look(string words)
    {
        var head = RideScene.VRHead;
        if (head == null || !head.gameObject.activeInHierarchy) throw new ArgumentException("no headset: the VR view is not on");
        var angles = words.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (angles.Length == 2 && float.TryParse(angles[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float yaw)
            && float.TryParse(angles[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float pitch))
            head.localRotation = Quaternion.Euler(-pitch, yaw, 0);
        else
            head.LookAt(Named<Transform>(words).target);
    }

    /// <summary>The mouse moved by dx, dy: Unity's Mouse X and Mouse Y axes for one frame.</summary>
    static void Mouse(Vector2 move)
    {
        EngineHost.SetAxis("Mouse X", move.x);
        EngineHost.SetAxis("Mouse Y", move.y);
        EngineHost.Frame();
        EngineHost.SetAxis("Mouse X", 0);
        EngineHost.SetAxis("Mouse Y", 0);
    }

    static Vector2 Pair(string words)
    {
        var n = words.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (n.Length != 2) throw new FormatException("two numbers are needed, not: " + words);
        return new Vector2(float.Parse(n[0], CultureInfo.InvariantCulture), float.Parse(n[1], CultureInfo.InvariantCulture));
    }

    /// <summary>The active T (that passes the test) named by the longest start of the words, and the
    /// words after that name.</summary>
    static (T target, string rest) Named<T>(string words, Func<T, bool> test = null) where T : Component
    {
        words = words.Trim();
        var active = EngineHost.FindAll<T>(false).Where(c => test == null || test(c)).ToList();
        for (int end = words.Length; end > 0; end = words.LastIndexOf(' ', end - 1))
        {
            var found = active.FirstOrDefault(c => c.name == words.Substring(0, end));
            if (found != null) return (found, words.Substring(end).Trim());
        }
        throw new ArgumentException($"no active {typeof(T).Name} named in: {words}");
    }
}
