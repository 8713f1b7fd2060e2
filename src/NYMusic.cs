using UnityEngine;

/// <summary>
/// game is set when the player leaves the menu for a run (MenuController.GoToLevel).
/// </summary>
public class NYMusic : MonoBehaviour
{
    public static NYMusic Instance;

    public bool game;

    void Awake()
    {
        Instance = this;
    }
}
