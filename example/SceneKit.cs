// Small helpers for building scenes in code: objects, UI objects and components with their values.
using System;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
    /// <summary>A new object under the parent (or at the root).</summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>A new UI object (with a RectTransform) under the parent.</summary>
    public static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var go = Obj(name, parent, active);
        go.AddComponent<RectTransform>();
        return go;
    }

    /// <summary>A new object under the parent holding a component of type T, set up by the action.</summary>
    public static T Add<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component
    {
        var c = Obj(name, parent).AddComponent<T>();
        setup?.Invoke(c);
        return c;
    }

    /// <summary>A new UI button (with its image) under the parent, calling the action when clicked.</summary>
    public static Button Button(string name, Transform parent, UnityAction onClick = null) => Button(Ui(name, parent), onClick);

    /// <summary>Makes the object a button (with its image) calling the action when clicked: a method of an
    /// object is wired as in the Inspector (a copy of the button calls the copy of the object).</summary>
    public static Button Button(GameObject go, UnityAction onClick = null)
    {
        var button = go.AddComponent<Button>();
        button.image = go.AddComponent<Image>();
        if (onClick?.Target is UnityEngine.Object) UnityEventTools.AddPersistentListener(button.onClick, onClick);
        else if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }
}
