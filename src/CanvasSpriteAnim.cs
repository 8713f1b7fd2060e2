/*
 * Cycles a UI Image through Frames, waiting TimeBetween per sprite and AfterCircleTime after each
 * full pass, from enable until disable.
 */
using UnityEngine;
using System.Collections;

public class CanvasSpriteAnim : MonoBehaviour
{
    public Sprite[] Frames;
    public UnityEngine.UI.Image Item;
    public float TimeBetween;
    public bool IgnoreTimeScale;
    public float AfterCircleTime;
    public bool DisableOnAndroid;

   

    void OnEnable()
    {
        // With DisableOnAndroid set on Android, no coroutine starts and the Image keeps its
        // current sprite.
        if (DisableOnAndroid && Application.platform == RuntimePlatform.Android)
            return;
        StartCoroutine("Animation");
    }

    void OnDisable()
    {
        StopCoroutine("Animation");
    }

    IEnumerator Animation()
    {
        for (int i = 0; i < Frames.Length; i++)
        {
            Item.sprite = Frames[i];
            yield return new WaitForSeconds(TimeBetween);

        }
        yield return new WaitForSeconds(AfterCircleTime);
        // The coroutine restarts itself by name so that OnDisable's StopCoroutine("Animation")
        // also stops the new run.
        if (gameObject.activeSelf)
            StartCoroutine("Animation");
    }
}
