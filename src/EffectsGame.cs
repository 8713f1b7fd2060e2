/*
 * Enables the listed effect behaviours only when the saved "Quality" value is 4 or more, and
 * disables them otherwise. That includes when nothing is saved, since the default is 0.
 */
using UnityEngine;

public class EffectsGame : MonoBehaviour {

    public MonoBehaviour[] Effect;

    void Awake()
    {
        if (PlayerPrefsHelper.GetInt("Quality", 0) > 3)
        {
            foreach (MonoBehaviour m in Effect)
            {
                m.enabled = true;
            }
        }
        else
        {
            foreach (MonoBehaviour m in Effect)
            {
                m.enabled = false;
            }
        }
    }
}
