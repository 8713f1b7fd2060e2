/*
 * Shows an open-doors hint with a HUD marker and removes it once the doors open or the train
 * starts moving, whichever comes first. Deactivate removes it at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using tutor = TutorialUserAssist;
public class OpenDoorsTutorial : baseTutorialAssist {
    public GameObject openDoorsTutorialCanvas;
    public Transform openDoorsHudPoint;

    GameObject curentHud;
	void Start () {
        openDoorsTutorialCanvas.SetActive(false);
    }

    public override void Activate()
    {
        // The guard keeps a second marker from being spawned while the hint is up.
        if (!isActive)
        {
            curentHud = Instantiate(tutor.Instance.hudPrefab, openDoorsHudPoint);
            openDoorsTutorialCanvas.SetActive(true);
            isActive = true;
            StartCoroutine(WaitOpendoors());
        }
    }

    public override void Deactivate()
    {
        StopAllCoroutines();
        openDoorsTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;

    }

    IEnumerator WaitOpendoors()
    {
        // The loop continues only while the doors are closed and the speed is exactly 0, so the
        // hint also ends if the train moves off with the doors closed.
        while (!DoorsController.Instance.isOpenDoors() && Train.player.trainController.speed == 0f)
        {
            yield return null;
        }
        openDoorsTutorialCanvas.SetActive(false);
        Destroy(curentHud);
        isActive = false;
    }
}
