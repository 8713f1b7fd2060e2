// The host's side of the engine stand-in: what a Unity player does around the scripts. The example
// and the tests use it to set the data folder, name the scenes of the build and build each one,
// run frames, feed input and quit. It is not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The scenes of the build, by build index.</summary>
        public static List<string> Scenes { get; } = new List<string>();
        /// <summary>Builds the named scene out of the game's classes (objects made in code).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Receives every line the game logs.</summary>
        public static Action<LogType, string> Output;
        public static List<string> Logs { get; } = new List<string>();
        /// <summary>Exceptions thrown by the game's scripts inside the engine's calls.</summary>
        public static IReadOnlyList<Exception> Exceptions => Engine.Exceptions;
        public static bool QuitRequested { get; internal set; }
        public const float FrameTime = 1f / 60f;

        /// <summary>Starts a fresh player: no objects, the clock at zero, prefs read from the given folder.</summary>
        public static void Start(string persistentDataPath)
        {
            Engine.ResetAll();
            SceneManagement.SceneManager.ResetAll();
            Time.ResetClock();
            Input.ResetAll();
            Application.ClearEvents();
            Application.isQuitting = false;
            Application.persistentDataPath = persistentDataPath;
            PlayerPrefs.Unload();
            StandIns.Reset();
            Logs.Clear();
            QuitRequested = false;
        }

        public static void SetPlatform(RuntimePlatform platform) => Application.platform = platform;
        public static void SetLanguage(SystemLanguage language) => Application.systemLanguage = language;
        public static void SetReachability(NetworkReachability value) => Application.internetReachability = value;
        /// <summary>Names a layer as the project settings do (layers 0-5 are Unity's own).</summary>
        public static void SetLayerName(int layer, string name) => LayerMask.names[layer] = name;
        /// <summary>Adds an Inspector listener to the event, as the editor does: a method of the target by name, with a fixed argument or none.</summary>
        public static void AddPersistentListener(Events.UnityEventBase unityEvent, Object target, string method, object argument = null) => unityEvent.AddPersistent(target, method, argument);

        /// <summary>Loads a scene at once, as the player does with the first scene of the build.</summary>
        public static void LoadScene(string name) => SceneManagement.SceneManager.Load(name);

        /// <summary>While building a scene or a prefab the objects are not awoken; EndBuild wakes them.</summary>
        public static void BeginBuild() => Engine.BeginBuild();
        public static void EndBuild() => Engine.EndBuild();
        /// <summary>Marks an object tree as an asset (a prefab): it is never awoken, found or unloaded.</summary>
        public static T MakePrefab<T>(T root) where T : Object
        {
            Engine.MarkAsset(root as GameObject ?? (root as Component).gameObject);
            return root;
        }

        public static void Frame(float dt = FrameTime) => Engine.Frame(dt);
        public static void Run(float seconds, float dt = FrameTime)
        {
            for (float t = 0; t < seconds - 1e-5f; t += dt) Engine.Frame(dt);
        }
        /// <summary>Runs frames until the condition holds or the time runs out; returns whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds, float dt = FrameTime)
        {
            for (float t = 0; t < maxSeconds; t += dt)
            {
                if (condition()) return true;
                Engine.Frame(dt);
            }
            return condition();
        }

        public static void KeyDown(KeyCode key) => Input.Press(key);
        public static void KeyUp(KeyCode key) => Input.Release(key);
        /// <summary>Presses a key for one frame and releases it in the next.</summary>
        public static void Tap(KeyCode key) { Input.Press(key); Engine.Frame(FrameTime); Input.Release(key); Engine.Frame(FrameTime); }
        public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
        public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;

        /// <summary>Sends a message to every live behaviour (OnApplicationPause, OnApplicationFocus...).</summary>
        public static void Broadcast(string message, object arg = null) => Engine.Broadcast(message, arg);

        /// <summary>Ends the player: OnApplicationQuit, then every object destroyed and the prefs written.</summary>
        public static void Quit()
        {
            Application.isQuitting = true;
            Engine.Broadcast("OnApplicationQuit", null);
            Application.RaiseQuitting();
            foreach (var go in Engine.LiveObjects().Where(g => g.transformRef.parentRef == null).ToArray()) Engine.DestroyNow(go);
            PlayerPrefs.Save();
        }

        public static IEnumerable<T> FindAll<T>(bool includeInactive = true) where T : Object => Engine.FindObjects(typeof(T), includeInactive).Cast<T>();
    }
}
