// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are not files here. Loading one
// unloads every object that is not DontDestroyOnLoad and asks the host (EngineHost.SceneBuilder) to
// build the named scene out of the game's classes; the load happens at the end of the frame.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handleValue;
        internal string nameValue;
        internal int indexValue;
        public string name => nameValue;
        public int buildIndex => indexValue;
        public int handle => handleValue;
        public bool isLoaded => handleValue != 0 && handleValue == SceneManager.activeHandle;
        public bool IsValid() => handleValue != 0;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects()
        {
            int h = handleValue;
            return Engine.LiveObjects().Where(g => g.transformRef.parentRef == null && g.sceneHandle == h).ToArray();
        }
        public static bool operator ==(Scene a, Scene b) => a.handleValue == b.handleValue;
        public static bool operator !=(Scene a, Scene b) => a.handleValue != b.handleValue;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => handleValue;
    }

    public static class SceneManager
    {
        internal const int DontDestroyHandle = -1;
        internal static int activeHandle;
        static int nextHandle;
        static string activeName = "";
        static string pendingName;
        static AsyncOperation pendingOperation;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        /// <summary>
        /// This stub always returns 1, whereas Unity counts every loaded scene, so the count can be
        /// higher after additive loads.
        /// </summary>
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => EngineHost.Scenes.Count;
        internal static bool IsLoading => pendingName != null;

        internal static void ResetAll()
        {
            activeHandle = 0; nextHandle = 0; activeName = ""; pendingName = null; pendingOperation = null;
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }

        public static Scene GetActiveScene() => new Scene { handleValue = activeHandle, nameValue = activeName, indexValue = EngineHost.Scenes.IndexOf(activeName) };
        internal static Scene SceneFor(GameObject go)
            => go.sceneHandle == activeHandle ? GetActiveScene()
             : new Scene { handleValue = go.sceneHandle, nameValue = go.sceneHandle == DontDestroyHandle ? "DontDestroyOnLoad" : "", indexValue = -1 };

        static string NameOf(int index)
        {
            if (index < 0 || index >= EngineHost.Scenes.Count) throw new ArgumentException($"Scene with build index {index} couldn't be loaded.");
            return EngineHost.Scenes[index];
        }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(NameOf(sceneBuildIndex));
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        /// <summary>
        /// The mode is ignored here: an Additive load unloads every object that is not
        /// DontDestroyOnLoad, just as Single does, and sceneLoaded always reports Single. In Unity,
        /// an Additive load keeps the scenes already loaded.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            if (!EngineHost.Scenes.Contains(sceneName)) { Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings."); return; }
            pendingName = sceneName;
            pendingOperation = null;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(NameOf(sceneBuildIndex));
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            if (pendingName == null) return null;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }

        /// <summary>Called at the end of each frame: performs a requested load.</summary>
        internal static void ProcessPending()
        {
            if (pendingName == null) return;
            if (pendingOperation != null && !pendingOperation.allowSceneActivation) { pendingOperation.progress = 0.9f; return; }
            string name = pendingName;
            var op = pendingOperation;
            pendingName = null; pendingOperation = null;
            Load(name);
            op?.Complete();
        }

        internal static void Load(string name)
        {
            var old = GetActiveScene();
            Engine.UnloadScenes(DontDestroyHandle);
            if (old.IsValid()) sceneUnloaded?.Invoke(old);
            activeHandle = ++nextHandle;
            activeName = name;
            Time.levelLoadTime = Time.time;
            Engine.BeginBuild();
            try { EngineHost.SceneBuilder?.Invoke(name); }
            catch (Exception ex) { Engine.Report(ex); }
            finally { Engine.EndBuild(); }
            activeSceneChanged?.Invoke(old, GetActiveScene());
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }
    }
}
