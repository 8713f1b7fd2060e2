using UnityEngine;

/// <summary>
/// The menu's cut-scene cameras, one CutSceneItem per train.
/// </summary>
public class CutScenesMenu : MonoBehaviour
{
    public static CutScenesMenu Instance;

    public CutSceneItem[] CutScenes = new CutSceneItem[0];

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Turns every cut-scene camera off, then the next camera of train i's cut-scene on.
    /// </summary>
    public void SelectTrainCut(int i)
    {
        OffCams();
        CutScenes[i].SelectRandomCam();
    }

    public void OffCams()
    {
        foreach (CutSceneItem cutScene in CutScenes)
            cutScene.OffCam();
    }
}
