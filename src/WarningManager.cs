/*
 * Shows one localized warning or help message at a time and hides it after a set time. A second
 * copy destroys its own component on Awake, so Instance stays the first one.
 */
using UnityEngine;


public class WarningManager : MonoBehaviour
{
    public static WarningManager Instance;
    public float defaultLifeTime;

    public GameObject warningWindow;

    public UILabel warningLabel;

    public GameObject help;
    public GameObject warning;

    private void Awake()
    {
        if (Instance)
            Destroy(this);
        else
            Instance = this;
    }

    public void ShowWarning(string header, bool isHelp = false, float lifeTime = -1)
    {
        // Only negative values fall back to the default; a lifeTime of 0 is used as given.
        if(lifeTime<0)
            lifeTime = defaultLifeTime;

        // All pending Invokes on this component are cancelled, so an earlier hide timer cannot
        // close the new message early.
        this.CancelInvoke();
        HideWarning();
        warningWindow.SetActive(true);

        if (!Localizator.isInited)
            Localizator.Init();

        warningLabel.text = Localizator.GetString(header);
        help.SetActive(isHelp);
        warning.SetActive(!isHelp);
        this.Invoke("HideWarning", lifeTime);
    }

    private void HideWarning()
    {
        warningWindow.SetActive(false);
    }
}
