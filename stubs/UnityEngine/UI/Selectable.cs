// Stand-in for Unity UI (UnityEngine.UI) controls: Selectable, Button, Toggle, Slider, Dropdown. Each holds its value
// and raises its UnityEvent as Unity does; the host uses a control by invoking onClick or setting the value.
using System.Collections.Generic;
using UnityEngine.Events;
namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool on;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        public bool isOn
        {
            get { return on; }
            set
            {
                // Unity's Toggle also reports the change to its ToggleGroup; this stub has no
                // groups.
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(on);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float current, min, max = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();
        public float minValue { get { return min; } set { min = value; this.value = current; } }
        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        public float value
        {
            get { return current; }
            set
            {
                float clamped = Mathf.Clamp(value, min, max);
                if (current == clamped)
                    return;
                current = clamped;
                onValueChanged.Invoke(current);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        int current;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public int value
        {
            get { return current; }
            set
            {
                if (value == current || options.Count == 0)
                    return;
                // Same check and clamp as Unity's, but Unity also refreshes the caption to show
                // the chosen option's text, which this stub does not.
                current = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(current);
            }
        }
    }
}
