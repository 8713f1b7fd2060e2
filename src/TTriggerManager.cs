/*
 * Takes a snapshot of the scene's TTriggers in Awake. EnableTriggersOnly activates only the listed
 * triggers and deactivates the rest, while a null or empty list changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class TTriggerManager : MonoBehaviour
{
    public static TTriggerManager Instance;
    public List<TTrigger> allTriggers;
    void Awake()
    {
        Instance = this;
        allTriggers = new List<TTrigger>(FindObjectsOfType<TTrigger>());
    }
    public void EnableTriggersOnly(List<TTrigger> triggers)
    {
        if (triggers != null && triggers.Count > 0)
            foreach (TTrigger trigger in allTriggers)
            {
                trigger.activated = false;
                if (triggers.Contains(trigger))
                    trigger.activated = true;
            }
    }
}
