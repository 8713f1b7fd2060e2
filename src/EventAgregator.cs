using System;
using System.Collections.Generic;

/// <summary>
/// Events by name. Invoke calls every listener of the name in the order they were added:
/// an EventHandler without the payload, an Action&lt;object&gt; with it (null when none is sent).
/// </summary>
public static class EventAgregator
{
    static readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public static void AddListener(string name, EventHandler listener)
    {
        Add(name, listener);
    }

    public static void AddListener(string name, Action<object> listener)
    {
        Add(name, listener);
    }

    public static void RemoveListener(string name, EventHandler listener)
    {
        Remove(name, listener);
    }

    public static void RemoveListener(string name, Action<object> listener)
    {
        Remove(name, listener);
    }

    public static void Invoke(string name)
    {
        Invoke(name, null);
    }

    /// <summary>
    /// Listeners added or removed by a listener take effect from the next Invoke.
    /// </summary>
    public static void Invoke(string name, object payload)
    {
        List<Delegate> list;
        if (!listeners.TryGetValue(name, out list))
            return;
        foreach (Delegate listener in list.ToArray())
        {
            // A listener of an object destroyed with its scene hears no more.
            if (listener.Target is UnityEngine.Object owner && owner == null) { list.Remove(listener); continue; }
            EventHandler handler = listener as EventHandler;
            if (handler != null)
                handler();
            else
                ((Action<object>)listener)(payload);
        }
    }

    static void Add(string name, Delegate listener)
    {
        List<Delegate> list;
        if (!listeners.TryGetValue(name, out list))
            listeners[name] = list = new List<Delegate>();
        list.Add(listener);
    }

    static void Remove(string name, Delegate listener)
    {
        List<Delegate> list;
        if (listeners.TryGetValue(name, out list))
            list.Remove(listener);
    }
}
