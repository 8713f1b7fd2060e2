/*
 * Tweens a RectTransform linearly between two Vector2 values, applied as its size in Absolute mode
 * or as its scale in Relative mode.
 */
using UnityEngine;

public class UTweenScale : UTween
{
    public enum SystemCoord
    {
        Relative,
        Absolute
    }
    public Vector2 From, To;
    public SystemCoord CoordScale = SystemCoord.Relative;
    RectTransform myRectTransform;

    internal void Awake()
    {
        myRectTransform = GetComponent<RectTransform>();
    }

    protected override void Effect(float time)
    {
        if(CoordScale == SystemCoord.Absolute)
        {
            myRectTransform.sizeDelta = From + (To - From) * time / Duration;
        } 
        else
        {
            // The cast from Vector2 leaves the z scale at 0.
            myRectTransform.localScale =  (Vector3)(From + (To - From) * time / Duration);
        }
    }
}
