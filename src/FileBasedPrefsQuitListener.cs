/*
 * Keeps one instance alive across scene loads and saves FileBasedPrefs whenever the application
 * quits, pauses or changes focus.
 */
using UnityEngine;

public class FileBasedPrefsQuitListener : MonoBehaviour {
	public static FileBasedPrefsQuitListener Instance;
	
	void Awake () {
		// A later duplicate destroys its own object, so only the first instance survives.
		if (Instance != null)
        {
			Destroy(gameObject);
		}
		else
        {
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}
	}
	
	private void OnApplicationQuit()
    {
		FileBasedPrefs.ManualySave();
	}
	
	private void OnApplicationFocus(bool hasFocus)
    {
		FileBasedPrefs.ManualySave();
	}
	
	private void OnApplicationPause(bool pauseStatus)
    {
		FileBasedPrefs.ManualySave();
	}

}
