/*
 * Opening tutorial step: activation shows the machinist models and tutorial UI, wires the Next
 * button to Deactivate and starts a coroutine that keeps the intro cut scene and its skip button
 * hidden. Deactivate hides all of these again and stops that coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Tutorial1_Start : baseTutorial
{
    public GameObject TutorUI;
    public GameObject TutorModels;
    public Button nextButton;

    public GameObject[] machinists;

    #region work funcs

    public override void Activate()
    {
        Debug.Log("TutorialStart Activate");

        for (int i = 0; i < machinists.Length; ++i)
            machinists[i].SetActive(true);
		
		StartCoroutine (StopingCutScene ());

        nextButton.onClick.AddListener(Deactivate);

        TutorUI.SetActive(true);
        TutorModels.SetActive(true);

        base.Activate();
    }

    public override void Deactivate()
    {
        for (int i = 0; i < machinists.Length; ++i)
            machinists[i].SetActive(false);

        nextButton.onClick.RemoveAllListeners();

        TutorUI.SetActive(false);
        TutorModels.SetActive(false);

        StopAllCoroutines();

        base.Deactivate();
    }
    #endregion
		
	private IEnumerator StopingCutScene()
	{
		// StartCutScene may not exist yet, so this waits frame by frame, then hides both objects
		// again every frame until StopAllCoroutines in Deactivate ends the loop.
		while (StartCutScene.Instance == null)
		{
			yield return new WaitForEndOfFrame();
		}
			
		while (true)
		{
			StartCutScene.Instance.gameObject.SetActive(false);	
			EndGameNextButton.Instance.SkipBtn.SetActive (false);
			yield return new WaitForEndOfFrame();	
		}
	}
}
