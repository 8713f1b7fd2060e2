/*
 * Sets Application.runInBackground to false on every focus change, whether focus is gained or
 * lost.
 */
using UnityEngine;

public class RunInBackgroundFocus : MonoBehaviour
{
    void OnApplicationFocus(bool hasFocus)
    {
        Application.runInBackground = false;
    }
}
