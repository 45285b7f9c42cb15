// Stand-in for TextMesh Pro: texts hold their string and colour and print each change; the dropdown
// holds its options and value and runs its change handler.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.Graphic
    {
        string _text = "";
        /// <summary>
        /// Unlike TextMesh Pro, which prints nothing, this stub prints each changed text, except
        /// while Engine.Building is set; setting the same string again prints nothing.
        /// </summary>
        public string text { get => _text; set { if (_text == value) return; _text = value; if (!Engine.Building) Engine.Log("[text] " + name + ": " + value); } }
        public override string ToString() => GetType().Name + " text=\"" + text + "\" alpha=" + color.a.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
    }
    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : UnityEngine.UI.Selectable
    {
        public class OptionData { public string text; public OptionData() { } public OptionData(string t) { text = t; } }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int _value;
        public int value
        {
            get => _value;
            set
            {
                value = Mathf.Clamp(value, 0, System.Math.Max(0, options.Count - 1));
                if (_value == value) return;
                _value = value;
                if (!Engine.Building) Engine.Log("[dropdown] " + name + " = " + value + " (" + options[value].text + ")");
                onValueChanged.Invoke(value);
            }
        }
        public override string ToString() => "TMP_Dropdown value=" + value + " options=[" + string.Join(", ", options.ConvertAll(o => o.text)) + "]";
    }
}
