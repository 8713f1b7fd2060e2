/*
 * Tints every Image on this object and its descendants linearly from From to To; the Images are
 * collected recursively in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UTweenColor : UTween
{
    public Color From, To;
    public bool childEffect = false;

    List<Image> Images;
    Image tempImage;

    internal void Awake()
    {
        // Images stays empty until Start, so the Effect(0) that UTween runs from OnEnable changes
        // nothing on the first enable.
        Images = new List<Image>();
    }

    internal void Start()
    {
        FindImageInChildren(transform);
    }

    void FindImageInChildren(Transform trans)
    {
        tempImage = trans.GetComponent<Image>();
        if (tempImage != null)
        {
            Images.Add(tempImage);
        }
        for(int i = 0; i < trans.childCount; i++)
        {
            FindImageInChildren(trans.GetChild(i));
        }
    }

    protected override void Effect(float time)
    {
        for(int i = 0; i < Images.Count; i++)
        {
            Images[i].color = From + (To - From) * time / Duration;
        }
    }
}
