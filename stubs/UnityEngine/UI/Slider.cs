// Stand-in for the game engine's UI Slider: a value between a minimum and a maximum (whole numbers
// if asked); a change calls its onValueChanged listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public float minValue { get; set; }

        public float maxValue { get; set; } = 1f;

        public bool wholeNumbers { get; set; }

        private float current;

        public float value
        {
            get { return current; }
            set
            {
                float newValue = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers)
                    newValue = (float)System.Math.Round(newValue);
                if (newValue == current)
                    return;
                current = newValue;
                onValueChanged.Invoke(current);
            }
        }

        public float normalizedValue
        {
            get { return minValue == maxValue ? 0f : (current - minValue) / (maxValue - minValue); }
            set { this.value = minValue + (maxValue - minValue) * value; }
        }
    }
}
