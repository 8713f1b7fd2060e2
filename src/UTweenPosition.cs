/*
 * Moves this object linearly from From to To, in local space, in world space or as a RectTransform
 * anchored position.
 */
using UnityEngine;

public class UTweenPosition : UTween
{

    public enum PositionStyle
    {
        local,
        world,
        anchor
    }

    public Vector3 From, To;
    public PositionStyle RePosition = PositionStyle.local;
    RectTransform myRectTransform;

    internal void Awake()
    {
        myRectTransform = GetComponent<RectTransform>();
    }

    protected override void Effect(float time)
    {
        // RePosition is read on every step, so changing it mid-tween moves the object in the new
        // space immediately.
        switch (RePosition)
        {
            case PositionStyle.local:
                {
                    transform.localPosition = From + (To - From) * time / Duration;
                }
                break;
            case PositionStyle.world:
                {
                    transform.position = From + (To - From) * time / Duration;
                }
                break;
            case PositionStyle.anchor:
                {
                    // Anchor mode drops z. Example: From (0,0,5) and To (100,0,5) at half of
                    // Duration give an anchoredPosition of (50,0).
                    myRectTransform.anchoredPosition = (Vector2)(From + (To - From) * time / Duration);
                }
                break;
        }
    }
}
