using UnityEngine;

/// <summary>
/// The tweens of the girl beside the play button.
/// </summary>
public class GirlPlayButtonControl : MonoBehaviour
{
    public UITweener[] Tweens = new UITweener[0];

    /// <summary>
    /// Plays them again from the beginning.
    /// </summary>
    public void Replay()
    {
        foreach (UITweener tween in Tweens)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }
}
