/*
 * Copies the tween's current factor into the lens flare brightness every frame.
 */
using UnityEngine;

public class TweenLens : MonoBehaviour {


    public UITweener TweenItem;
    public LensFlare lens;
    void Update()
    {
            lens.brightness = TweenItem.tweenFactor;
    }
}
