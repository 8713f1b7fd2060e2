/*
 * Right-panel step: activation hides the disabled objects, both buttons and their click hints,
 * then half a second later shows them with the enabled objects and raises onActivated. Each button
 * counts once because its handler unhooks itself, so the step ends only after informator and gudok
 * have both been pressed; Deactivate then swaps the enabled and disabled objects back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tutorial4_RightPanel : baseTutorial
{

    public GameObject[] enabled;
    public GameObject[] disabled;
    public Button informator;
    public Button gudok;
    public GameObject clickInformator;
    public GameObject clickGudok;

    int _clicks;

    /// <summary>
    /// Reaching 2 calls Deactivate from inside the click handler, before that handler removes its
    /// own listener, so its later RemoveListener finds nothing left.
    /// </summary>
    int clicks
    {
        get { return _clicks; }
        set
        {
            _clicks = value;
            if (_clicks >= 2)
                Deactivate();
        }
    }
    #region work funcs
  
    public override void Activate()
    {
        foreach (var item in disabled)            
            item.SetActive(false);

        // The hints start hidden and appear together with their buttons.
        clickInformator.gameObject.SetActive(false);
        clickGudok.gameObject.SetActive(false);

        informator.gameObject.SetActive(false);
        gudok.gameObject.SetActive(false);
        Invoke("ActivateInvoke", .5f);
    }
    void ActivateInvoke()
    {
        informator.onClick.AddListener(InformatorClick);
        gudok.onClick.AddListener(GudokClick);
        clickInformator.gameObject.SetActive(true);
        clickGudok.gameObject.SetActive(true);

        informator.gameObject.SetActive(true);
        gudok.gameObject.SetActive(true);

        foreach (var item in enabled)
            item.SetActive(true);

        base.Activate();
    }

    public override void Deactivate()
    {
        informator.onClick.RemoveListener(InformatorClick);
        gudok.onClick.RemoveListener(GudokClick);

        foreach (var item in enabled)
            item.SetActive(false);
        foreach (var item in disabled)
            item.SetActive(true);

        base.Deactivate();
    }

    void InformatorClick()
    {
        clicks++;
        clickInformator.SetActive(false);
        informator.onClick.RemoveListener(InformatorClick);
    }

    void GudokClick()
    {
        clicks++;
        clickGudok.SetActive(false);
        gudok.onClick.RemoveListener(GudokClick);
    }
    #endregion
}
