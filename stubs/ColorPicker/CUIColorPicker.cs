// Stand-in for the colour-picker script CUIColorPicker: holds the picked colour; setting it calls
// the value-change callback, as picking a colour does.
using System;
using UnityEngine;

public class CUIColorPicker : MonoBehaviour
{
    Color color = Color.white;
    Action<Color> onValueChange;

    public Color Color
    {
        get => color;
        set { color = value; onValueChange?.Invoke(color); }
    }

    public void SetOnValueChangeCallback(Action<Color> onValueChange) => this.onValueChange = onValueChange;
}
