/*
 * Animates a ScrollRect vertically. Scroll picks a normalized target from the page count and
 * index, stops any earlier run and starts a coroutine that moves there over durationScroll
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollViewHelper : MonoBehaviour {

    public ScrollRect scrollRect;

    public int durationScroll = 1;
    public float test;

    public void Scroll(int maxPos, int curentPos)
    {
        var viewPortHeight = scrollRect.viewport.rect.height;
        var realCountHeight = (curentPos+1) * viewPortHeight;
        var maxCountHeight = maxPos* viewPortHeight;
        StopAllCoroutines();
        // The target is 1/(maxPos*curentPos+1): curentPos 0 gives 1, the top; maxPos 4 with
        // curentPos 2 gives 1/9.
        StartCoroutine(Lerp(1f/((maxPos*curentPos+1))));

        Debug.Log("maxPos " + maxPos + "curentPos " + curentPos);
    }

    private void Update()
    {
        test = scrollRect.verticalNormalizedPosition;
    }

    private IEnumerator  Lerp(float yPos)
    {
        float startPos = scrollRect.verticalNormalizedPosition;
        Debug.Log("startPos "+ startPos);
        Debug.Log("yPos " + yPos);
        var end = Time.time + durationScroll;
        while (Time.time < end)
        {
            // t grows from 0 toward 1 as scaled Time.time approaches end.
            var t = (end - Time.time)/ durationScroll;
            t = 1 - t;
            scrollRect.verticalNormalizedPosition = Mathf.Lerp(startPos,yPos,t);
            yield return null;
        }
        Debug.Log("endPos " + scrollRect.verticalNormalizedPosition);
    }
}
