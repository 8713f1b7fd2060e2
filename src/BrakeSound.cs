/*
 * Keeps the brake AudioSource muted unless StopSound is set, but only while the game menu is in
 * its Normal state; in any other menu state the mute flag is left as it is.
 */
using UnityEngine;
using Syroza;

public class BrakeSound : MonoBehaviour
{
    public static BrakeSound Instance;
    public bool StopSound;
    public AudioSource item;

    void Start()
    {
        Instance = this;
    }

    void Update()
    {
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Normal)
        {
            if (StopSound)
            {
                item.mute = false;
            }
            else
            {
                item.mute = true;
            }
        }
    }
}
