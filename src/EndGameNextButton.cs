using System;
using UnityEngine;

/// <summary>
/// Start of a ride after the opening cut-scene, the skip button, and the game canvas hidden while
/// the ride is paused behind a window.
/// </summary>
public class EndGameNextButton : MonoBehaviour
{
    public static EndGameNextButton Instance;

    /// <summary>
    /// Raised when the engine is switched on; EnableEngine spins up its sound.
    /// </summary>
    public static event Action TrainStarted = delegate { };

    public GameObject SkipBtn;
    public GameObject GameCanvas;

    /// <summary>
    /// True while the cut-scene's start steps are still to be done.
    /// </summary>
    public bool tutor = true;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The tumblers are all on: the player may drive.
    /// </summary>
    public void StartGame()
    {
        GameController.Instance.EnableSpeed();
    }

    public void StartAudioEngine()
    {
        TrainStarted();
    }

    public void OffSkip()
    {
        SkipBtn.SetActive(false);
    }

    /// <summary>
    /// The cut-scene is skipped: unless its last tumbler already did, the engine starts, the skip
    /// button goes and the gameplay items come back with the start of the ride.
    /// </summary>
    public void MaySkip()
    {
        if (!tutor)
            return;
        tutor = false;
        StartAudioEngine();
        OffSkip();
        Tumbler.Instance.Reset();
    }

    public void OnPause()
    {
        GameCanvas.SetActive(false);
    }

    public void OnResume()
    {
        GameCanvas.SetActive(true);
    }
}
