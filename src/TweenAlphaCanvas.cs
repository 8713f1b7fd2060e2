using UnityEngine;

/// <summary>
/// Tweens the alpha of this object's CanvasGroup (added when missing) from `from` to `to`; value
/// holds the alpha last set.
/// </summary>
public class TweenAlphaCanvas : UITweener
{
    public float from;
    public float to = 1f;
    public float value;

    CanvasGroup group;

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
        if (group == null)
        {
            group = GetComponent<CanvasGroup>();
            if (group == null)
                group = gameObject.AddComponent<CanvasGroup>();
        }
        group.alpha = value;
    }
}
