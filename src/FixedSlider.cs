using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The notch lever: MainSlider runs 0..1 with five notches a quarter apart, T2, T1, O (0.5), X1
/// and X2. Check snaps the lever to the nearest notch over timeAnim, then sets the throttle and
/// announces the notch to TrainController ("SetT2".."SetX2").
/// </summary>
public class FixedSlider : MonoBehaviour
{
    public static FixedSlider Instance;

    /// <summary>
    /// Raised whenever the lever moves.
    /// </summary>
    public static event Action OnChanged = delegate { };

    public Slider MainSlider;
    public float timeAnim = 0.2f;

    static readonly string[] notches = { "SetT2", "SetT1", "SetO", "SetX1", "SetX2" };

    void Awake()
    {
        Instance = this;
        MainSlider.onValueChanged.AddListener(value => OnChanged());
    }

    /// <summary>
    /// Stops a snap still running, so the lever stays where the player holds it; pressing the
    /// lever or starting to drag it does the same.
    /// </summary>
    public void Reset()
    {
        StopAllCoroutines();
    }

    public void OnBeginDrag()
    {
        Reset();
    }

    public void DownHandle()
    {
        Reset();
    }

    public void Check()
    {
        StartCoroutine(Snap());
    }

    IEnumerator Snap()
    {
        int notch = Mathf.RoundToInt(MainSlider.value * 4);
        float from = MainSlider.value;
        float to = notch / 4f;
        for (float t = 0; t < timeAnim; t += Time.deltaTime)
        {
            MainSlider.value = Mathf.Lerp(from, to, t / timeAnim);
            yield return null;
        }
        MainSlider.value = to;
        Train.player.trainUserController.verticalGrad = Mathf.InverseLerp(0.5f, 1f, to);
        EventAgregator.Invoke(notches[notch]);
    }
}
