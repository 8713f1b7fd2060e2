/*
 * Maps window ids to sets of objects to show and hide. While the controller is enabled, each
 * WindowItem listens for the event named by its idWindow. Disabling the controller removes those
 * same listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindowsController : MonoBehaviour
{
    [Header("Список действующих окон:")]
    public List<WindowItem> WindowsItems = new List<WindowItem>();

    void OnEnable()
    {
        foreach (var item in WindowsItems)
        {
            item.Subscribe();
        }
    }

    void OnDisable()
    {
        foreach (var item in WindowsItems)
        {
            item.Unscubscribe();
        }
    }
}

[System.Serializable]
public class WindowItem
{
    [Header("ID окна:")]
    public string idWindow;
    [Header("Включаем:")]
    public GameObject[] activateEl;
    [Header("Выключаем:")]
    public GameObject[] deactivateEl;
    [Header("Вызов дополнительных методов из других классов:")]
    public List<EventDelegate> OtherActions = new List<EventDelegate>();

    /// <summary>
    /// Activates activateEl, then deactivates deactivateEl, then runs OtherActions in list order.
    /// </summary>
    public void Signal()
    {
        foreach (var item in activateEl)
        {
            item.SetActive(true);
        }
        // Deactivation comes after activation, so an object listed in both ends up inactive.
        foreach (var item in deactivateEl)
        {
            item.SetActive(false);
        }
        foreach (var item in OtherActions)
        {
            item.Execute();
        }
    }

    public void Subscribe()
    {
        EventAgregator.AddListener(idWindow, Signal);
    }
    public void Unscubscribe()
    {
        EventAgregator.RemoveListener(idWindow, Signal);
    }
}
