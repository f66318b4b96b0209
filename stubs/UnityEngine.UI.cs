// Stand-in for Unity's UI package (UnityEngine.UI) and its events (UnityEngine.Events): the text,
// button, toggle, image and slider components the game's scripts call. Not Unity.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        event Action<T0> listeners;

        public void AddListener(Action<T0> call) => listeners += call;

        public void Invoke(T0 arg) => listeners?.Invoke(arg);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
    }

    public class Toggle : Component
    {
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Slider : Component
    {
        float current;
        public readonly Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();

        /// <summary>A change raises onValueChanged, as moving the slider does.</summary>
        public float value
        {
            get => current;
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
