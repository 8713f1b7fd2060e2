// Stand-in for the Unity engine (UnityEngine.UI, and CanvasGroup of UnityEngine): plain holders of
// what the scripts set and read. Nothing is drawn. The events fire as in Unity: a slider's or a
// dropdown's onValueChanged when its value changes, a button's onClick when invoked; an input
// field's text shows in its Text child. A slider places its handle (anchors) at its value's share
// of the bar.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        static Material defaultMaterial;
        Material materialValue;
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>Without its own material a graphic draws with the one shared UI material.</summary>
        public Material material { get => materialValue ?? (defaultMaterial ??= new Material((Shader)null)); set => materialValue = value; }
        /// <summary>These fade what is drawn, not <c>color</c>: nothing is drawn here.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite;
        public int fillOrigin;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class AspectRatioFitter : UIBehaviour
    {
        public float aspectRatio = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Image image;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        float valueField;
        public float minValue;
        public float maxValue = 1f;
        public RectTransform handleRect;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get => valueField;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == valueField) return;
                valueField = v;
                // The handle is placed at the value's share of the bar, as Unity's slider does.
                if (handleRect != null) handleRect.anchorMin = handleRect.anchorMax = new Vector2(maxValue > minValue ? (v - minValue) / (maxValue - minValue) : 0f, 0.5f);
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        float valueField;
        public float value { get => valueField; set => valueField = Mathf.Clamp01(value); }
    }

    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        public RectTransform viewport;
        public float verticalNormalizedPosition;
    }

    public class InputField : Selectable
    {
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        string textValue = "";
        /// <summary>The Text child that shows what is typed.</summary>
        public Text textComponent;
        public SubmitEvent onEndEdit = new SubmitEvent();
        public string text
        {
            get => textValue;
            set
            {
                textValue = value ?? "";
                if (textComponent != null) textComponent.text = textValue;
            }
        }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        [Serializable] public class DropdownEvent : UnityEvent<int> { }
        int valueField;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        public int value
        {
            get => valueField;
            set
            {
                if (value == valueField || options.Count == 0) return;
                valueField = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(valueField);
            }
        }
    }
}
