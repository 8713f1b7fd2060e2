/*
 * Shows a frame-rate label along with the lowest and highest values seen. A coroutine refreshes
 * the label, and OnGUI draws it in a rectangle given as fractions of the shorter screen side.
 */
using UnityEngine;
using System.Collections;

public class SimpleFpsCounter : MonoBehaviour
{
	public Rect InfoRect = new Rect(0.01f, 0.01f, 0.25f, 0.1f);
	public int Depth = -100;
	public float RefreshRate = 0.1f;
	public float FontSize = 32;
    public Color FontColor = Color.red;

    private string label = string.Empty;
    private int count;
    private int min = int.MaxValue;
    private int max = int.MinValue;
    GUIStyle style = new GUIStyle();
    /// <summary>
    /// Computed once in Awake, so later changes to the screen size do not move it.
    /// </summary>
    Rect infoRect;
    void Awake()
    {
        infoRect = ConvertRect(InfoRect);
        style.fontSize = 32;
        style.fontStyle = FontStyle.Bold;
    }

    Rect ConvertRect(Rect relativeRect)
    {
        return new Rect(Convert(relativeRect.x),
            Convert(relativeRect.y),
            Convert(relativeRect.width),
            Convert(relativeRect.height));
    }

    float Convert(float relative)
    {
        // Fractions are scaled by the shorter side, so on 1920x1080 the default x of 0.01 becomes
        // 10.8 pixels and the width of 0.25 becomes 270.
        return relative * Mathf.Min(Screen.width, Screen.height);
    }

    IEnumerator Start()
    {
        while (true)
        {
            // When timeScale is not 1, the label shows Pause and min and max stay unchanged; when
            // measuring, each loop waits RefreshRate twice.
            if (Time.timeScale == 1)
            {
                yield return new WaitForSeconds(RefreshRate);
                // The rate comes from the single frame after the wait, so a delta of 0.02 gives
                // 50.
                count = Mathf.RoundToInt(1f / Time.deltaTime);
                min = Mathf.Min(count, min);
                max = Mathf.Max(count, max);
                label = "FPS: " + count + " (" + min + "-" + max + ")";
            }
            else
            {
                label = "Pause";
            }
            yield return new WaitForSeconds(RefreshRate);
        }
    }

    void OnGUI()
    {
        GUI.depth = Depth;
        GUI.Label(infoRect, label, style);
    }
}
