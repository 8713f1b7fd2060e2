/*
 * Restarts this prize's scale tween from the beginning and logs the count; the base version
 * returns null.
 */
using UnityEngine;


[System.Serializable]
public class basePrize : MonoBehaviour
{
    public TweenScale tweenScale;
    
    public virtual GameObject GetPrize(int count)
    {
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
        Debug.Log("getPrize " + count +" "+name);
        
        
        return null;
    }
}
