/*
 * Shows a close-doors hint, a canvas plus a HUD marker spawned at closeDoorsHudPoint. The hint
 * hides itself once the doors stop reporting open, or earlier when Deactivate is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using tutor = TutorialUserAssist;

public class CloseDoorsTutorial : baseTutorialAssist {
    public GameObject closeDoorsTutorialCanvas;
    public Transform closeDoorsHudPoint;
GameObject curentHud;
	void Start () {
        closeDoorsTutorialCanvas.SetActive(false);
    }

    public override void Activate()
    {
        // The guard keeps a second marker from being spawned while one is shown.
        if (!isActive)
        {
            curentHud = Instantiate(tutor.Instance.hudPrefab, closeDoorsHudPoint);
            closeDoorsTutorialCanvas.SetActive(true);
            isActive = true;
            StartCoroutine(WaitOpendoors());
        }
    }

    public override void Deactivate()
    {
        // Stopping the wait first keeps it from destroying the marker or clearing isActive after
        // this call.
        StopAllCoroutines();
        closeDoorsTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;

    }

    IEnumerator WaitOpendoors()
    {
        // Polls once per frame until the doors no longer report open.
        while (DoorsController.Instance.isOpenDoors())
        {
            yield return null;
        }
        closeDoorsTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }
}
