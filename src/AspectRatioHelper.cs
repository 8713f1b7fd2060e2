/*
 * Keeps a UI AspectRatioFitter's ratio equal to the width over height of the sibling Image's
 * sprite, recomputing it on Awake and, in the editor, every frame.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AspectRatioHelper : MonoBehaviour
{
	UnityEngine.UI.AspectRatioFitter fitter;
	UnityEngine.UI.Image img;

	void Awake()
	{
		Do ();
	}
	
	void Do()
	{
		fitter = this.GetComponent<UnityEngine.UI.AspectRatioFitter> ();
		img = this.GetComponent<UnityEngine.UI.Image> ();
		
		if (img.sprite != null) {
			// A 200 by 100 sprite rect gives a ratio of 2; with no sprite the fitter keeps its
			// previous ratio.
			float rat = img.sprite.rect.width / img.sprite.rect.height;
			fitter.aspectRatio = rat;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Application.isEditor)
		{
			Do();
		}
	}

}
