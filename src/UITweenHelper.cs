/*
 * Keeps the first instance as the static Instance that exposes slidersTween. Any later copy
 * removes only its own component.
 */
using UnityEngine;

public class UITweenHelper : MonoBehaviour
{

    public static UITweenHelper Instance;
    public UITweener slidersTween;

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            Destroy(this);
        }
    }
}
