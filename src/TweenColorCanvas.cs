using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tweens the colour of this object's UI graphic (an Image or a Text) from `from` to `to`.
/// </summary>
public class TweenColorCanvas : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void OnUpdate(float factor)
    {
        GetComponent<Graphic>().color = Color.Lerp(from, to, factor);
    }
}
