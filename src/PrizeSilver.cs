/*
 * Plays the base tween, shows the count, adds it to Stats.Silver, and returns its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PrizeSilver : basePrize
{
    public Text prizeText;
    public override GameObject GetPrize(int count)
    {
        base.GetPrize(count);
        prizeText.text = count.ToString();
        Stats.Silver += count;
        return gameObject;
    }
}
