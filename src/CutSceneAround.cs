/*
 * Destroys its own GameObject once the player's train controller reports a positive vertical or
 * verticalGrad value, or when DeleteModule is called.
 */
using UnityEngine;

public class CutSceneAround : MonoBehaviour
{
    void Update()
    {
        if (Train.player.trainUserController.vertical > 0 || Train.player.trainUserController.verticalGrad > 0)
        {
            GameObject.Destroy(gameObject);
        }
    }

    public void DeleteModule()
    {
        GameObject.Destroy(gameObject);
    }

}
