using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes through SceneManager.LoadSceneAsync. While a LoadProgressBar is on screen the new
/// scene waits for it (it lets levelAsync in when its bar is full); without one it comes in at once.
/// </summary>
public class CustomLevelLoader : MonoBehaviour
{
    public static CustomLevelLoader Instance;

    /// <summary>
    /// Set when the application was paused during a load; NGameMenu applies the pause and clears it.
    /// </summary>
    public static bool NeedPause;
    public static bool AppPause;

    public AsyncOperation levelAsync;

    /// <summary>
    /// 0 before a load, 1 once the loaded scene waits to come in (the operation's own progress
    /// stops at 0.9 until then).
    /// </summary>
    public static float Progress
    {
        get { return Instance && Instance.levelAsync != null ? Mathf.Clamp01(Instance.levelAsync.progress / 0.9f) : 0f; }
    }

    public static void LoadLevel(string name)
    {
        Loader().Hold(SceneManager.LoadSceneAsync(name));
    }

    public static void LoadLevel(int index)
    {
        Loader().Hold(SceneManager.LoadSceneAsync(index));
    }

    static CustomLevelLoader Loader()
    {
        if (!Instance)
            new GameObject("CustomLevelLoader").AddComponent<CustomLevelLoader>();
        return Instance;
    }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Hold(AsyncOperation operation)
    {
        levelAsync = operation;
        levelAsync.allowSceneActivation = false;
    }

    void Update()
    {
        if (levelAsync != null && !levelAsync.allowSceneActivation && !FindObjectOfType<LoadProgressBar>())
            levelAsync.allowSceneActivation = true;
    }

    void OnApplicationPause(bool pause)
    {
        AppPause = pause;
        if (pause && levelAsync != null && !levelAsync.isDone)
            NeedPause = true;
    }
}
