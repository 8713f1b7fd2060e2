/*
 * Plays the base tween, shows the count, adds it to Stats.Gold, and returns its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PrizeGold : basePrize
{
    public Text prizeText;
    public override GameObject GetPrize(int count)
    {
        base.GetPrize(count);
        prizeText.text = count.ToString();
        Stats.Gold += count;
        return gameObject;
    }
}
