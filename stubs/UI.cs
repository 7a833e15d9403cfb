// Stand-in for Unity's UI module (Text, Image, Button, Slider, Canvas) and UnityEvent: not Unity.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }
        public void Invoke() { foreach (var call in _listeners.ToArray()) call(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }
        /// <summary>
        /// Internal here, so outside code cannot raise it, while Unity's
        /// UnityEvent&lt;T0&gt;.Invoke is public.
        /// </summary>
        internal void Invoke(T0 arg0) { foreach (var call in _listeners.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
    }

    public class Text : Graphic
    {
        string _text = "";

        public string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        /// <summary>
        /// Any value is kept as given, while Unity's Image clamps fillAmount to between 0 and 1.
        /// </summary>
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : EventSystems.UIBehaviour { }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float _value;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public SliderEvent onValueChanged { get; } = new SliderEvent();

        // Setting the value clamps it and tells the listeners when it changed, as a dragged slider does.
        public float value
        {
            get { return _value; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped == _value) return;
                _value = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        /// <summary>
        /// Only stored here: unlike Unity, it does not scale the canvas contents.
        /// </summary>
        public float scaleFactor { get; set; } = 1f;
    }
}
