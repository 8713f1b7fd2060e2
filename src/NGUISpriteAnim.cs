/*
 * Plays Frames one after another on an NGUI texture, TimeBetween seconds apart, then pauses six
 * seconds and starts over while the object stays active.
 */
using UnityEngine;

public class NGUISpriteAnim : MonoBehaviour 
{
    public Texture[] Frames;
    public UITexture Item;

    public float TimeBetween;
    public bool IgnoreTimeScale = false;

    void OnEnable()
    {
        StartCoroutine("Animation");
    }

    void OnDisable()
    {
        // Stopping by the same string name used to start it is what ends the loop when the object
        // is disabled.
        StopCoroutine("Animation");
    }

    System.Collections.IEnumerator Animation()
    {
        for (int i=0;i< Frames.Length; i++)
        {
            Item.mainTexture = Frames[i];
            yield return new WaitForSeconds(TimeBetween);
        }

        yield return new WaitForSeconds(6.0f);
        if(gameObject.activeSelf)
            StartCoroutine("Animation");
    }


}
