// Stand-in for NGUI (the Unity UI package): the widgets the game's scripts use (UIWidget, UILabel,
// UISprite, UITexture, UIButton, UIRoot, UIProgressBar, UIPopupList). Plain holders of the values
// the scripts set and read; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    /// <summary>One side's anchor: the offset in pixels from the point it is anchored to.</summary>
    public class AnchorPoint
    {
        public int absolute;
    }

    public Color color = Color.white;
    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public float alpha { get => color.a; set => color.a = value; }
    /// <summary>The nearest widget above this one in the hierarchy.</summary>
    public UIWidget parent => transform.parent != null ? transform.parent.GetComponentInParent<UIWidget>(true) : null;

    /// <summary>Places the widget by its anchors; with nothing drawn, there is nothing to place.</summary>
    public void ResetAndUpdateAnchors() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget { }

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>The active roots.</summary>
    public static List<UIRoot> list => FindObjectsOfType<UIRoot>().Where(r => r.enabled).ToList();
}

public class UIProgressBar : MonoBehaviour
{
    public UIWidget foregroundWidget;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float current = 1f;

    /// <summary>0..1; a change calls onChange.</summary>
    public float value
    {
        get => current;
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == current) return;
            current = v;
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>Redraws the foreground for the value; nothing is drawn here.</summary>
    public void ForceUpdate() { }
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public string value;

    public void AddItem(string text, object data) => items.Add(text);
}
