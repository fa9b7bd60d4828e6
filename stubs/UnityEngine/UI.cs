// Stand-in for Unity's UI (UnityEngine.UI): blank components that keep the state the scripts set and read back; no layout, no drawing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1f;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on;
        ToggleGroup toggleGroup;

        /// <summary>Setting it raises onValueChanged when it changes; in a group, switching one on switches the others off,
        /// and the last one on stays on unless the group allows switching off.</summary>
        public bool isOn { get { return on; } set { Set(value, true); } }

        public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

        public ToggleGroup group
        {
            get { return toggleGroup; }
            set
            {
                if (toggleGroup != null) toggleGroup.toggles.Remove(this);
                toggleGroup = value;
                if (toggleGroup == null) return;
                if (!toggleGroup.toggles.Contains(this)) toggleGroup.toggles.Add(this);
                if (on) toggleGroup.NotifyToggleOn(this, true);
            }
        }

        internal void Set(bool value, bool notify)
        {
            if (on == value) return;
            bool before = on;
            on = value;
            if (toggleGroup != null && (on || (!toggleGroup.AnyTogglesOn() && !toggleGroup.allowSwitchOff)))
            {
                on = true;
                toggleGroup.NotifyToggleOn(this, notify);
            }
            if (notify && before != on) onValueChanged.Invoke(on);
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        public bool allowSwitchOff;
        internal readonly List<Toggle> toggles = new List<Toggle>();

        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (Toggle t in toggles.ToArray())
                if (t != toggle) t.Set(false, sendCallback);
        }

        public bool AnyTogglesOn() { return toggles.Exists(t => t.isOn); }
    }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1f;
        /// <summary>A property, as in Unity, so that the start can set it (Slider.set_value).</summary>
        public float value { get; set; }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float matchWidthOrHeight;
    }
}
