/*
 * Applies the texture held by SkinSave as _MainTex on shared train materials. LoadSkin sets it on
 * each renderer in ChangeSkinTrain, LoadSkinnedMesh sets it on train3's second material, and both
 * do nothing while no skin is stored.
 */
using UnityEngine;

public class SkinLoader : MonoBehaviour
{
    public static SkinLoader Instance;
    public Renderer[] ChangeSkinTrain;
    public Renderer train3;

    void Awake()
    {
        Instance = this;
    }

    public void LoadSkinnedMesh()
    {
        if(SkinSave.GetSkin() != null)
        train3.sharedMaterials[1].SetTexture("_MainTex", SkinSave.GetSkin());

    }
	
    public void LoadSkin()
    {
		for (int l = 0; l < ChangeSkinTrain.Length; l++)
        { if (SkinSave.GetSkin() != null)
				ChangeSkinTrain[l].sharedMaterial.SetTexture("_MainTex", SkinSave.GetSkin());
        }
    }

}
