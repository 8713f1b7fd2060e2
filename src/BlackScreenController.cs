/*
 * Copies the inspector alpha to the UI texture every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BlackScreenController : MonoBehaviour
{
    [Range(0,1)]
    public float alpha;
    public UITexture texture;

    void Update()
    {
        texture.alpha = alpha;
    }
}
