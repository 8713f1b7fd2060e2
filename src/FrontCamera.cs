/*
 * Switches the view between the main camera and a front camera. SetFrontCam tweens the front
 * camera from where it is now to frontCamPos[0], turns it on, turns the main camera off, plays a
 * click and reports the view. Reset reverses this. Both methods call CutScenesMenu's OffCams
 * first.
 */
using UnityEngine;

public class FrontCamera : MonoBehaviour {

  
    /// <summary>
    /// Assigned in Start, so it is null before this object starts.
    /// </summary>
    public static FrontCamera Instance; 

    public GameObject MainCam;
    public GameObject FrontCam;

    public Transform[] frontCamPos;

    TweenPosition FrontCamT;

    void Start()
    {
        Instance = this;
        FrontCamT = FrontCam.GetComponent<TweenPosition>();
    }

    public void ChangePosFront()
    {
        int numCamPos = 0;
    }

	public void SetFrontCam()
    {
        CutScenesMenu.Instance.OffCams();
        int numCamPos = 0;
        // The tween starts from the camera's current local position, so it does not jump.
        FrontCamT.from = new Vector3(FrontCam.transform.localPosition.x, FrontCam.transform.localPosition.y, FrontCam.transform.localPosition.z);
        FrontCamT.to =  new Vector3(frontCamPos[numCamPos].localPosition.x, frontCamPos[numCamPos].localPosition.y, frontCamPos[numCamPos].localPosition.z);
        // Rewinding first makes the tween replay on every call.
        FrontCamT.ResetToBeginning();
        FrontCamT.PlayForward();
        FrontCam.SetActive(true);
        MainCam.SetActive(false);     
        SoundPlayer.Instance.PlayClick();
        AnalyticsGame.SelectViewMenu((int)SourceViews.Front);
    }

    public void Reset()
    {
        AnalyticsGame.SelectViewMenu((int)SourceViews.Main);
        FrontCam.SetActive(false);
        MainCam.SetActive(true);
        CutScenesMenu.Instance.OffCams();
        SoundPlayer.Instance.PlayClick();
    }
}
