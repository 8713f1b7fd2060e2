/*
 * Click starts a coroutine that detaches this object, keeps it across scene loads, and reloads
 * scene 0. The coroutine then waits for a MainMenu with a depo, calls PlayButton, and destroys the
 * object.
 */
using UnityEngine;
using System.Collections;

public class UITutorialDepoButton : MonoBehaviour
{
    private UIWidget widget;
    void Start()
    {
       

    }

    void Update()
    {
    }

    public void Click()
    {
        // The coroutine runs up to its first yield before LoadLevel is called, so the detach and
        // DontDestroyOnLoad happen in the current scene.
        StartCoroutine(ToDepo());

        Application.LoadLevel(0);
    }

    private IEnumerator ToDepo()
    {
        Debug.Log("going to depo");
        transform.SetParent(null);
        Destroy(widget);
        DontDestroyOnLoad(gameObject);
        // If a load is already in progress, the coroutine waits one frame and ends without
        // reaching the menu.
        if (Application.isLoadingLevel)
            yield return null;
        else
        {
            Debug.Log("finding mm");
            MainMenu mm = FindObjectOfType<MainMenu>();
            // It polls every frame, first until a MainMenu exists and then until its depo is set.
            while (!mm)
            {
                mm = FindObjectOfType<MainMenu>();
                yield return null;
            }
            var dc = mm.depo;

            Debug.Log("finding dc");
            while (!dc)
            {
                dc = mm.depo;
                yield return null;
            }

            if (mm && mm.depo)
            {
                Debug.Log("depo loaded, going to garage");
                mm.PlayButton();
                Destroy(gameObject);

            }
            else
                yield return null;
        }
    }
}
