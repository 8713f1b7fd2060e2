/*
 * Shows passenger boarding progress by easing the shared CalculatePassFiller bar toward boarded
 * divided by needed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CalculatePassangersView : MonoBehaviour
{
    void Awake ()
    {
        Deactivate ();
    }

    public void UpdateNeedPassEnter (int needPassEnter, int passEnterNow)
    {
        StopAllCoroutines();
        // Stopping earlier coroutines keeps a single easing running; e.g. 3 of 12 boarded gives
        // 0.25, and a target of 0 gives positive infinity, which clamps to a full bar.
        StartCoroutine (LerpSlider (CalculatePassFiller.Instance.Filler, Mathf.Clamp01 (((float)passEnterNow / (float)needPassEnter))));
      
        
    }

    public void UpdateNeedPassExit (int needPassExit, int passExitNow)
    {
    }

    public void Activate ()
    {
        gameObject.SetActive (true);
        CalculatePassFiller.Instance.StatusSlider(true);


    }

    public void Deactivate ()
    {
        gameObject.SetActive (false);
        CalculatePassFiller.Instance.StatusSlider(false);
        CalculatePassFiller.Instance.Filler.fillAmount = 0;
       
    }

    IEnumerator LerpSlider(Image slider, float value)
    {
        float t=0;

         // The fill only rises: t reaches 1 after five seconds, when Lerp returns the target
         // exactly and the loop ends.
         while (CalculatePassFiller.Instance.Filler.fillAmount < value)
        {
            CalculatePassFiller.Instance.Filler.fillAmount = Mathf.Lerp(CalculatePassFiller.Instance.Filler.fillAmount, value, t);
            t += Time.deltaTime / 5;


            yield return null;
        }

    }

    
}
