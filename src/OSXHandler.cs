/*
 * Keeps one persistent object alive only in macOS players, and that object draws a label with
 * fully transparent text on each GUI pass; on other platforms, and for any duplicate, the object
 * destroys itself.
 */
using UnityEngine;

public class OSXHandler : MonoBehaviour
{
    public static OSXHandler Instance;
    GUIStyle style;
    string text = "OS X Build";
    Rect rect = new Rect(0, 0, 100, 100);
    Color color = new Color(0, 0, 0, 0);

    void Awake()
    {
        if (Application.platform != RuntimePlatform.OSXPlayer)
        {
            Destroy(this.gameObject);
            return;
        }

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            // The object is detached from its parent because DontDestroyOnLoad works only on root
            // objects.
            this.transform.parent = null;
            style = new GUIStyle();
            style.normal.textColor = color;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void OnGUI()
    {
        GUI.Label(rect, text, style);
    }
}
