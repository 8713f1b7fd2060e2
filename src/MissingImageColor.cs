/*
 * On Awake, tints a sibling Image with the chosen color when the Image has no sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissingImageColor : MonoBehaviour
{
    public Color color = Color.black;

    void Awake()
    {
        var image = this.GetComponent<Image>();
        if (image && !image.sprite)
        {
            image.color = color;
        }
    }
}
