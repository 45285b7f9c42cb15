// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: UI parts hold their state and print what
// changes on screen; the host delivers taps and drags to the pointer handlers.
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position, delta;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        protected override void OnEnabledChanged() => Engine.Log("[image] " + name + (enabled ? " shown" : " hidden"));
        public override string ToString() => "Image enabled=" + enabled + " sprite=" + (sprite ? sprite.name : "-") + " alpha=" + color.a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
    }
    public class Text : Graphic
    {
        string _text = "";
        public string text { get => _text; set { if (_text == value) return; _text = value; if (!Engine.Building) Engine.Log("[text] " + name + ": " + value); } }
    }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool _isOn;
        public bool isOn
        {
            get => _isOn;
            set { if (_isOn == value) return; _isOn = value; Engine.Log("[toggle] " + name + (value ? " ticked" : " unticked")); onValueChanged.Invoke(value); }
        }
        public override string ToString() => "Toggle isOn=" + isOn + " interactable=" + interactable;
    }
    /// <summary>Dragging moves the value by one unit per 100 pixels, within its range.</summary>
    public class Slider : Selectable, UnityEngine.EventSystems.IDragHandler
    {
        public float minValue, maxValue = 1;
        public void OnDrag(UnityEngine.EventSystems.PointerEventData e) => value = Mathf.Clamp(value + e.delta.x / 100f, minValue, maxValue);
        public override string ToString() => "Slider value=" + value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float _value;
        /// <summary>
        /// Any value is stored unclamped, and onValueChanged fires on every set, even for an
        /// unchanged value. Unity's Slider clamps to minValue..maxValue and fires only on a change.
        /// </summary>
        public float value { get => _value; set { _value = value; onValueChanged.Invoke(value); } }
    }
}
