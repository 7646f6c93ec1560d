// Stand-in for Unity's UI (UnityEngine.UI): Image, Text, Button and Toggle, with only the members
// the game calls. Nothing is drawn; the host's "show" prints what they hold.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public void SetNativeSize() { }
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    /// <summary>A tap invokes onClick; a disabled button ignores taps.</summary>
    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    /// <summary>Setting isOn to a new value raises onValueChanged, as in Unity; a tap flips it.</summary>
    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        bool on = true;
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
