/*
 * Wraps UnityEngine.Debug logging and debug line drawing so that each call reaches Unity only when
 * Debug.isDebugBuild is true, which includes the editor; in release players the calls do nothing.
 */
using UnityEngine;

public static class CDebug
{
    public static void Log(object message, Object context = null)
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log(message, context);
        }
    }
    public static void LogWarning(object message, Object context = null)
    {
        if (Debug.isDebugBuild)
        {
            Debug.LogWarning(message, context);
        }
    }
    public static void LogError(object message, Object context = null)
    {
        if (Debug.isDebugBuild)
        {
            Debug.LogError(message, context);
        }
    }

    /// <summary>
    /// default(Color) is transparent black, so callers pass a color to see the line; duration 0
    /// draws it for one frame, and depth testing is off unless requested.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0, bool depthTest = false)
    {
        if (Debug.isDebugBuild)
        {
            Debug.DrawLine(start, end, color, duration, depthTest);
        }
    }

    public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0, bool depthTest = false)
    {
        if (Debug.isDebugBuild)
        {
            Debug.DrawRay(start, dir, color, duration, depthTest);
        }
    }
}
