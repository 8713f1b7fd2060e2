/*
 * Plays the base prize tween and returns its own GameObject without granting anything.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PrizeMap : basePrize
{
    public override GameObject GetPrize(int count)
    {
        base.GetPrize(count);
        
        return gameObject;
    }
}
