/*
 * Runs the level-up popup. Activate stores the merged prizes, shows the panel, writes the new
 * level's tens and ones digits, scrolls both digit columns, and starts spawning prizes one per
 * second. Each scroll advances time by 0.004 every 0.01 s of unscaled time until it passes 1.1,
 * which takes at least about 2.75 s. When the ones column finishes, the rotator is enabled and
 * onScrollEnd is invoked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using UnityEngine.Rendering;

public class LvlUpView : MonoBehaviour
{
    public ScrollRect tens;
    public ScrollRect ones;
    public Text tensText;
    public Text onesText;
    public TweenRotation rotator;
    public Transform prizeParent;   
    public TweenScale tweenBackground;
    
    public Button exitButton;
    
    private List<LvlUpModel.LvlPrizes.Prize> thisPrizes;

    public AnimationCurve curve;

    public System.Action onScrollEnd = delegate {  };   
    
    /// <summary>
    /// This is the number of rows in a digit column, so a one-row step equals 1/(10−1) of the
    /// normalized scroll position.
    /// </summary>
    private float countsOfScrollElements = 10f;

    private void OnEnable()
    {
        // The rotator stays hidden until the ones scroll completes.
        rotator.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        onScrollEnd -= CourutineAddPrizes;
    }

    void Start()
    {
        exitButton.onClick.AddListener(Deactivate);           
    }

    public void Activate(int from, int to, List<LvlUpModel.LvlPrizes.Prize> prizes)
    {
        thisPrizes = prizes;
        gameObject.SetActive(true);
        // The digits come from Stats.Level + 1, so level 23 shows tens "2" and ones "4".
        tensText.text = (((Stats.Level + 1) / 10).ToString());
        onesText.text = (((Stats.Level + 1) % 10).ToString());
        
        
        LevelScroll(from, to);
        // Prize spawning starts together with the scroll rather than waiting for it to end.
        CourutineAddPrizes();

        
        // The background tween restarts from its first frame on every activation.
        tweenBackground.ResetToBeginning();
        tweenBackground.Play();

        Debug.Log("Activate");
    }

    private EventDelegate Costil(int from, int to)
    {
        LevelScroll(from, to);
        return null;
    }
    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    void LevelScroll(int from, int to)
    {
        StartCoroutine(LerpOnes(from, to));
        StartCoroutine(LerpTens(from, to));
        Debug.Log("LevelScroll");
    }

    void StartPosScroll(int from)
    {
        Debug.Log((float)(from/10));
        ones.verticalNormalizedPosition = ones.verticalNormalizedPosition - from/(countsOfScrollElements - 1f);
        tens.verticalNormalizedPosition =tens.verticalNormalizedPosition - from/10 /(countsOfScrollElements/10 - 1f);
    }
    IEnumerator LerpOnes(int from, int to)
    {
        Debug.Log("LerpOnes");
        int way = to - from;
        float startPos = ones.verticalNormalizedPosition;
        float time = 0;
        while (time <= 1.1f)
        {
            // The target is relative to the current position. Going from 11 to 13 moves the ones
            // column down by 2/9 ≈ 0.222 of normalized position.
            ones.verticalNormalizedPosition = Mathf.Lerp(startPos, startPos- ((float)way / (countsOfScrollElements - 1)), curve.Evaluate(time));
            time += 0.004f;
            // Realtime waits keep the scroll moving even when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(0.01f);
            
        }
        rotator.ResetToBeginning();
        rotator.gameObject.SetActive(true);

        // onScrollEnd starts as an empty delegate, so Invoke has a target even when nothing else
        // is subscribed.
        onScrollEnd.Invoke();
    }

    IEnumerator LerpTens(int from, int to)
    {
        // The column is first offset by from/10 rows using integer division, then scrolled by
        // to/10 − from/10 rows. From 18 to 21, the offset is 1/9 and the scroll covers one row.
        tens.verticalNormalizedPosition = tens.verticalNormalizedPosition - from/10/ (countsOfScrollElements - 1f);
        int way = to/10 - from/10;
        Debug.Log(way);
        float startPos = tens.verticalNormalizedPosition;
        float time = 0;
        while (time <= 1.1f)
        {
            tens.verticalNormalizedPosition = Mathf.Lerp(startPos, startPos- ((float)way / (countsOfScrollElements - 1)), curve.Evaluate(time));
            time += 0.004f;
            yield return new WaitForSecondsRealtime(0.01f);
            
        }
    }

    void CourutineAddPrizes()
    {
        StartCoroutine(AddPrizes(thisPrizes));
    }
    
    IEnumerator AddPrizes(List<LvlUpModel.LvlPrizes.Prize> prizes)
    {
        foreach (var p in prizes)
        {
            // GetPrize grants the reward and returns the object that is cloned under prizeParent,
            // so each reward is granted as its prize appears.
            basePrize go = Instantiate(p.prize.GetPrize(p.count), prizeParent).GetComponent<basePrize>();
            yield return new WaitForSecondsRealtime(1f);
        }
    }
   
}
