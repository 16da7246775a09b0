// Stand-in for Unity's UI components (namespace UnityEngine.UI), part of the Unity engine stand-in: each keeps the
// values the scripts set and read; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value = "";

        public string text
        {
            get => value;
            set => this.value = value ?? "";
        }
    }

    public class InputField : Component
    {
        string value = "";
        public bool readOnly;
        public bool isFocused { get; private set; }

        public string text
        {
            get => value;
            set => this.value = value ?? "";
        }

        public void ActivateInputField() => isFocused = true;
        public void DeactivateInputField() => isFocused = false;
    }

    public class Scrollbar : Component
    {
        float v;

        public float value
        {
            get => v;
            set => v = Math.Clamp(value, 0f, 1f);
        }
    }

    /// <summary>The value is kept within minValue and maxValue, and rounded when wholeNumbers is set.</summary>
    public class Slider : Component
    {
        float v, min, max = 1;
        public bool wholeNumbers;

        public float minValue
        {
            get => min;
            set { min = value; this.value = v; }
        }

        public float maxValue
        {
            get => max;
            set { max = value; this.value = v; }
        }

        public float value
        {
            get => v;
            set
            {
                float x = wholeNumbers ? MathF.Round(value) : value;
                v = x < min ? min : x > max ? max : x;
            }
        }
    }

    public class Image : Component
    {
        float fill = 1;

        public float fillAmount
        {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }
}
