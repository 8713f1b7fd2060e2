/*
 * Restarts each assigned tween from its beginning every time this object is enabled, and skips
 * unassigned slots.
 */
using UnityEngine;

public class PauseAnimation : MonoBehaviour
{
    public UITweener[] tweenAnim; 

    void OnEnable()
    {
        foreach (UITweener uiTw in tweenAnim)
        {
            if (uiTw)
            {
                uiTw.enabled = false;
                uiTw.enabled = true;

                uiTw.ResetToBeginning();
                uiTw.PlayForward();
            }
        }
    }
}
