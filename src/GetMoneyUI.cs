/*
 * On enable, counts the Silver and Gold texts up from zero to the current Stats values over
 * Duration seconds, and skips any Text that is not assigned.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GetMoneyUI : MonoBehaviour
{
    public Text Silver;
    public Text Gold;

    public float Duration = 1;

	void OnEnable ()
    {
        if (Silver)
        {
            StartCoroutine(LerpCoin(Silver, Stats.Silver));
        }

        if (Gold)
        {
            StartCoroutine(LerpCoin(Gold, Stats.Gold));
        }

	}

    IEnumerator LerpCoin(Text param, int resultMoney)
    {
        // Unscaled time keeps the count running at timeScale 0; with Duration 1 and 500 coins, the
        // text reads 250 halfway through.
        var end = Time.unscaledTime + Duration;
        float startNum = 0;
        float endNum = resultMoney;
        while (Time.unscaledTime < end)
        {
            var t = (end - Time.unscaledTime) / Duration;
            t = 1.0f - t;
            param.text = string.Empty + (int)Mathf.Lerp(startNum, endNum, t);
            yield return null;
        }
        // Writes the exact total, since the last truncated frame value can fall short of it.
        param.text = string.Empty + endNum;
    }    
}
