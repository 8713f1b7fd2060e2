/*
 * Cycles textures on an NGUI texture at speed frames per second, then waits delay seconds before
 * the next pass.
 */
using UnityEngine;

public class UITextureAnimator : MonoBehaviour 
{
    public Texture2D[] textures;

    public float delay, speed;

    float frame;
    float lastFinish;

    UITexture tex;

    void Start()
    {
        tex = GetComponent<UITexture>();
    }

    void Update()
    {
        if (Time.timeSinceLevelLoad>lastFinish+delay)
        {
            tex.mainTexture = textures[(int)frame];
            // Example: speed 10 with five textures takes half a second per pass. frame is
            // truncated to an int to pick the texture index.
            frame += Time.deltaTime * speed;

            if(frame>= textures.Length)
            {
                frame = 0;

                lastFinish = Time.timeSinceLevelLoad;
            }
        }
        
    }
}
