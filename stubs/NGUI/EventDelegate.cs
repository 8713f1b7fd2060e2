// Stand-in for NGUI (the Unity UI package): EventDelegate, a call set in the Inspector (a target
// behaviour and the name of its method) or in code (a callback), and RealTime, NGUI's clock that
// ignores Time.timeScale.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public MonoBehaviour target;
    public string methodName;
    Callback callback;

    public EventDelegate(Callback call) { callback = call; }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    /// <summary>Calls the callback, or the target's method by name; false when there is nothing to call.</summary>
    public bool Execute()
    {
        if (callback != null) { callback(); return true; }
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        var method = Engine.FindMethod(target.GetType(), methodName, 0);
        if (method == null) { Debug.LogError($"EventDelegate: {target.GetType().Name} has no method {methodName}"); return false; }
        Engine.Call(method, target, null);
        return true;
    }

    /// <summary>Calls each delegate of the list; the list may change while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d?.Execute();
    }
}

public static class RealTime
{
    public static float time => Time.unscaledTime;
    public static float deltaTime => Time.unscaledDeltaTime;
}
