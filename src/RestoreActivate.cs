/*
 * Once, at Start, hides the Restore object on Android and shows it on every other platform.
 */
using UnityEngine;

public class RestoreActivate : MonoBehaviour
{
    public GameObject Restore;

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Restore.SetActive(false);       
        }
        else
        {
            Restore.SetActive(true);
        }
    }
}
