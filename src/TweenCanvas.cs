/*
 * Fades this object's Image from start to final over duration seconds, then destroys the whole
 * GameObject. Without an Image, only this component is removed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TweenCanvas : MonoBehaviour 
{
    public float duration = 1;
    public Color32 start, final;

    Image item;

    private void Start()
    {
        item = GetComponent<Image>();
        if(item == null)
        {
            Destroy(this);
            return;
        }

        StartCoroutine("Lerp");
    }

    IEnumerator Lerp()
    {
        var end = Time.time + duration;
        var startChange = RenderSettings.ambientIntensity;
        var startChange2 = RenderSettings.fogDensity;

        while ( Time.time < end ) {
           
            // t rises from 0 to 1. Example: with duration 2 and 0.5 s elapsed, the remaining 1.5
            // divided by 2 gives 0.75, and 1 minus that gives 0.25.
            float t = (end - Time.time) / duration;

            t = 1.0f - t;

            item.color = Color32.Lerp( start, final, t);


            yield return null;
        }
        Destroy(this.gameObject);
    }
}
