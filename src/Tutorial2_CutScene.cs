/*
 * Cut-scene step: shows the cut scene, shows TutorUI five seconds later, and ends when the cut
 * scene calls onEndCutScene, which this assignment replaces rather than adds to.
 */
using UnityEngine;

public class Tutorial2_CutScene : baseTutorial
{
    public GameObject TutorUI;

    #region work funcs

    public override void Activate()
    {
        StartCutScene.Instance.gameObject.SetActive(true);
        Invoke("ActivateInvoke", 5f);
        StartCutScene.Instance.onEndCutScene = Deactivate;
      

        base.Activate();
    }

    private void ActivateInvoke()
    {
        TutorUI.SetActive(true);
    }

    public override void Deactivate()
    {
        TutorUI.SetActive(false);

        base.Deactivate();
    }

    #endregion
}
