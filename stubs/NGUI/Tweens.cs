// Stand-in for NGUI (the Unity UI package): UITweener and the tweens the game uses (TweenAlpha,
// TweenPosition, TweenRotation, TweenScale, TweenTransform). While enabled, a tween moves its
// factor from 0 to 1 (or back when played in reverse) over `duration` seconds of unscaled time,
// puts the value between `from` and `to` on its object, and at the end disables itself and calls
// onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    bool forward = true;

    /// <summary>0 at `from`, 1 at `to`.</summary>
    public float tweenFactor => factor;

    /// <summary>Puts the value for the factor on the object.</summary>
    protected abstract void OnUpdate(float factor);

    void Update()
    {
        float step = duration > 0f ? Time.unscaledDeltaTime / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        OnUpdate(factor);
        if (factor == (forward ? 1f : 0f))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    public void Play() => Play(true);
    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }
    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);

    /// <summary>Goes back to the start of the current direction and shows that value.</summary>
    public void ResetToBeginning()
    {
        factor = forward ? 0f : 1f;
        OnUpdate(factor);
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    public float value;

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
        var widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = value;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) => transform.localPosition = Vector3.Lerp(from, to, factor);
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor) => transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, factor));
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) => transform.localScale = Vector3.Lerp(from, to, factor);
}

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor)
    {
        if (from == null || to == null) return;
        transform.position = Vector3.Lerp(from.position, to.position, factor);
        transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
        transform.localScale = Vector3.Lerp(from.localScale, to.localScale, factor);
    }
}
